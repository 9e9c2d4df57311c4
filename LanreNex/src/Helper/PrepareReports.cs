/*
 * Prepares data for the Reports class and returns whatever string the matching Reports method
 * returns. Most methods pass their inputs straight through. KimDallelin, RbdExportError and the
 * two desktop expertise methods first flatten their models into lists of anonymous objects. A
 * fresh Reports instance is created for every call, so no state carries over from one report to
 * the next.
 */
using System.Collections.Generic;
using System.Linq;
using LanreNex.Models.Abstract;
using LanreNex.Models.Entities;

namespace LanreNex.Helper
{
    public class PrepareReports
    {
        #region ИТ2015
        /// <summary>
        /// Produces one row per task of each receiver. A receiver with three tasks contributes
        /// three rows that share its receiver and package names, and a receiver with no tasks adds
        /// nothing.
        /// </summary>
        public string KimDallelin(string AppPath, string SubjectName, string ExamDate, IList<IReceiver> Receivers)
        {
            var mistake = string.Empty;
            IList<object> column = new List<object>();
            foreach (var receiver in Receivers)
            {
                foreach (var task in receiver.Tasks)
                {
                    // The rows are stored as object, so the property names receiver, package and
                    // taskId are the only description of each row that Reports gets.
                    column.Add(
                        new
                        {
                            receiver = receiver.ReceiverName,
                            package = receiver.PackageName,
                            taskId = task.TaskNum
                        });
                }
            }
            var report = new Reports();
            mistake = report.KimDallelin(AppPath, SubjectName, ExamDate, column);
            return mistake;
        }
        public string RbdExportError(string AppPath, string SubjectName, string ExamDate, IEnumerable<IRbdTask> rbdTasks)
        {
            var mistake = string.Empty;
            IList<object> column = new List<object>();
            foreach (var task in rbdTasks)
            {
                // task.Error is dereferenced for every task, so each task passed in must carry a
                // non-null Error.
                column.Add(new { taskID = task.TaskID, id = task.Identifier, мistake = task.Error.Message });
            }
            var report = new Reports();
            mistake = report.RbdExport(AppPath, SubjectName, ExamDate, column);
            return mistake;
        }
        /// <summary>
        /// This method and the ones after it, up to CommonExpertiseStatistic, forward their
        /// arguments unchanged to the Reports method of the same name.
        /// </summary>
        public string ExpertsWorks(string AppPath, string SubjectName, string ExamDate, IEnumerable<Models.Reports.ExpertWork> expertsWorks)
        {
            var mistake = string.Empty;
            var report = new Reports();
            mistake = report.ExpertsWorks(AppPath, SubjectName, ExamDate, expertsWorks);
            return mistake;
        }
        public string ExpertsTasksOnCheck(string AppPath, string SubjectName, string ExamDate, IEnumerable<Models.Reports.ExpertTasksOnCheck> expertsTasks)
        {
            var mistake = string.Empty;
            var report = new Reports();
            mistake = report.ExpertsTasksOnCheck(AppPath, SubjectName, ExamDate, expertsTasks);
            return mistake;
        }
        public string ExpertsProtocolsOnCheck(string AppPath, string SubjectName, string ExamDate, IEnumerable<Models.Reports.ExpertProtocolOnCheck> expertsProtocols)
        {
            var mistake = string.Empty;
            var report = new Reports();
            mistake = report.ExpertsProtocolsOnCheck(AppPath, SubjectName, ExamDate, expertsProtocols);
            return mistake;
        }
        public string ExpertsOnExam(string AppPath, string SubjectName, string ExamDate, IList<Expert> experts)
        {
            var mistake = string.Empty;
            var report = new Reports();
            mistake = report.ExpertsOnExam(AppPath, SubjectName, ExamDate, experts);
            return mistake;
        }
        public string TasksOnThird(string AppPath, string SubjectName, string ExamDate, IList<Models.Reports.TaskOnThirdReport> tasks)
        {
            var mistake = string.Empty;
            var report = new Reports();
            mistake = report.TasksOnThird(AppPath, SubjectName, ExamDate, tasks);
            return mistake;
        }
        public string TasksThird(string AppPath, string SubjectName, string ExamDate, IList<Models.Reports.TaskOnThirdReport> tasks)
        {
            var mistake = string.Empty;
            var report = new Reports();
            mistake = report.TasksThird(AppPath, SubjectName, ExamDate, tasks);
            return mistake;
        }
        public string ThirdTasks(string AppPath, string SubjectName, string ExamDate, IList<Models.Reports.TaskThirdCheck> thirdTasks, int subjectCode)
        {
            var mistake = string.Empty;
            var report = new Reports();
            mistake = report.ThirdTasks(AppPath, SubjectName, ExamDate, thirdTasks);
            return mistake;
        }
        /// <summary>
        /// Both the per-expert works and the aggregate statistic go to Reports in a single call.
        /// </summary>
        public string ExamThirdStatistic(string AppPath, string SubjectName, string ExamDate, IEnumerable<Models.Reports.ExpertWork> expertsWorks, Models.Reports.ExamThirdStatistic statistic)
        {
            var mistake = string.Empty;
            var report = new Reports();
            mistake = report.ExamThirdStatistic(AppPath, SubjectName, ExamDate, expertsWorks, statistic);
            return mistake;
        }
        public string CommonExpertiseStatistic(string AppPath, string SubjectName, string ExamDate, Models.Reports.CommonExpertiseStatistic statTask)
        {
            var mistake = string.Empty;
            var report = new Reports();
            mistake = report.CommonExpertiseStatistic(AppPath, SubjectName, ExamDate, statTask);
            return mistake;
        }
        /// <summary>
        /// Sorts the desktop files by MessagePack.Flag. Flagged files go to Files together with
        /// their message. All other files go to Protocols with counts, and their protocols are
        /// split further into ProtocolsError or ProtocolsOk by ProtocolEvent.Event.
        /// </summary>
        public string DesktopExpertiseCommonStatistic(string AppPath, string SubjectName, string ExamDate,
            IEnumerable<IDesktopResponseManager> desktopFiles)
        {
            var mistake = string.Empty;

            IList<object> Files = new List<object>();
            IList<object> Protocols = new List<object>();
            IList<object> ProtocolsError = new List<object>();
            IList<object> ProtocolsOk = new List<object>();

            string mes;
            Expert ex;
            foreach (var file in desktopFiles)
            {
                if (file.MessagePack.Flag)
                {
                    // For a flagged file, the description of every protocol whose Event is set is
                    // appended on its own line. For example, a base message and two such protocols
                    // give three lines.
                    mes = file.MessagePack.Message;
                    // The protocol list is checked for null here. When it is null, the message
                    // stays as it came from MessagePack.
                    if (file.DesktopResponse.Protocols != null)
                    {
                        foreach (var prot in file.DesktopResponse.Protocols)
                            if (prot.ProtocolEvent.Event) mes += "\r\n" + prot.ProtocolEvent.Description;
                    }
                    Files.Add(new
                    {
                        filename = file.FileName,
                        id = file.DesktopResponse.StationNumber.ToString(),
                        lasttime = file.DesktopResponse.ExportTime,
                        message = mes
                    });
                }
                else
                {
                    // countInducedProtocols always equals countNoError plus countError, because
                    // every protocol's Event is either true or false. For example, 5 protocols
                    // with 2 events give 3 and 2.
                    Protocols.Add(
                        new
                        {
                            filename = file.FileName,
                            id = file.DesktopResponse.StationNumber.ToString(),
                            lasttime = file.DesktopResponse.ExportTime,
                            countInducedProtocols = file.DesktopResponse.Protocols.Count,
                            countNoError =
                                file.DesktopResponse.Protocols.Count(x => x.ProtocolEvent.Event == false),
                            countError =
                                file.DesktopResponse.Protocols.Count(x => x.ProtocolEvent.Event == true),
                            countCheckTasks = file.DesktopResponse.CheckedTasks.Count,
                            serverName = file.MessagePack.Reserve
                        });

                    foreach (var prot in file.DesktopResponse.Protocols)
                    {
                        // The protocol's expert is found by matching ExpertTRID to ExpertID. Both
                        // lists below build the expert's full name from it, so each protocol needs
                        // a matching expert in the file's DesktopExpertise.
                        ex =
                            file.DesktopResponse.DesktopExpertise.Experts.FirstOrDefault(
                                x => x.ExpertTRID == prot.ExpertID);
                        // A set Event sends the protocol to ProtocolsError with its description.
                        // Otherwise it goes to ProtocolsOk with its number of protocol strings.
                        if (prot.ProtocolEvent.Event)
                        {
                            ProtocolsError.Add(new
                            {
                                filename = file.FileName,
                                id = file.DesktopResponse.StationNumber.ToString(),
                                protocol = prot.ProtocolID,
                                protocolmessage = prot.ProtocolEvent.Description,
                                expert = $"{ex.Surname} {ex.Name} {ex.Secondname}"
                            });
                        }
                        else
                        {
                            ProtocolsOk.Add(new
                            {
                                filename = file.FileName,
                                id = file.DesktopResponse.StationNumber.ToString(),
                                protocol = prot.ProtocolID,
                                countstrings = prot.ProtocolStrings.Count,
                                expert = $"{ex.Surname} {ex.Name} {ex.Secondname}"
                            });
                        }
                    }
                }
            }
            var report = new Reports();
            // Rows for flagged and unflagged files end up in the same report, each in its own
            // list.
            mistake = report.DesktopExpertiseCommonStatistic(AppPath, SubjectName, ExamDate, Files, Protocols,
                ProtocolsError,
                ProtocolsOk);
            return mistake;
        }
        /// <summary>
        /// Only protocols whose Event is false are considered here. They are split into three lists
        /// by the DesktopImported and DesktopEvent flags.
        /// </summary>
        public string DesktopExpertiseFinalStatistic(string AppPath, string SubjectName, string ExamDate, IEnumerable<IDesktopResponseManager> desktopFiles)
        {
            var mistake = string.Empty;

            IList<object> Protocols = new List<object>();
            IList<object> ProtocolsOk = new List<object>();
            IList<object> ProtocolsError = new List<object>();

            Expert ex;
            foreach (var file in desktopFiles)
            {
                foreach (var prot in file.DesktopResponse.Protocols.Where(x => x.ProtocolEvent.Event == false))
                {
                    ex = file.DesktopResponse.DesktopExpertise.Experts.FirstOrDefault(x => x.ExpertTRID == prot.ExpertID);
                    // Protocols neither imported nor with a desktop event go to Protocols.
                    // Imported protocols without a desktop event go to ProtocolsOk. The else
                    // branch therefore takes every protocol with DesktopEvent set, whatever
                    // DesktopImported is.
                    if (prot.ProtocolEvent.DesktopImported == false && prot.ProtocolEvent.DesktopEvent == false)
                    {
                        Protocols.Add(new
                        {
                            filename = file.FileName,
                            id = file.DesktopResponse.StationNumber.ToString(),
                            protocol = prot.ProtocolID,
                            countstrings = prot.ProtocolStrings.Count,
                            expert = string.Format("{0} {1} {2}", ex.Surname, ex.Name, ex.Secondname)
                        });
                    }
                    else if (prot.ProtocolEvent.DesktopImported == true && prot.ProtocolEvent.DesktopEvent == false)
                    {
                        ProtocolsOk.Add(new
                        {
                            filename = file.FileName,
                            id = file.DesktopResponse.StationNumber.ToString(),
                            protocol = prot.ProtocolID,
                            countstrings = prot.ProtocolStrings.Count,
                            expert = string.Format("{0} {1} {2}", ex.Surname, ex.Name, ex.Secondname)
                        });
                    }
                    else
                    {
                        // Rows in this list carry DesktopDescription in place of a string count.
                        ProtocolsError.Add(new
                        {
                            filename = file.FileName,
                            id = file.DesktopResponse.StationNumber.ToString(),
                            protocol = prot.ProtocolID,
                            protocolmessage = prot.ProtocolEvent.DesktopDescription,
                            expert = string.Format("{0} {1} {2}", ex.Surname, ex.Name, ex.Secondname)
                        });
                    }
                }
            }
            var report = new Reports();
            // The three lists reach Reports in the order Protocols, ProtocolsOk, ProtocolsError.
            mistake = report.DesktopExpertiseFinalStatistic(AppPath, SubjectName, ExamDate, Protocols, ProtocolsOk, ProtocolsError);
            return mistake;
        }
        #endregion
    }
}
