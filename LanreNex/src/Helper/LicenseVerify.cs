/*
 * Checks the lic.lic XML file in the working directory and throws ApplicationException with a
 * user-facing message if the file is missing, cannot be read, carries a signature that does not
 * match, or the current time falls outside its validity window. The signature is the Base64 MD5 of
 * the Name, Date and UpdateTo texts joined with a fixed string. Reading the fields, hashing and
 * date parsing all happen in one try block, so any failure there produces the same read-error
 * message. The method returns normally only when every check passes.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace LanreNex.Helper
{
    /// <summary>
    /// Верифицирует файл лицензии.
    /// Генерировать его нельзя)))
    /// </summary>
    public static class LicenseVerify
    {
        /// <summary>
        /// Верифицирует файл лицензии.
        /// В случае не валидного лицензионного файла генерирует исключение ApplicationException
        /// </summary>
        public static void Verify()
        {
            // This is a relative path, so the file is looked up in the process's current
            // directory.
            const string lic_file = "lic.lic";
            DateTime date, update_to;

            if (File.Exists(lic_file) == false)
            {
                throw new ApplicationException("Ваша копия программы не лицензирована. Не найден файл лицензии.\nОбратитесь к разработчикам системы.");
            }

            XmlDocument license_document = new XmlDocument();
            // Load runs outside the try block, so malformed XML surfaces as XmlException rather
            // than ApplicationException.
            license_document.Load(lic_file);

            string prog_name;
            String md5, signature_from_file;
            try
            {
                // Each lookup uses an absolute XPath from the document root. A missing element
                // returns null, the InnerText access then throws, and the catch turns that into
                // the read-error message.
                prog_name = license_document.ChildNodes[0].SelectSingleNode("/license/Name").InnerText;
                string date_str = license_document.ChildNodes[0].SelectSingleNode("/license/Date").InnerText;
                string update_to_string = license_document.ChildNodes[0].SelectSingleNode("/license/UpdateTo").InnerText;
                signature_from_file = license_document.ChildNodes[0].SelectSingleNode("/license/Signature").InnerText;
                MD5Cng md5_calc = new MD5Cng();
                // The three fields are hashed exactly as written in the file. Any change to their
                // text, including whitespace or date formatting, changes the hash.
                byte[] source_to_md5_bytes = Encoding.UTF8.GetBytes(prog_name + date_str + update_to_string + "Декомпилировал?Молодец!Поздравляю!ДелаешьУспехи!");
                byte[] md5_bytes = md5_calc.ComputeHash(source_to_md5_bytes);
                md5 = Convert.ToBase64String(md5_bytes);
                // Both dates are parsed with the current culture's date format.
                date = Convert.ToDateTime(date_str);
                update_to = Convert.ToDateTime(update_to_string);
            }
            catch (Exception )
            {
                throw new ApplicationException("Ваша копия программы не лицензирована.\nОшибка чтения файла лицензии.\nОбратитесь к разработчикам системы.");
            }
            // A signature mismatch gives the same message as a read failure.
            if (md5 != signature_from_file)
            {
                throw new ApplicationException("Ваша копия программы не лицензирована.\nОшибка чтения файла лицензии.\nОбратитесь к разработчикам системы.");
            }
            if (DateTime.Now < date)
            {
                throw new ApplicationException(string.Format("Ваша копия программы не лицензирована.\nСрок действия лицензии еще не начался. Начало {0}\nОбратитесь к разработчикам системы.", date.ToShortDateString()));
            }
            else
            {
                // The grace period added to UpdateTo is 1 day, 0 hours, 59 minutes and 59 seconds.
                // For example, UpdateTo at midnight of day D stays valid until 00:59:59 on day
                // D+1.
                if (DateTime.Now > update_to + new TimeSpan(0, 24, 59, 59))
                {
                    throw new ApplicationException(string.Format("Ваша копия программы не лицензирована.\nСрок действия лицензии закончился {0}.\nОбратитесь к разработчикам системы.", update_to.ToShortDateString()));
                }
            }
        }
    }
}
