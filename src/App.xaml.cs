using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ComboBoxesPerRow_SL
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            // Required to initialize variables
            InitializeComponent();
        }

        /// <summary>
        /// The tree-and-grid drag screen is the startup visual; Page is never shown by this path.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new TreeDragDropGrid();


        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// With a debugger attached the exception stays unhandled so the debugger breaks on it.
        /// </summary>
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism. On IE this will display it a yellow alert 
            // icon in the status bar and Firefox will display a script error.
            if (!System.Diagnostics.Debugger.IsAttached)
            {

                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                // For production applications this error handling should be replaced with something that will 
                // report the error to the website and stop the application.
                e.Handled = true;
                // Reported on a later dispatcher pass so the handler returns first and the
                // exception is already marked handled.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            // Any failure while reporting, such as no HTML bridge being available, is swallowed so
            // reporting cannot raise a second error.
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and CRLF becomes a literal \n so the text
                // fits inside the quoted JavaScript string passed to Eval.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");

                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
