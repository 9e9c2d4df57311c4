/*
 * Describes the electronic KIM that EKimAES encrypts. It has the same variant, task, preparation
 * and answer hierarchy as Kim.Interfaces, but audio is embedded as byte arrays, durations are
 * plain ints, and each variant carries its PDF bytes. IeKim holds several variants, and Encript
 * reads each variant's code plus the subject and date of the first one.
 */
using System;
using System.Collections.Generic;

namespace ZenneTra.eKim.Interfaces
{
    public interface IAnswer
    {
        int Number { get; set; }

        int PDFPageNumber { get; set; }

        /// <summary>
        /// Holds the audio content itself; the trailing comment gives the wav file naming pattern.
        /// </summary>
        byte[] AudioFile { get; set; }//05_var01_ans1.wav

        int Duration { get; set; }
    }
    public interface IPreparation
    {
        //порядковый номер части задания описываемой данной структурой
        int Number { get; set; }

        //номер страницы PDF файла с условием задания описываемым данной структорой
        int PDFPageNumber { get; set; }

        //имя файла в формате wav - 05_var01_prep1.wav // со звучанием условия задания
        byte[] AudioFile { get; set; }

        //продолжительность аудио-записи воспроизводящий условие задания в формате wav
        int Duration { get; set; }

        //список ответов, соответсвующих условию задания на странице PDFPageNumber
        List<Answer> Answers { get; set; }
    }
    public interface ITask
    {
        //порядковый номер задания КИМ
        int Number { get; set; }

        //номер задания в отношении к странице PDF файла например 5.3 страница 15 (второе задание);
        //за время подготовки можно синтезировать уникальный id , например так: N{Number}_PDFPQ{PDFPageNumber}_{DateTime.Now.Millisecond}
        string Label { get; set; }

        //список подготовок для КИМ
        List<Preparation> Preparations { get; set; }
    }
    public interface IVariant
    {
        //код предмета
        int SubjectCode { get; set; }

        //код варианта КИМ
        int VariantCode { get; set; }

        //дата проведения экзамена
        DateTime ExamDate { get; set; }

        //список заданий КИМ
        List<Task> Tasks { get; set; }

        //файл PDF
        byte[] PdfFile { get; set; }
    }
    
    public interface IeKim
    {
        /// <summary>
        /// Encript takes the exam date and subject from the first entry only. An empty list yields
        /// no bindings and produces the "no variants" message.
        /// </summary>
        List<Variant> Variant { get; set; }

        List<string> Save(string path);

        List<string> Load(string path);
    }
}
