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
                // Handler vor dem Erzeugen des Theaters anmelden; UnhandledException deckt die
                // Arbeitsthreads ab.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                // ThreadException fängt die Ausnahmen der Nachrichtenschleife.
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                Theater = new ALMEZO_THEATER();
                Application.Run(Theater);
            }
            // wirft der Konstruktor, bleibt Theater null: die Ausnahme bleibt unbehandelt, und die
            // Laufzeit meldet sie
            catch (Exception exc) when (Theater != null)
            {
                Theater.Ausnahmeprotokollierung(exc, true);
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs uexcea)
        {
            if (Theater != null)
                Theater.Ausnahmeprotokollierung(uexcea.ExceptionObject as Exception, true);
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs thexcea)
        {
            Theater.Ausnahmeprotokollierung(thexcea.Exception, true);
        }

        private static ALMEZO_THEATER Theater;
    }
}
