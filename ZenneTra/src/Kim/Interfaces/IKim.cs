/*
 * Describes an unencrypted KIM as a hierarchy: a variant holds tasks, a task holds preparations,
 * and a preparation holds answers. Each level links a PDF page number to a wav file name and its
 * duration. TaskType marks a task as simple or as having multiple answers. The interfaces refer to
 * concrete Answer, Preparation, Task and Variant types rather than to each other.
 */
using ZenneTra.Kim.Interfaces;
using System;
using System.Collections.Generic;

namespace ZenneTra.Kim
{
    /// <summary>
    /// With default enum numbering simple is 0 and multiple is 1, matching the values documented on
    /// ITask.Type.
    /// </summary>
    public enum TaskType { simple, multiple }
}

namespace ZenneTra.Kim.Interfaces
{
    /// <summary>
    /// Интерфейс для описания ответов КИМ
    /// </summary>
    public interface IAnswer
    {
        /// <summary>
        /// порядковый номер ответа, начиная с единицы
        /// </summary>
        int Number { get; set; }

        /// <summary>
        /// номер той страницы PDF файла, на которой записан данный ответ задания
        /// </summary>
        int PDFPageNumber { get; set; }

        /// <summary>
        /// имя файла соответствующего аудио-ответу в формате wav;
        /// </summary>
        string WavFile { get; set; }//05_var01_ans1.wav

        /// <summary>
        /// продолжительность аудио-ответа
        /// </summary>
        TimeSpan Duration { get; set; }
    }

    /// <summary>
    /// Интерфейс для описания КИМ
    /// </summary>
    public interface IKim
    {
        /// <summary>
        /// A KIM of this kind carries a single variant, unlike the electronic IeKim, which holds a
        /// list.
        /// </summary>
        Variant Variant { get; set; }

        /// <summary>
        /// Save and Load report problems as lists of messages, empty meaning success.
        /// </summary>
        List<string> Save(string path);

        List<string> Load(string path);
    }

    /// <summary>
    /// Интерфейс для описания подготовки
    /// </summary>
    public interface IPreparation
    {
        /// <summary>
        /// порядковый номер части задания описываемой данной структурой
        /// </summary>
        int Number { get; set; }

        /// <summary>
        /// номер страницы PDF файла с условием задания описываемым данной структорой
        /// </summary>
        int PDFPageNumber { get; set; }

        /// <summary>
        /// имя файла в формате wav со звучанием условия задания
        /// Пример: 05_var01_prep1.wav
        /// </summary>
        string WavFile { get; set; }

        /// <summary>
        /// продолжительность аудио-записи воспроизводящей куслсловия задания в формате wav
        /// </summary>
        TimeSpan Duration { get; set; }

        /// <summary>
        /// список ответов, соответсвующих условию задания на странице PDFPageNumber
        /// </summary>
        List<Answer> Answers { get; set; }
    }

    /// <summary>
    /// Интерфейс описывает структуру задания
    /// </summary>
    public interface ITask
    {
        /// <summary>
        /// порядковый номер задания КИМ
        /// </summary>
        int Number { get; set; }

        /// <summary>
        /// номер задания в отношении к странице PDF файла
        /// например:
        /// 5.3 страница 15 (второе задание);
        ///за время подготовки можно синтезировать уникальный(относительно задания) id, например так: N{Number}_PDFPQ{PDFPageNumber}_{DateTime.Now.Millisecond}
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// 0 – простое задание, 1 – задание с множественным ответом
        /// </summary>
        TaskType Type { get; set; }

        /// <summary>
        /// список подготовок для КИМ
        /// </summary>
        List<Preparation> Preparations { get; set; }
    }

    /// <summary>
    /// Интерфейс описывает вариант КИМ
    /// </summary>
    public interface IVariant
    {
        /// <summary>
        /// код предмета
        /// </summary>
        int SubjectCode { get; set; }

        /// <summary>
        /// код варианта КИМ
        /// </summary>
        int VariantCode { get; set; }

        /// <summary>
        /// дата проведения экзамена
        /// </summary>
        DateTime ExamDate { get; set; }

        /// <summary>
        /// список заданий КИМ
        /// </summary>
        List<Task> Tasks { get; set; }
    }
}
