using LanreNex.Helper;
using LanreNex.Models.Abstract;
using LanreNex.Models.Entities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace LanreNex.DataBaseConnection
{
    /// <summary>
    /// Класс для подключения к базам данных на основе SqlServer.
    /// </summary>
    public class MixedConnection
    {
        private string ConnectionString;
        private SqlConnection SqlConn = null;
        private Connections.DbNameFilter DbName;
        IExamManager ExamManager;
        IAISDBSetting AISDataBaseSetting;
        /// <summary>
        /// Реализует подключение к различным базам данных.
        /// </summary>
        /// <param name="dbName">Название базы данных.</param>
        /// <param name="aisDataBaseSetting">Настройки системы.</param>
        /// <param name="examManager">Менеджер экзаменов на анализе результатов.</param>
        public MixedConnection(Connections.DbNameFilter dbName, IAISDBSetting aisDataBaseSetting, IExamManager examManager)
        {
            this.DbName = dbName;
            this.ExamManager = examManager;
            this.AISDataBaseSetting = aisDataBaseSetting;
            ConnectionString = Connections.Get(this.DbName, this.AISDataBaseSetting, this.ExamManager);
        }
        /// <summary>
        /// Метод, позволяющий получить номера проверяемых протоколов.
        /// Метод определяет ожидаемый протокол по ERBD_Exams_GlobalID и используемой базе данных.
        /// </summary>
        /// <param name="ERBDExamGlobalID">Идентификатор ERBD_Exams_GlobalID.</param>
        /// <returns>Список номеров проверяемых протоколов.</returns>
        public IList<int> GetProtocolsId(int ERBDExamGlobalID)
        {
            IList<int> Protocols = new List<int>();
            // Each call replaces SqlConn with a new connection that the using block closes on
            // exit, so the field never holds an open connection between calls.
            using (this.SqlConn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand Comm = this.SqlConn.CreateCommand();
                this.SqlConn.Open();
                // When DbName is neither AisDallelinVoice nor TestReader, CommandText stays empty and
                // ExecuteReader fails; only those two sources are handled.
                if (DbName == Connections.DbNameFilter.AisDallelinVoice)
                {
                    Comm.CommandText = @"
SELECT [ID] as [ProtocolID]      
FROM [aex_Protocols] as P JOIN [ais_Exams] as E
ON P.ExamID = E.ExamID
WHERE [IsAnnulled] = 0
AND E.ERBDExamGlobalID = @ERBDExamGlobalID";
                    Comm.Parameters.AddWithValue("@ERBDExamGlobalID", ERBDExamGlobalID);
                }
                else if (DbName == Connections.DbNameFilter.TestReader)
                {
                    // In this source the ERBDExamGlobalID argument is compared with SubjectCode
                    // rather than a dedicated exam column.
                    Comm.CommandText = @"
SELECT [ProtocolID]
FROM [useProtocols] 
WHERE [IsAnnulled] = 0
AND [SubjectCode] = @ERBDExamGlobalID";
                    Comm.Parameters.AddWithValue("@ERBDExamGlobalID", ERBDExamGlobalID);
                }
                SqlDataReader DataReader = Comm.ExecuteReader();
                if (DataReader.HasRows)
                    while (DataReader.Read())
                        Protocols.Add(int.Parse(DataReader["ProtocolID"].ToString()));
                DataReader.Close();
                Comm.Dispose();
            }
            // Returns an empty list, never null, when no open records match.
            return Protocols;
        }
        /// <summary>
        /// Метод, позволяет получить информацию о протоколе проверки.
        /// Помимо получения базовой информации о протоколе, метод способен фиксировать ошибки, появляющиеся в результате проверки протокола.
        /// </summary>
        /// <param name="testTypeCode">Код экзамена.</param>
        /// <param name="protocolID">Номер протокола проверки.</param>
        /// <param name="Expert">Информация об эксперте экзаменующемся в программе.</param>
        /// <param name="Protocol">Выходной параметр, определяющий возвраемую информацию о протоколе.</param>
        /// <param name="subjectCode">Код КИМа.</param>
        /// <returns>Возвращает сообщение о результате выполнения метода. При положительном результате флаг <b>Flag</b> сообщения будет иметь значение false.
        /// Если же во время проверки были обнаружены ошибки, то флаг <b>Flag</b> будет иметь значение true, а в сообщении
        /// будет содержаться информация об ошибке.</returns>
        public MessagePack GetProtocolForExpertCheck(int testTypeCode, int protocolID, IExpert Expert, out IProtocol Protocol, int subjectCode)
        {
            // The checks run in a fixed order: a load failure first, then expert ownership,
            // annulment and processing state. Only the first failing rule sets the message.
            MessagePack MessagePack = this.GetProtocol(testTypeCode, protocolID, out Protocol, subjectCode);
            // When Flag is set by GetProtocol, Protocol may be null, so this check has to come
            // before any member access on it.
            if (MessagePack.Flag)
                return MessagePack;
            else if (Protocol.ExpertID != Expert.ExpertTRID)
            {
                MessagePack.Flag = true;
                MessagePack.Message = "Протокол назначен другому эксперту";
                return MessagePack;
            }
            else if (Protocol.IsAnnulled == true)
            {
                MessagePack.Flag = true;
                MessagePack.Message = "Протокол аннулирован или заблокирован администратором";
                return MessagePack;
            }
            else if (Protocol.Condition != 0)
            {
                MessagePack.Flag = true;
                MessagePack.Message = "Протокол не доступен из-за его состояния обработки";
                return MessagePack;
            }
            else
                return MessagePack;
        }
        /// <summary>
        /// Метод, позволяет получить информацию о протоколе проверки.
        /// Помимо получения базовой информации о протоколе, метод способен фиксировать ошибки, появляющиеся в результате проверки протокола.
        /// </summary>
        /// <param name="testTypeCode">Код экзамена.</param>
        /// <param name="protocolID">Номер протокола проверки.</param>
        /// <param name="Protocol">Выходной параметр, определяющий возвращаемую информацию о протоколе.</param>
        /// <param name="subjectCode">Код КИМа.</param>
        /// <returns>Возвращает сообщение о результате выполнения метода. При положительном результате флаг <b>Flag</b> сообщения будет иметь значение false.
        /// Если же во время проверки были обнаружены ошибки, то флаг <b>Flag</b> будет иметь значение true, а в сообщении
        /// будет содержаться информация об ошибке.</returns>
        public MessagePack GetProtocol(int testTypeCode, int protocolID, out IProtocol Protocol, int subjectCode)
        {
            MessagePack MessagePack = new MessagePack();
            // Protocol stays null whenever no row is found, and callers must check Flag before
            // using it.
            Protocol = null;
            using (this.SqlConn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand Comm = this.SqlConn.CreateCommand();
                this.SqlConn.Open();
                if (DbName == Connections.DbNameFilter.AisDallelinVoice)
                {
                    Comm.CommandText = @"
SELECT TOP 1 [P].[ID] as [ProtocolID]
,[P].[BeginDate] as [BeginDate]
,[P].[EndDate] as [EndDate]
,[E].[ExpertTRID] as [ExpertID]
,[E].[SurName]
,[E].[Name]
,[E].[SecondName]
,CAST([P].[IsAnnulled] as int) as [IsAnnulled]
,[P].[Condition]
,[P].[IsThird]
FROM [aex_Protocols] as [P] JOIN [aex_Experts] as [E]
ON [P].ExpertID = [E].ExpertID
WHERE [P].[ID] = @ProtocolID
AND [ExamID] = @ExamID";
                    Comm.Parameters.AddWithValue("@ProtocolID", protocolID);
                    // A null ExamID is sent as an empty string rather than DBNull, so the WHERE
                    // clause matches no row instead of failing on a null parameter.
                    Comm.Parameters.AddWithValue("@ExamID", (object)ExamManager.ExamGia.ExamID ?? "");
                }
                else if (DbName == Connections.DbNameFilter.TestReader)
                {
                    Comm.CommandText = @"
SELECT TOP 1 [UP].[ProtocolID]
,[UP].[BeginTime] as [BeginDate]
,[UP].[EndTime] as [EndDate]
,[UP].[ExpertID]
,[UX].[SirName] as [SurName]
,[UX].[FirstName] as [Name]
,[UX].[MiddleName] as [SecondName]
,[UP].[IsAnnulled]
,0 as [Condition]
,(SELECT TOP 1 [IsThird] FROM [useProtocolsStrings] WHERE ProtocolID = @ProtocolID) as [IsThird]
FROM [useProtocols] as [UP] JOIN [useExperts] as [UX]
ON UP.ExpertID = [UX].ExpertID
WHERE [ProtocolID] = @ProtocolID
AND [SubjectCode] = @SubjectCode";
                    Comm.Parameters.AddWithValue("@ProtocolID", protocolID);
                    Comm.Parameters.AddWithValue("@SubjectCode", (object)ExamManager.ExamGia.ERBDExamGlobalID ?? DBNull.Value);
                }
                SqlDataReader DataReader = Comm.ExecuteReader();
                if (DataReader.HasRows)
                {
                    // TOP 1 returns at most one row, so a single Read is enough.
                    DataReader.Read();
                    Protocol = new Protocol();
                    Protocol.ProtocolID = int.Parse(DataReader["ProtocolID"].ToString());
                    Protocol.ExpertID = int.Parse(DataReader["ExpertID"].ToString());
                    Protocol.TRBeginTime = DateTimeConverter.Convert(DataReader["BeginDate"].ToString());
                    Protocol.TREndTime = DateTimeConverter.Convert(DataReader["EndDate"].ToString());
                    Protocol.Condition = int.Parse(DataReader["Condition"].ToString());
                    // ProtocolType comes from the subjectCode argument, while Criteria below uses
                    // ExamManager's SubjectCode, so the two can disagree if callers pass different
                    // values.
                    Protocol.ProtocolType = DefineTechnology.DefineProtocolType(subjectCode);
                    // Flag parse failures are caught one by one so the rest of the record still
                    // loads. A later failure overwrites the message of an earlier one.
                    try
                    {
                        Protocol.IsAnnulled = this.GetBoolFlag(DataReader["IsAnnulled"].ToString());

                    }
                    catch (Exception exept)
                    {
                        MessagePack.Flag = true;
                        MessagePack.Message = $"В протоколе {protocolID} параметр IsAnnulled вернул неожиданное значение";
                    }
                    // If IsThird is NULL, GetBoolFlag throws on the empty string and the record is
                    // reported with an unexpected IsThird value.
                    try
                    {
                        Protocol.ThirdCheck = this.GetBoolFlag(DataReader["IsThird"].ToString());
                    }
                    catch
                    {
                        MessagePack.Flag = true;
                        MessagePack.Message = $"В протоколе {protocolID} параметр IsThird вернул неожиданное значение";
                    }
                    Protocol.Criteria = new AISDataBaseConnection(this.AISDataBaseSetting).GetCriteria(testTypeCode, this.ExamManager.ExamGia.SubjectCode);
                    Protocol.ProtocolEvent = new AISDataBaseConnection(this.AISDataBaseSetting).GetProtocolEvent(Protocol.ProtocolID);
                    // Criteria is checked after ProtocolEvent has been loaded, so a missing
                    // criteria list still returns a fully populated Protocol along with the error
                    // flag.
                    if (Protocol.Criteria == null)
                    {
                        MessagePack.Flag = true;
                        MessagePack.Message = $"В базе данных не найдены наименования критериев";
                    }
                }
                else
                {
                    MessagePack.Flag = true;
                    MessagePack.Message = $"Протокол с введенным номером не найден в базе данных";
                }
                DataReader.Close();
                Comm.Dispose();
            }
            return MessagePack;
        }
        /// <summary>
        /// Метод, позволяет получить информацию о строках протокола проверки.
        /// Помимо получения базовой информации о строках протокола, метод способен фиксировать ошибки, появляющиеся в результате проверки протокола.
        /// </summary>
        /// <param name="protocolID">Номер протокола проверки.</param>
        /// <param name="protocolStrings">Выходной параметр, определяющий возвращаемые строки протокола.</param>
        /// <returns>Возвращает сообщение о результате выполнения метода. При положительном результате флаг <b>Flag</b> сообщения будет иметь значение false.
        /// Если же во время проверки были обнаружены ошибки, то флаг <b>Flag</b> будет иметь значение true, а в сообщении
        /// будет содержаться информация об ошибке.</returns>
        public MessagePack GetProtocolString(int protocolID, out IList<ProtocolString> ProtocolStrings)
        {
            MessagePack MessagePack = new MessagePack();
            // ProtocolStrings stays null, not empty, when the record has no rows.
            ProtocolStrings = null;
            using (this.SqlConn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand Comm = this.SqlConn.CreateCommand();
                this.SqlConn.Open();
                if (DbName == Connections.DbNameFilter.AisDallelinVoice)
                {
                    Comm.CommandText = @"
SELECT DISTINCT [P].[ID] as [ProtocolID]
,[PS].[RowNumber]
,CAST([PS].[IsAnnulled] as int) as [IsAnnulled]
,[SET].[TaskID] as [Identifier]
,[SET].[VariantCode] as [VariantNumber]
,[PS].[IsThird]
FROM [aex_Protocols] as [P] INNER JOIN [aex_ProtocolStrings] as [PS]
ON P.ID = PS.ProtocolID INNER JOIN [rbd_StationExamTasks] as [SET]
ON PS.TaskID = [SET].TaskID
WHERE [P].[ID] = @ProtocolID
AND [P].[ExamID] = @ExamID
ORDER BY [PS].[RowNumber]";
                    Comm.Parameters.AddWithValue("@ProtocolID", protocolID);
                    Comm.Parameters.AddWithValue("@ExamID", (object)ExamManager.ExamGia.ExamID ?? "");
                }
                else if (DbName == Connections.DbNameFilter.TestReader)
                {
                    Comm.CommandText = @"
SELECT [UP].[ProtocolID]
,[UPS].[RowNumber]
,0 as [IsAnnulled]
,[UBC].[Identifier]
,[UBC].[VariantNumber]
,[UPS].[IsThird]
FROM [useProtocols] UP INNER JOIN
[useProtocolsStrings] UPS
ON UP.ProtocolID = UPS.ProtocolID INNER JOIN [useBlanksC] UBC
ON UPS.BlankID = UBC.BlankID
WHERE [UP].[ProtocolID] = @ProtocolID AND 
[UP].[SubjectCode] = @SubjectCode
ORDER BY [UPS].[RowNumber]";
                    Comm.Parameters.AddWithValue("@ProtocolID", protocolID);
                    Comm.Parameters.AddWithValue("@SubjectCode", (object)ExamManager.ExamGia.ERBDExamGlobalID ?? DBNull.Value);
                }
                SqlDataReader DataReader = Comm.ExecuteReader();
                if (DataReader.HasRows)
                {
                    ProtocolStrings = new List<ProtocolString>();
                    while (DataReader.Read())
                    {
                        ProtocolString protocolString = new ProtocolString();
                        protocolString.RowNumber = int.Parse(DataReader["RowNumber"].ToString());
                        // Any nonzero value counts as annulled; only 0 means false. GetBoolFlag is
                        // stricter and treats only 1 as true.
                        protocolString.Annulled = int.Parse(DataReader["IsAnnulled"].ToString()) == 0 ? false : true;
                        protocolString.Identifier = DataReader["Identifier"].ToString();
                        string KimNumber = "";
                        // How the KIM number is found depends on the source. AisDallelinVoice derives
                        // it from the barcode itself, while TestReader looks it up in another
                        // database.
                        if (DbName == Connections.DbNameFilter.AisDallelinVoice)
                        {
                            KimNumber = KimComputations.GetKimNumberFromBarcode(protocolString.Identifier);
                        }
                        else if (DbName == Connections.DbNameFilter.TestReader)
                        {
                            // PrintKimDBProject is used both as a mode switch and as a catalog
                            // name. The values "exportfile" and "disable" use the ERBD lookup, and
                            // any other value is used as the TestReader catalog. A null value
                            // throws here.
                            if (ExamManager.PrintKimDBProject.ToLower() == "exportfile")
                            {
                                KimNumber = new ERBDConnection(new AISDataBaseConnection(this.AISDataBaseSetting).GetErbdSettings()).GetKimNumberByBarcodeC(protocolString.Identifier);

                            }
                            else if (ExamManager.PrintKimDBProject.ToLower() == "disable")
                            {
                                KimNumber = new ERBDConnection(new AISDataBaseConnection(this.AISDataBaseSetting).GetErbdSettings()).GetKimNumberByBarcodeC(protocolString.Identifier);
                            }
                            else
                                KimNumber = new TestReaderConnection(this.ExamManager).GetKimNumByBarcodeC(protocolString.Identifier);
                        }

                        protocolString.KimNumber = KimNumber;
                        protocolString.VariantNumber = int.Parse(DataReader["VariantNumber"].ToString());
                        try
                        {
                            protocolString.IsThird = this.GetBoolFlag(DataReader["IsThird"].ToString());

                        }
                        catch (Exception exept)
                        {
                            MessagePack.Flag = true;
                            MessagePack.Message = $"В протоколе {protocolID} в строке {protocolString.RowNumber} параметр IsThird вернул неожиданное значение";
                        }
                        protocolString.ProtocolStringTask = new AISDataBaseConnection(this.AISDataBaseSetting).GetTask(protocolString.KimNumber);
                        // Other experts' marks are loaded only for rows flagged as third check. In
                        // all other rows ExpertsAndMarks stays at its default value.
                        if (protocolString.IsThird)
                            protocolString.ExpertsAndMarks = new AISDataBaseConnection(this.AISDataBaseSetting).GetExpertsAndMarks(this.ExamManager.TestType, protocolString.KimNumber, 0, this.ExamManager.ExamGia.SubjectCode);
                        ProtocolStrings.Add(protocolString);
                    }
                }
                else
                {
                    MessagePack.Flag = true;
                    MessagePack.Message = $"Не найдено базе данных распределенных работ для указанного протокола проверки";
                }
                DataReader.Close();
                Comm.Dispose();
            }
            return MessagePack;
        }

        /// <summary>
        /// Метод, преобразовывающий поле ProtocolStringsFlags в значения - true или false для итогового отображения в форме.
        /// В исходном значении поля хранятся строки "false" и "true", а также числовые значения 0 и 1. Из этого следует, что
        /// метод обеспечивает роботоспособность с числовыми значениями и строковыми.
        /// </summary>
        /// <param name="thirdMask">Исходное значение в строковом фомате.</param>
        /// <returns>Итоговое значение в виде false или true.</returns>
        /// <exception cref="Exception"/>
        private bool GetBoolFlag(string thirdMask)
        {
            bool result;
            // bool.TryParse accepts "true" and "false" in any case. After that, numeric strings
            // are tried. Examples: "1" gives true, "0" and "2" give false, and "" throws.
            if (bool.TryParse(thirdMask, out result))
                return result;
            int intResult;
            if (int.TryParse(thirdMask, out intResult))
                return intResult == 1 ? true : false;
            // Callers catch this exception to turn a value that is neither boolean nor integer
            // into an error message.
            throw new Exception("GetBoolFlag_Error");
        }
    }
}
