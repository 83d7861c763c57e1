/*
 * Starts the touch UI once per machine: it sets the UI language, hides the cursor, runs MainForm
 * and returns an exit code. The shared DisplayException routine shows any exception as a message
 * box. Both the startup code and the app-domain unhandled-exception handler use it, and that
 * handler also sets exit code 10 and exits.
 */
using System;
using System.Text;
using System.Windows.Forms;
using LanraTec;

namespace Norbevel.Deluxe.UI
{
    static class Program
    {
        private static int _returnCode = 0;
        private static string _currentUICulture = "en-US";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static int Main()
        {

            // When Win32Helper reports that an instance named "Norbevel.DeluxeUI" is already
            // running, the app exits with -42 and shows no form.
            if (Win32Helper.IsInstanceRunning("Norbevel.DeluxeUI"))
            {
                Application.Exit();
                return -42;
            }

            // load the appropriate strings for the UI
            SetLanguage();

            // The cursor stays hidden while the form runs, and the finally block shows it again
            // even if Run throws.
            Cursor.Hide();
            try
            {
                //create the main Form
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                Application.Run(new MainForm());//start the application on the main form.


                // Stays 0 unless the unhandled-exception handler set it to 10 before calling
                // Application.Exit.
                return _returnCode;
            }
            catch (Exception ex)
            {
                DisplayException(ex);
                return 1;
            }
            finally
            {
                Cursor.Show();
            }

        }


        private static void SetLanguage()
        {
            SetLanguage(_currentUICulture);
        }

        /// <summary>
        /// Always returns true. The culture is stored so that the parameterless overload applies it
        /// again.
        /// </summary>
        public static bool SetLanguage(string culture)
        {
            _currentUICulture = culture;
            DeluxeStrings.Language = culture;
            return true;
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception ex = (Exception)e.ExceptionObject;
            DisplayException(ex);
            _returnCode = 10;
            Application.Exit();
        }
        public static void DisplayException(Exception ex)
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendLine(ex.GetType().ToString());

            bool bFirst = true;
            // Keeps the first non-blank stack line and drops later lines that contain "at
            // System.". For example, a trace of "at App.Load", "at System.IO.File.Open" and "at
            // App.Run" is shown as "at App.Load" and "at App.Run".
            foreach (string s in ex.StackTrace.Split(Environment.NewLine.ToCharArray()))
                if (s.Trim().Length > 0 && (bFirst || !s.Contains("at System.")))
                {
                    bFirst = false;
                    builder.AppendLine(s.Trim());
                }

            string error = "";
            // The exact type is compared, so the message text is added only for
            // ApplicationException itself and not for its subclasses.
            if (ex.GetType() == typeof(ApplicationException))
                error = ex.Message + "\r\n";
            error += builder.ToString();

            System.Windows.Forms.MessageBox.Show(error, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }
    }
}
