using System;
using System.Windows.Forms;

namespace CL3D
{
    [CLSCompliant(true)]
    public class CLIFE3DMAINCLASS
    {
        /// <summary>Entry point</summary> 
        [STAThread]
        private static void Main()
        {
            try
            {
                // Handlers are attached before the window is created; UnhandledException covers
                // non-UI threads.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                // ThreadException catches exceptions raised inside the UI message loop, which
                // would otherwise show the default dialog.
                Application.ThreadException +=new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                CLife3D = new COLOR_3D_LIFE();
                Application.Run(CLife3D);
            }
            // A constructor that throws leaves CLife3D null: its exception then stays unhandled,
            // and the runtime reports it.
            catch (Exception exc) when (CLife3D != null)
            {
                CLife3D.Ausnahmeprotokollierung(exc,true);
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs uexcea)
        {
            // ExceptionObject may be a non-Exception, giving null.
            Exception exc = uexcea.ExceptionObject as Exception;
            if (CLife3D != null)
                CLife3D.Ausnahmeprotokollierung(exc,true);
            
        }
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs thexcea)
        {
            CLife3D.Ausnahmeprotokollierung(thexcea.Exception,true);
        }

        private static COLOR_3D_LIFE CLife3D;

    }

}
