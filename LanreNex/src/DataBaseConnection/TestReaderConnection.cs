/*
 * Translates between barcodes and KIM task numbers using the printBarcode table in a separate
 * print database, located by the exam manager's print-KIM server settings. The constructor builds
 * the connection string once. Each lookup opens and disposes its own connection, reads only the
 * first matching row and returns an empty string when there is no match.
 */
using LanreNex.Helper;
using LanreNex.Models.Abstract;
using System.Data.SqlClient;

namespace LanreNex.DataBaseConnection
{
    public class TestReaderConnection
    {
        private SqlConnection SqlConn = null;
        private string ConnectionString;
        public TestReaderConnection(IExamManager ExamManager)
        {
            // The stored password is passed through Crypt.DeCipher before it goes into the string,
            // and the catalog is PrintKimDBProject.
            this.ConnectionString = $"Data Source={ExamManager.PrintKimServerName};User ID={ExamManager.PrintKimServerLogin}; Password={Crypt.DeCipher(ExamManager.PrintKimServerPassword)};Initial Catalog={ExamManager.PrintKimDBProject}";
        }
        public string GetKimNumByBarcodeC(string barcodeC)
        {
            string KimNumber = "";
            using (this.SqlConn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand Comm = this.SqlConn.CreateCommand();
                this.SqlConn.Open();
                Comm.CommandText =
                    @"
SELECT [TaskNum]
FROM [printBarcode]
WHERE [Barcode_C] = @BarcodeC";
                // A null barcode is sent as an empty string, so the query only matches rows whose
                // Barcode_C is empty.
                Comm.Parameters.AddWithValue("@BarcodeC", barcodeC ?? "");

                SqlDataReader DataReader = Comm.ExecuteReader();
                if (DataReader.HasRows)
                {
                    // The query has no ORDER BY, so when several rows share a barcode the row
                    // returned depends on the server's order.
                    DataReader.Read();
                    KimNumber = DataReader["TaskNum"].ToString();
                }
                DataReader.Close();
                Comm.Dispose();
            }
            return KimNumber;
        }
        public string GetBarcodeABByKimNum(string kimNum)
        {
            string BarcodeAB = "";
            using (this.SqlConn = new SqlConnection(this.ConnectionString))
            {
                SqlCommand Comm = this.SqlConn.CreateCommand();
                this.SqlConn.Open();
                Comm.CommandText =
                    @"
SELECT [Barcode_AB]
FROM [printBarcode]
WHERE [TaskNum] = @KimNum";
                // A null KIM number is sent as an empty string, as in the barcode lookup above.
                Comm.Parameters.AddWithValue("@KimNum", kimNum ?? "");

                SqlDataReader DataReader = Comm.ExecuteReader();
                if (DataReader.HasRows)
                {
                    DataReader.Read();
                    BarcodeAB = DataReader["Barcode_AB"].ToString();
                }
                DataReader.Close();
                Comm.Dispose();
            }
            return BarcodeAB;
        }
    }
}
