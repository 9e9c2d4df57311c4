/*
 * Starts the Windows Forms application at most once under a named mutex keyed on the assembly
 * name. Only the copy that creates the mutex sets up visual styles and two global exception
 * handlers, which log through NLog and show an error box, then runs the main form. A later copy
 * only shows a warning and exits.
 */
using NLog;
using System;
using System.Threading;
using System.Windows.Forms;

namespace ExportToVALNOREN_DALLELIN
{
    static class Program
    {
        static NLog.Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool createdNew;
            // createdNew is true only if no mutex of this name existed yet; the mutex is not
            // acquired, only its existence is checked.
            Mutex mutex = new Mutex(false, System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, out createdNew);
            try
            {
                if (createdNew)
                {
                    ApplicationRun();
                }
                else
                {
                    MessageBox.Show(string.Format("В системе обнаружена уже запущенная копия программы: ({0})", System.Reflection.Assembly.GetExecutingAssembly().GetName().Name),
                            "Информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            finally
            {
                // Close runs after Application.Run returns, so the name stays taken while the
                // first copy's form is open.
                if (mutex != null)
                {
                    mutex.Close();
                    mutex = null;
                }
            }
        }

        private static void ApplicationRun()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // ThreadException catches exceptions on the UI thread and lets the form keep running;
            // UnhandledException covers other threads, where the process still ends after the
            // handler.
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Application.Run(new fMain());
        }
        /// <summary>
        /// Перехват ошибок для потоков.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; the cast then yields null and only the
            // text is logged.
            logger.Error(e.ExceptionObject as Exception, "Ошибка (Gl).CurrentDomain_UnhandledException. ");
            MessageBox.Show(e.ExceptionObject.ToString(), "Ошибка",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
        } 
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            logger.Error(e.Exception, "Ошибка (Gl).Application_ThreadException. ");
            MessageBox.Show(e.Exception.Message + "\t" +
                            e.Exception.Source + "\t" +
                            e.Exception.StackTrace + "\t" +
                            e.Exception.Data?.ToString(), "Ошибка",
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
