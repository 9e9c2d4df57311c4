/*
 * Builds and displays Stimulsoft reports for an exam, with one public method per report kind. Each
 * method runs the same sequence: load a .mrt template from the stim folder under AppPath, set the
 * report title, register an Exam business object plus one or more data sets under names the
 * template binds to, then call Show. Any exception raised while loading, registering or showing is
 * caught and returned as its full ToString text, and null is returned on success, so callers
 * detect failure by checking for a non-null string. No state is kept between calls because each
 * call creates its own report object.
 */
using LanreNex.Models.Entities;
using LanreNex.Models.Reports;
using System;
using System.Collections.Generic;

namespace LanreNex.Helper
{
    /// <summary>
    /// Has no fields, so every method depends only on its arguments and on the template files
    /// present on disk.
    /// </summary>
    public class Reports
    {
        /// <summary>
        /// Uses the template comm_kimikt.mrt with the receivers list registered as Receivers; the
        /// result is null when the report was shown, otherwise the exception text.
        /// </summary>
        public string KimDallelin(string AppPath, string SubjectName, string ExamDate, IList<object> receivers)
        {
            // Stays null unless the catch block runs, and null here is the success signal the
            // caller checks.
            var error = (string) null;

            // The anonymous type takes its property names from the parameter names, so renaming
            // SubjectName or ExamDate changes the Exam fields the template reads and would break
            // its bindings.
            var exam = new {SubjectName, ExamDate};

            try
            {
                // A new report object per call, so nothing carries over between calls or between
                // methods.
                var mrt = new Stimulsoft.Report.StiReport();

                // The path is built with a backslash separator, so AppPath "App" gives
                // App\stim\comm_kimikt.mrt; a missing or unreadable template throws inside the try
                // and comes back as the returned string.
                mrt.Load(AppPath + "\\stim\\comm_kimikt.mrt");
                // With SubjectName "Math" and ExamDate "X" the title becomes Math(X) followed by
                // the fixed caption after the hyphen.
                mrt.ReportName = string.Format("{0}({1})-Список номеров КИМ", SubjectName, ExamDate);
                // Registration names are matched against the business objects defined in the
                // template, so "Exam" and "Receivers" must match the .mrt exactly.
                mrt.RegBusinessObject("Exam", exam);
                mrt.RegBusinessObject("Receivers", receivers);
                // Show comes after every registration so the report renders with its data in
                // place; exceptions raised while rendering are caught below as well.
                mrt.Show();
            }
            catch (Exception e)
            {
                // The single catch point keeps the full text including the stack trace and returns
                // it instead of rethrowing, so nothing from inside the try propagates to the
                // caller.
                error = e.ToString();
            }

            return error;
        }

        /// <summary>
        /// Same sequence with template comm_rbdexp.mrt and the task list registered as RbdTasks.
        /// </summary>
        public string RbdExport(string AppPath, string SubjectName, string ExamDate, IList<object> tasks)
        {
            var error = (string) null;

            var exam = new {SubjectName, ExamDate};

            try
            {
                var mrt = new Stimulsoft.Report.StiReport();

                mrt.Load(AppPath + "\\stim\\comm_rbdexp.mrt");
                mrt.ReportName = string.Format("{0}({1})-Список ошибок при экспорте в РБД", SubjectName, ExamDate);
                mrt.RegBusinessObject("Exam", exam);
                mrt.RegBusinessObject("RbdTasks", tasks);
                mrt.Show();
            }
            catch (Exception e)
            {
                error = e.ToString();
            }

            return error;
        }

        public string ExpertsWorks(string AppPath, string SubjectName, string ExamDate,
            IEnumerable<ExpertWork> expertsWorks)
        {
            var error = (string) null;

            var exam = new {SubjectName, ExamDate};

            try
            {
                var mrt = new Stimulsoft.Report.StiReport();

                // string.Format yields the same path form as the concatenation used in the other
                // methods.
                mrt.Load(string.Format("{0}\\stim\\mgexpert_temp4.mrt", AppPath));
                mrt.ReportName = string.Format("{0}({1})-Статистика работы экспертов", SubjectName, ExamDate);
                mrt.RegBusinessObject("Exam", exam);
                // The name ExpertWork is also registered by ExamThirdStatistic with the same
                // element type, but against a different template.
                mrt.RegBusinessObject("ExpertWork", expertsWorks);
                mrt.Show();
            }
            catch (Exception e)
            {
                error = e.ToString();
            }

            return error;
        }

        public string ExpertsTasksOnCheck(string AppPath, string SubjectName, string ExamDate,
            IEnumerable<ExpertTasksOnCheck> expertsWorks)
        {
            var error = (string) null;

            var exam = new {SubjectName, ExamDate};

            try
            {
                var mrt = new Stimulsoft.Report.StiReport();

                // The mgexpert templates 1 to 4 are split across ExpertsOnExam,
                // ExpertsProtocolsOnCheck, ExpertsTasksOnCheck and ExpertsWorks, and each method
                // must keep its own file.
                mrt.Load(AppPath + "\\stim\\mgexpert_temp3.mrt");
                mrt.ReportName = string.Format("{0}({1})-Ожидаемые работы экспертов", SubjectName, ExamDate);
                mrt.RegBusinessObject("Exam", exam);
                mrt.RegBusinessObject("ExpertTasksOnCheck", expertsWorks);
                mrt.Show();
            }
            catch (Exception e)
            {
                error = e.ToString();
            }

            return error;
        }

        public string ExpertsProtocolsOnCheck(string AppPath, string SubjectName, string ExamDate,
            IEnumerable<ExpertProtocolOnCheck> expertsProtocols)
        {
            var error = (string) null;

            var exam = new {SubjectName, ExamDate};

            try
            {
                var mrt = new Stimulsoft.Report.StiReport();

                mrt.Load(AppPath + "\\stim\\mgexpert_temp2.mrt");
                mrt.ReportName = string.Format("{0}({1})-Непроверенные протоколы", SubjectName, ExamDate);
                mrt.RegBusinessObject("Exam", exam);
                mrt.RegBusinessObject("ExpertProtocolOnCheck", expertsProtocols);
                mrt.Show();
            }
            catch (Exception e)
            {
                error = e.ToString();
            }

            return error;
        }

        public string ExpertsOnExam(string AppPath, string SubjectName, string ExamDate, IList<Expert> experts)
        {
            var error = (string) null;

            var exam = new {SubjectName, ExamDate};

            try
            {
                var mrt = new Stimulsoft.Report.StiReport();

                mrt.Load(AppPath + "\\stim\\mgexpert_temp1.mrt");
                mrt.ReportName = string.Format("{0}({1})-Ведомость экспертов", SubjectName, ExamDate);
                mrt.RegBusinessObject("Exam", exam);
                // The data set name ExpertsOnExam is the same as the method name, but only the
                // string literal matters to the template.
                mrt.RegBusinessObject("ExpertsOnExam", experts);
                mrt.Show();
            }
            catch (Exception e)
            {
                error = e.ToString();
            }

            return error;
        }

        public string TasksOnThird(string AppPath, string SubjectName, string ExamDate, IList<TaskOnThirdReport> tasks)
        {
            var error = (string) null;

            var exam = new {SubjectName, ExamDate};

            try
            {
                var mrt = new Stimulsoft.Report.StiReport();

                mrt.Load(AppPath + "\\stim\\mgthird_temp3.mrt");
                mrt.ReportName = string.Format("{0}({1})-Работы, ожидающие третью проверку", SubjectName, ExamDate);
                mrt.RegBusinessObject("Exam", exam);
                // TasksOnThird and TasksThird take the same element type but register it as
                // TaskOnThirdReport and TasksThirdReport, each matching its own template,
                // mgthird_temp3 and mgthird_temp4.
                mrt.RegBusinessObject("TaskOnThirdReport", tasks);
                mrt.Show();
            }
            catch (Exception e)
            {
                error = e.ToString();
            }

            return error;
        }

        public string TasksThird(string AppPath, string SubjectName, string ExamDate, IList<TaskOnThirdReport> tasks)
        {
            var error = (string) null;

            var exam = new {SubjectName, ExamDate};

            try
            {
                var mrt = new Stimulsoft.Report.StiReport();

                mrt.Load(AppPath + "\\stim\\mgthird_temp4.mrt");
                mrt.ReportName = string.Format("{0}({1})-Работы на третью проверку", SubjectName, ExamDate);
                mrt.RegBusinessObject("Exam", exam);
                // Differs from the name in TasksOnThird by an extra s; the two must not be swapped
                // between methods.
                mrt.RegBusinessObject("TasksThirdReport", tasks);
                mrt.Show();
            }
            catch (Exception e)
            {
                error = e.ToString();
            }

            return error;
        }

        public string ThirdTasks(string AppPath, string SubjectName, string ExamDate, IList<TaskThirdCheck> thirdTasks)
        {
            var error = (string) null;

            var exam = new {SubjectName, ExamDate};

            try
            {
                var mrt = new Stimulsoft.Report.StiReport();

                mrt.Load(AppPath + "\\stim\\mgthird_temp2.mrt");
                mrt.ReportName = string.Format("{0}({1})-Оценки работ с третьей проверкой", SubjectName, ExamDate);
                mrt.RegBusinessObject("Exam", exam);
                // ThirdTasks binds TaskThirdCheck items to mgthird_temp2, a different element type
                // from the two neighbouring third-check reports.
                mrt.RegBusinessObject("TaskThirdCheck", thirdTasks);
                mrt.Show();
            }
            catch (Exception e)
            {
                error = e.ToString();
            }

            return error;
        }

        public string ExamThirdStatistic(string AppPath, string SubjectName, string ExamDate,
            IEnumerable<ExpertWork> expertsWorks, ExamThirdStatistic statistic)
        {
            var error = (string) null;

            // statistic is dereferenced here, before the try, so a null statistic throws
            // NullReferenceException to the caller instead of being returned as text; its
            // TasksCount and TasksThird become extra Exam fields.
            var exam = new {SubjectName, ExamDate, statistic.TasksCount, statistic.TasksThird};

            try
            {
                var mrt = new Stimulsoft.Report.StiReport();

                mrt.Load(string.Format("{0}\\stim\\mgthird_temp1.mrt", AppPath));
                mrt.ReportName = string.Format("{0}({1})-Процент третьих проверок", SubjectName, ExamDate);
                mrt.RegBusinessObject("Exam", exam);
                mrt.RegBusinessObject("ExpertWork", expertsWorks);
                mrt.Show();
            }
            catch (Exception e)
            {
                error = e.ToString();
            }

            return error;
        }

        public string CommonExpertiseStatistic(string AppPath, string SubjectName, string ExamDate,
            CommonExpertiseStatistic statTasks)
        {
            var error = (string) null;

            var exam = new {SubjectName, ExamDate};

            try
            {
                var mrt = new Stimulsoft.Report.StiReport();

                mrt.Load(string.Format("{0}\\stim\\mgcomm_temp1.mrt", AppPath));
                mrt.ReportName = string.Format("{0}({1})-Статистика экспертизы", SubjectName, ExamDate);
                mrt.RegBusinessObject("Exam", exam);
                // Registers a single object rather than a collection, so the template reads its
                // members directly.
                mrt.RegBusinessObject("CommonExpertiseStatistic", statTasks);
                mrt.Show();
            }
            catch (Exception e)
            {
                error = e.ToString();
            }


            return error;
        }

        /// <summary>
        /// Registers four lists under ErrFiles, CorFiles, ErrProtocols and CorProtocols for the
        /// admSch7 template.
        /// </summary>
        public string DesktopExpertiseCommonStatistic(string AppPath, string SubjectName, string ExamDate,
            IList<object> errFiles, IList<object> corFiles,
            IList<object> errProtocols, IList<object> corProtocols)
        {
            var error = (string) null;

            var exam = new {SubjectName, ExamDate};

            try
            {
                var mrt = new Stimulsoft.Report.StiReport();

                mrt.Load(string.Format("{0}\\stim\\admSch7.mrt", AppPath));
                mrt.ReportName =
                    string.Format("{0}({1})-Удаленная проверка. Импорт файлов и протоколов", SubjectName, ExamDate);
                // The title assignment above is split across two lines only; Exam still carries
                // just the subject and date.
                mrt.RegBusinessObject("Exam", exam);
                mrt.RegBusinessObject("ErrFiles", errFiles);
                mrt.RegBusinessObject("CorFiles", corFiles);
                mrt.RegBusinessObject("ErrProtocols", errProtocols);
                mrt.RegBusinessObject("CorProtocols", corProtocols);
                mrt.Show();
            }
            catch (Exception e)
            {
                error = e.ToString();
            }


            return error;
        }

        /// <summary>
        /// ErrProtocols is also a name used by DesktopExpertiseCommonStatistic, but the two
        /// templates are loaded into separate report objects, so the shared name does not couple
        /// them.
        /// </summary>
        public string DesktopExpertiseFinalStatistic(string AppPath, string SubjectName, string ExamDate,
            IList<object> protocolsOnLoad, IList<object> loadedProtocols, IList<object> errProtocols)
        {
            var error = (string) null;

            var exam = new {SubjectName, ExamDate};

            try
            {
                var mrt = new Stimulsoft.Report.StiReport();

                mrt.Load(string.Format("{0}\\stim\\admSch8.mrt", AppPath));
                mrt.ReportName =
                    string.Format("{0}({1})-Удаленная проверка. Итог импорта протоколов", SubjectName, ExamDate);
                mrt.RegBusinessObject("Exam", exam);
                mrt.RegBusinessObject("ProtocolsOnLoad", protocolsOnLoad);
                mrt.RegBusinessObject("LoadedProtocols", loadedProtocols);
                mrt.RegBusinessObject("ErrProtocols", errProtocols);
                mrt.Show();
            }
            catch (Exception e)
            {
                error = e.ToString();
            }

            return error;
        }
    }
}
