/*
 * Lists the databases on a SQL Server instance that the current login can open and whose names
 * start with a configured prefix. A single method opens its own connection from the caller's
 * connection string, queries master..sysdatabases and returns the names in descending order, or an
 * empty list when none match.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace LanreNex.DataBaseConnection
{
    public class OtherDataBaseConection
    {
        #region Получение данных из базы данных сервера

        /// <summary>
        /// Метод, позволяющий получить список проектов Analysis на сервере.
        /// Только проекты имеющие доступ.
        /// </summary>
        /// <param name="connectionString">Строка подключения.</param>
        /// <returns>Возвращает список имен проектов.</returns>
        public IList<string> GetAISProjects(string connectionString)
        {
            IList<string> ProjectsName = new List<string>();
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlCommand Comm = conn.CreateCommand();
                conn.Open();
                Comm.CommandText =
                    "SELECT name from master..sysdatabases WHERE has_dbaccess(name)=1 AND name LIKE @DbNamePrefix ORDER BY name DESC";
                // The appended "%" makes LIKE match any name beginning with the prefix, so a
                // prefix of Ab matches both Ab and Ab_Test.
                Comm.Parameters.AddWithValue("@DbNamePrefix", CommonResources.DbName + "%");
                SqlDataReader DataReader = Comm.ExecuteReader();
                if (DataReader.HasRows)
                    while (DataReader.Read())
                        ProjectsName.Add(DataReader["name"].ToString());
                // An exception thrown while closing the reader is ignored, so the names already
                // collected are still returned.
                try
                {
                    DataReader.Close();
                }
                catch (System.Exception)
                {
                }

                Comm.Dispose();
            }
            return ProjectsName;
        }

        #endregion
    }
}
