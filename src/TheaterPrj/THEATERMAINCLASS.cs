using System;
using System.Windows.Forms;
using System.Threading;

namespace TheaterPrj
{
    [CLSCompliant(true)]
    public class THEATERMAINCLASS
    {
        /// <summary>Einsprungpunkt der MDI-Formenverwaltung</summary>
        [STAThread]
        private static void Main()
        {
            try
            {
                // Handler vor dem Erzeugen des Theaters anmelden, damit auch Ausnahmen im Konstruktor
                // protokolliert werden; UnhandledException deckt die Arbeitsthreads ab.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                // ThreadException fängt die Ausnahmen der Nachrichtenschleife.
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                Theater = new ALMEZO_THEATER();
                Application.Run(Theater);
            }
            catch (Exception exc)
            {
                Theater.Ausnahmeprotokollierung(exc, true);
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs uexcea)
        {
            Exception exc = uexcea.ExceptionObject as Exception;
            Theater.Ausnahmeprotokollierung(exc, true);
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs thexcea)
        {
            Exception exc = thexcea.Exception;
            Theater.Ausnahmeprotokollierung(exc, true);
        }

        private static ALMEZO_THEATER Theater;
    }
}
