/*
 * Builds the data/pack folder path under the executable's startup folder and creates that folder
 * when it is absent. Both paths are read once, when the class is first used.
 */
using System.IO;
using System.Windows.Forms;

namespace ExportToVALNOREN_DALLELIN.Helper
{
    public static class AisDirectories
    {
        private static string applicationStartupPath = Application.StartupPath;
        /// <summary>
        /// Relative path. CreateDirectories joins it to the startup folder, so the result does not
        /// depend on the current working directory.
        /// </summary>
        private static string dataPackPath = Path.Combine("data", "pack");

        public static string ApplicationStartupPath
        {
            get { return applicationStartupPath; }
        }

        /// <summary>
        /// Путь к папке data/pack
        /// </summary>
        public static string DataPackPath
        {
            get { return dataPackPath; }
        }

        public static void CreateDirectories()
        {
            string[] paths =
            {
                Path.Combine(ApplicationStartupPath, DataPackPath)
            };

            DirectoryInfo dir = null;
            foreach (var path in paths)
            {
                // The existence check means the folder is created only on first run. Later calls
                // change nothing.
                if (!Directory.Exists(path))
                    dir = Directory.CreateDirectory(path);
            }
        }
    }
}
