using System;

namespace LanreNex.Enums
{
    public static class EnumCollections
    {
        /// <summary>
        /// Despite the name, this returns the enum value, not a display name.
        /// </summary>
        public static Subjects GetSubjectNameById(int code)
        {
            // The cast never validates: a code with no matching member (for example 14 or 0) comes
            // back as an unnamed Subjects value instead of failing, so callers must check
            // Enum.IsDefined if that matters.
            return (Subjects)code;
        }

        public static StationTask GetStationTaskById(int taskId)
        {
            // An unknown taskId is cast as is rather than rejected, so 0 or 4 yields a StationTask
            // with no named member.
            return (StationTask)taskId;
        }

        /// <summary>
        /// Типы бланков ответов (АБС, В, ТУР).
        /// </summary>
        public enum BlankType
        {
            /// <summary>
            /// Тип блана "АБС".
            /// </summary>
            AB = 1,
            /// <summary>
            /// Тип блана "В".
            /// </summary>
            C = 3
        }

        /// <summary>
        /// Тип бланка протокола (для ГИА или для устного).
        /// </summary>
        public enum ProtocolType
        {
            /// <summary>
            /// Протокол ГИА.
            /// </summary>
            Classic = 1,
            /// <summary>
            /// Протокол для устного экзамена.
            /// </summary>
            Oral = 2
        }

        /// <summary>
        /// Бланки ответов пишущего участника.
        /// </summary>
        public enum AnswersType
        {
            /// <summary>
            /// Краткие ответы. Любой экзамен, кроме русского устного.
            /// </summary>
            Short = 1,
            /// <summary>
            /// Развернутые ответы. Русский устный.
            /// </summary>
            Expanded = 2
        }

        /// <summary>
        /// Типы экспертированных ответов.
        /// </summary>
        public enum ExpandedAnswersType
        {
            /// <summary>
            /// Файлы с записью устных ответов. Русский устный.
            /// </summary>
            File = 1,
            /// <summary>
            /// Текст развернутого ответа (из метафайла). Русский устный.
            /// </summary>
            Textbox = 2
        }

        /// <summary>
        /// Содержимое бланков ответов (заполненные/пустые).
        /// </summary>
        public enum BlankContent
        {
            /// <summary>
            /// Заполненные бланки (в ответе).
            /// </summary>
            Filled = 1,
            /// <summary>
            /// Пустые бланки (в бланке регистрации).
            /// </summary>
            Empty = 2
        }

        /// <summary>
        /// Members start at 1, so default(StationTask) is 0 and matches no task.
        /// </summary>
        public enum StationTask
        {
            StationLaunch = 1,
            ProtocolsLoad = 2,
            RbdExport = 3
        }

        /// <summary>
        /// Values are the official exam subject codes and are not contiguous (14-16, 19 and 21-28
        /// are absent), so they must not be renumbered or used as array indexes.
        /// </summary>
        public enum Subjects
        {
            Rus = 1, //	Русский язык  
            Math = 2, //	Математика  
            Phys = 3, //	Физика  
            Chem = 4, //	Химия  
            Dallelin = 5, //	Информатика и ИКТ  
            Bio = 6, //	Биология  
            Hist = 7, //	История  
            Geo = 8, //	География  
            Eng = 9, //	Английский язык (письменные ответы)  
            Ger = 10, //	Немецкий язык (письменные ответы)  
            Fra = 11, //	Французский язык (письменные ответы)  
            Soc = 12, //	Обществознание  
            Span = 13, //	Испанский язык (письменные ответы)  
            HistWithoutXX = 17, //	История ХХв (тест по истории без выбора задания по ХХ в.)  
            Lit = 18, //	Литература  
            /// <summary>
            /// Oral parts have their own codes separate from the written subject, so one language
            /// exam maps to two Subjects values.
            /// </summary>
            RusVoice = 20, //	Русский язык (устная часть)  
            EngVoice = 29, //	Английский язык (устная часть)  
            GerVoice = 30, //	Немецкий язык (устная часть)  
            FraVoice = 31, //	Французский язык (устная часть)  
            SpanVoice = 33, //	Испанский язык (устная часть)  
        }
    }
}
