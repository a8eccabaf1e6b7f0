using System;
using System.Windows.Forms;
using System.Threading;

namespace zenraTra {
   [CLSCompliant(true)]
   public class BPRJMAINCLASS {
      /// <summary>
      /// Assigned in Main before the message loop starts. An exception thrown before or during
      /// construction finds it null: the catch block and the AppDomain handler then leave it to the
      /// runtime, which reports it.
      /// </summary>
      static BASISPROJEKT BPrj;
      [STAThread] static void Main() {
         try {
            // Handlers are attached before the window exists.
            AppDomain.CurrentDomain.UnhandledException+=new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            // Covers exceptions thrown on the user-interface thread during Application.Run; other
            // threads reach the AppDomain handler instead.
            System.Windows.Forms.Application.ThreadException+=new ThreadExceptionEventHandler(Application_ThreadException);
            BPrj=new BASISPROJEKT(); Application.Run(BPrj);
         } catch(Exception exc) when(BPrj!=null) {
            BPrj.Ausnahmeprotokollierung(exc,true);
         }
      } // void Main()

      static void CurrentDomain_UnhandledException(object sender,UnhandledExceptionEventArgs uexcea) {
         // ExceptionObject need not derive from Exception, in which case the cast yields null and
         // null is passed on.
         Exception exc=uexcea.ExceptionObject as Exception;
         if(BPrj!=null) BPrj.Ausnahmeprotokollierung(exc,true);
      }

      static void Application_ThreadException(object sender,ThreadExceptionEventArgs thexcea) {
         BPrj.Ausnahmeprotokollierung(thexcea.Exception,true);
      }
   } // class BPRJMAINCLASS
} // namespace zenraTra
