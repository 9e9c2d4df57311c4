/*
 * Builds task file names and loads exam protocols through MixedConnection. The database is chosen
 * by the exam's ExpertiseType: maintenance or common expertise. GetProtocolsAndStrings builds an
 * ExamManager from a project, fetches every protocol of the exam with optional strings, and drops
 * annulled ones. CheckProtocols then marks each remaining protocol as Exported by querying the AIS
 * database. GetProtocol and GetProtocolString handle single lookups for an existing ExamManager.
 */
using LanreNex.DataBaseConnection;
using LanreNex.DataBaseConnection.Connections;
using LanreNex.Models.Abstract;
using LanreNex.Models.Entities;
using System.Collections.Generic;
using System.Linq;

namespace LanreNex.Helper
{
    public static class Resolver
    {
        

        /// <summary>
        /// The name is the ID followed by the format text. For example, "12" and ".png" give
        /// "12.png".
        /// </summary>
        public static string TaskFileName(int subjectCode, int taskType, string taskID, string taskFormat)
        {
            return taskID + taskFormat;
        }
        /// <summary>
        /// The name comes from the task's own TaskName and Task14Format. It therefore matches the
        /// four-argument overload whenever those hold the same ID and format.
        /// </summary>
        public static string TaskFileName(ITask Task, int TaskType)
        {
            return Task.TaskName + Task.Task14Format;
        }

        public static string TaskFileNameWithoutExtention(int subjectCode, int taskType, string taskID, string taskFormat)
        {
            return taskID;
        }
        public static List<IntermediaryProtocol> GetProtocolsAndStrings(IProject DesktopExpertiseProject, bool WithProtocolString, IAISDBSetting aisDataBaseSetting)
        {
            // The project's exam fields and its TestReader and PrintKim server settings are copied
            // into a new ExamManager, which the connection below uses.
            IExamManager _ExamManager = new ExamManager(DesktopExpertiseProject.ExamID,
                DesktopExpertiseProject.ERBDExamGlobalID,
                DesktopExpertiseProject.SubjectCode, DesktopExpertiseProject.SubjectName,
                DesktopExpertiseProject.ExamDate,
                DesktopExpertiseProject.RegionCode, DesktopExpertiseProject.RegionName,
                DesktopExpertiseProject.ExpertiseType, DesktopExpertiseProject.ExpertiseCount,
                DesktopExpertiseProject.ThirdCheck, DesktopExpertiseProject.TestTypeCode)
            {
                TestReaderServerName = DesktopExpertiseProject.TestReaderServerName,
                TestReaderServerLogin = DesktopExpertiseProject.TestReaderServerLogin,
                TestReaderServerPassword = DesktopExpertiseProject.TestReaderServerPassword,
                TestReaderDBProject = DesktopExpertiseProject.TestReaderDBProject,
                PrintKimServerName = DesktopExpertiseProject.PrintKimServerName,
                PrintKimServerLogin = DesktopExpertiseProject.PrintKimServerLogin,
                PrintKimServerPassword = DesktopExpertiseProject.PrintKimServerPassword,
                PrintKimDBProject = DesktopExpertiseProject.PrintKimDBProject
            };
            // ExpertiseType 2 selects the maintenance expertise database, and every other value
            // selects the common one. GetProtocol and GetProtocolString apply the same rule.
            var _Connection = new MixedConnection(
                _ExamManager.ExamGia.ExpertiseType == 2 ? DbNameFilter.MaintenanceExpertise : DbNameFilter.CommonExpertise,
                aisDataBaseSetting,
                _ExamManager);
            var _All = new List<IntermediaryProtocol>();
            var _ProtocolID = _Connection.GetProtocolsId(_ExamManager.ExamGia.ERBDExamGlobalID);
            IProtocol _Protocol;
            MessagePack _MessagePack;
            foreach (var pid in _ProtocolID)
            {
                _Protocol = new Protocol();
                // GetProtocol must assign _Protocol through its out parameter, so the new Protocol
                // created above is always replaced.
                _MessagePack = _Connection.GetProtocol(DesktopExpertiseProject.TestTypeCode, pid, out _Protocol,
                    DesktopExpertiseProject.SubjectCode);
                // Strings are loaded only when the protocol load returned a pack with Flag false
                // and the caller asked for them. The pack returned by the strings call then
                // replaces the protocol's pack.
                if (_MessagePack.Flag == false)
                {
                    if (WithProtocolString == true)
                    {
                        IList<ProtocolString> _ProtocolStrings = new List<ProtocolString>();
                        _MessagePack = _Connection.GetProtocolString(_Protocol.ProtocolID, out _ProtocolStrings);
                        _Protocol.ProtocolStrings = _ProtocolStrings;
                    }
                }
                // Reserve stores the protocol ID as text in whichever pack was kept, which ties
                // that message to its protocol.
                _MessagePack.Reserve = _Protocol.ProtocolID.ToString();
                _All.Add(new IntermediaryProtocol
                {
                    Protocol = _Protocol,
                    MessagePack = _MessagePack
                });
            }
            // Annulled protocols are removed before the export check, so they never reach the AIS
            // database query.
            var _Result = CheckProtocols(DesktopExpertiseProject, _All.Where(x => x.Protocol.IsAnnulled == false).ToList(), aisDataBaseSetting);
            return _Result;
        }
        public static List<IntermediaryProtocol> CheckProtocols(IProject project, List<IntermediaryProtocol> protocols,
            IAISDBSetting aisDataBaseSetting)
        {
            // A new AISDataBaseConnection is created for every protocol. The list is updated in
            // place, and the same instance is returned.
            foreach (var Protocol in protocols)
                Protocol.Protocol.Exported = new AISDataBaseConnection(aisDataBaseSetting).IsExistProtocol(project, Protocol.Protocol.ProtocolID);
            return protocols;
        }
        /// <summary>
        /// Для проведения экспертной проверки по ключу, так как достаточно пароля
        /// Реализуется MessagePack
        /// </summary>
        public static MessagePack GetProtocol(int testTypeCode, int protocolID, IExpert Expert,
            IExamManager ExamManager, IAISDBSetting AISDBSetting, out IProtocol Protocol)
        {
            var _Connecton = new MixedConnection(
                ExamManager.ExamGia.ExpertiseType == 2 ? DbNameFilter.MaintenanceExpertise : DbNameFilter.CommonExpertise,
                AISDBSetting,
                ExamManager);
            // The connection's MessagePack is returned as is. Protocol is whatever
            // GetProtocolForExpertCheck assigns to it.
            return _Connecton.GetProtocolForExpertCheck(testTypeCode, protocolID, Expert, out Protocol,
                ExamManager.ExamGia.SubjectCode);
        }

        public static MessagePack GetProtocolString(int protocolID,
            IExamManager ExamManager, IAISDBSetting AISDBSetting, out IList<ProtocolString> ProtocolStrings)
        {
            var _Connecton = new MixedConnection(
                ExamManager.ExamGia.ExpertiseType == 2 ? DbNameFilter.MaintenanceExpertise : DbNameFilter.CommonExpertise,
                AISDBSetting,
                ExamManager);
            return _Connecton.GetProtocolString(protocolID, out ProtocolStrings);
        }
    }
}
