/*
 * Builds T-SQL batch text that annuls protocol strings and whole protocols, writing one aex_Logs
 * row per change. Nothing here opens a connection or runs the text, so the caller must execute the
 * returned string. Integer IDs are formatted straight into the SQL. Text values first pass through
 * Quote and are then placed inside single-quoted literals. Annulling a regular string can leave a
 * protocol with no live strings, and AutomaticAnnulmentProtocols is the batch that finds such
 * protocols and annuls them.
 */
using System;
using System.Threading.Tasks;

namespace LanreNex.DataBaseConnection
{
    /// <summary>
    /// Keeps no state between calls; each method only returns a fresh string.
    /// </summary>
    public static class TransactSQL
    {
        /// <summary>
        /// Экранирование строкового значения для вставки в литерал SQL
        /// </summary>
        private static string Quote(string value)
        {
            // Doubles each apostrophe so the value cannot close its '...' literal early: a'b
            // becomes a''b, which SQL Server reads back as a'b. Null stays null, and String.Format
            // then writes it as an empty string, giving ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Запись аннулирования ответа
        /// </summary>
        /// <param name="stringID">ID ответа</param>
        /// <param name="taskID">ID задания</param>
        /// <param name="Login">Учетная запись</param>
        /// <param name="HostName">Имя компьютера</param>
        /// <returns></returns>
        public static string AnnulmentString(int stringID, string taskID, string Login, string HostName)
        {
            // Acts only when the owning protocol's Condition is 0, 1 or 2 and the string is still
            // not annulled. An unknown stringID makes the subquery NULL, so nothing changes. For
            // an IsThird string, only the string is annulled and the task's SendThird, Checked,
            // CheckedDate and Exported are reset. For a regular string, the task's live
            // third-check strings are also annulled, ExpertiseCount drops by one (2 becomes 1),
            // and NeedThird and MaskThird are cleared. TABLOCKX holds an exclusive table lock for
            // those task updates.
            return String.Format(@"
        DECLARE @_stringID int SET @_stringID = {0};
        DECLARE @_taskID varchar(50) SET @_taskID = '{1}';

        IF((SELECT [Condition] 
        FROM [aex_Protocols] as P JOIN [aex_ProtocolStrings] as PS ON P.ID = PS.ProtocolID
        WHERE PS.ID = @_stringID) in (0, 1, 2))
        BEGIN
          IF((SELECT IsAnnulled FROM [aex_ProtocolStrings] as PS WHERE PS.ID = @_stringID) = 0)
          BEGIN
        	IF((SELECT IsThird FROM [aex_ProtocolStrings] as PS WHERE PS.ID = @_stringID) = 1)
        	BEGIN
        		UPDATE [aex_ProtocolStrings] SET [IsAnnulled] = 1 WHERE [ID] = @_stringID
        		UPDATE [rbd_StationExamTasks] WITH (TABLOCKX) 
        		SET [SendThird] = 0, [Checked] = 0, [CheckedDate] = NULL, [Exported] = 0
        		WHERE [DeleteType] = 0 AND [TaskID] = @_taskID
                INSERT INTO [aex_Logs] ([Operation],[PorSID],[Description],[Reserve1],[Reserve2]) VALUES ('AnnulmentStrings()', @_stringID, 'Task:' + @_taskID + '. Before:IsAnnulled=0,IsThird=1. ' + 'Set:IsAnnulled=1', '{2}', '{3}')
        	END
        	ELSE	
        	BEGIN
        		UPDATE [aex_ProtocolStrings] SET [IsAnnulled] = 1 WHERE [ID] = @_stringID
        		UPDATE [aex_ProtocolStrings] SET [IsAnnulled] = 1 WHERE [IsThird] = 1 AND [IsAnnulled] = 0 AND [TaskID] = @_taskID
        		UPDATE [rbd_StationExamTasks] WITH (TABLOCKX) 
        		SET [ExpertiseCount] = [ExpertiseCount] - 1, [NeedThird] = 0, [SendThird] = 0, [MaskThird] = NULL, [Checked] = 0, [CheckedDate] = NULL, [Exported] = 0
        		WHERE [DeleteType] = 0 AND [TaskID] = @_taskID
                INSERT INTO [aex_Logs] ([Operation],[PorSID],[Description],[Reserve1],[Reserve2]) VALUES ('AnnulmentStrings()', @_stringID, 'Task:' + @_taskID + '. Before:IsAnnulled=0,IsThird=0. ' + 'Set:IsAnnulled=1,ExpertiseCount--', '{2}', '{3}')
        	END
          END
        END", stringID, Quote(taskID), Quote(Login), Quote(HostName));
        }

        /// <summary>
        /// Запись аннулирования протокола
        /// </summary>
        /// <param name="protocolID">ID протокола</param>
        /// <param name="Login">Учетная запись</param>
        /// <param name="HostName">Имя компьютера</param>
        /// <returns></returns>
        public static string AnnulmentProtocol(int protocolID, string Login, string HostName)
        {
            // Sets IsAnnulled = 1 and Condition = 3 only for a protocol whose Condition is 0, 1 or
            // 2. A protocol already at 3, or an unknown ID, is left untouched and gets no log row.
            return String.Format(@"
DECLARE @_protocol int SET @_protocol = {0};

IF((SELECT [Condition] 
FROM [aex_Protocols] as P 
WHERE P.ID = @_protocol) in (0, 1, 2))
BEGIN
	IF(NOT EXISTS(SELECT [ID] FROM [aex_Protocols] WHERE [IsAnnulled] = 1 AND [Condition] = 3 AND [ID] = @_protocol))
	BEGIN
		UPDATE [aex_Protocols] SET [IsAnnulled] = 1, [Condition] = 3 WHERE [ID] = @_protocol
		INSERT INTO [aex_Logs] ([Operation],[PorSID],[Description],[Reserve1],[Reserve2]) VALUES ('AnnulmentProtocol()', @_protocol, 'SET:IsAnnulled=1,Condition=3', '{1}', '{2}')
	END
END", protocolID, Quote(Login), Quote(HostName));
        }

        /// <summary>
        /// Запись автоматического аннулирования протоколов
        /// </summary>
        /// <param name="Login">Учетная запись</param>
        /// <param name="HostName">Имя компьютера</param>
        /// <returns></returns>
        public static string AutomaticAnnulmentProtocols(string Login, string HostName)
        {
            // Selects every non-annulled protocol that has strings but none with IsAnnulled = 0;
            // the inner join drops protocols with no strings at all. For example, three strings
            // that are all annulled give Count 0, so that protocol is taken, while one live string
            // gives Count 1 and the protocol is skipped. The loop then takes one ID at a time,
            // annuls and logs it, and deletes it from the table variable, so the loop stops once
            // the table is empty. Condition is not checked here.
            return String.Format(@"
DECLARE @_protocols table (ProtocolID int, [Count] int);

INSERT INTO @_protocols (ProtocolID, [Count])
SELECT [ID], [Count] FROM (SELECT DISTINCT [P].[ID]
,(SELECT COUNT (PS1.ID) FROM [aex_ProtocolStrings] as PS1 WHERE PS1.ProtocolID = P.ID AND PS1.IsAnnulled = 0) as [Count]
FROM [aex_Protocols] as P JOIN [aex_ProtocolStrings] as PS
ON P.ID = PS.ProtocolID AND P.IsAnnulled = 0) as [A] 
WHERE [A].[Count] = 0

IF EXISTS (SELECT ProtocolID FROM  @_protocols)
BEGIN 	
	WHILE ((SELECT COUNT(ProtocolID) FROM  @_protocols) > 0)
	BEGIN	
		DECLARE @_curprotocol int SET @_curprotocol = (SELECT TOP 1 ProtocolID FROM  @_protocols);	 
		IF(@_curprotocol IS NOT NULL)
			BEGIN
				UPDATE [aex_Protocols] SET [IsAnnulled] = 1, [Condition] = 3 WHERE [ID] = @_curprotocol;
				INSERT INTO [aex_Logs] ([Operation],[PorSID],[Description],[Reserve1],[Reserve2]) VALUES ('AutomaticAnnulmentProtocols()', @_curprotocol, 'Set:IsAnnulled=1,Condition=3', '{0}', '{1}')
				DELETE FROM @_protocols WHERE [ProtocolID] = @_curprotocol;
				CONTINUE
			END
			ELSE			
				BREAK
	END
END", Quote(Login), Quote(HostName));
        }
    }
}
