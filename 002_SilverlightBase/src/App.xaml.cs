/*
 * Sets up the Silverlight application and the shared UI-thread dispatcher. The constructor
 * attaches the startup, exit and unhandled-exception handlers before loading the XAML. Startup
 * makes a new Page the root visual and stores its Dispatcher in UIThread, which the handler
 * classes use to queue work on the UI thread. Unhandled exceptions are reported to the hosting
 * browser page through script, but only when no debugger is attached.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace SilverlightBase
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.OnStartup;
            this.Exit += this.OnExit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();

        }


        private void OnStartup(object sender, StartupEventArgs e)
        {
            // Load the main control here :
            this.RootVisual = new Page();
            // UIThread.Dispatcher stays null until this line runs, so code that calls
            // App.UIThread.Dispatcher.BeginInvoke depends on startup having finished.
            UIThread.Dispatcher = this.RootVisual.Dispatcher;
        }

        private void OnExit(object sender, EventArgs e)
        {

        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // With a debugger attached, e.Handled stays false and nothing is sent to the page.
            if (!System.Diagnostics.Debugger.IsAttached)
            {

                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                e.Handled = true;
                try
                {
                    string errorMsg = e.ExceptionObject.Message + "\\n" + e.ExceptionObject.StackTrace;
                    // Quotes are escaped and CRLF pairs become the two characters backslash and n,
                    // so the message fits inside the JavaScript string literal built below.
                    errorMsg = errorMsg.Replace("\"", "\\\"").Replace("\r\n", "\\n");

                    // Any exception from building or evaluating the script is swallowed by the
                    // empty catch.
                    System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application: " + errorMsg + "\");");
                }
                catch (Exception)
                {
                }
            }
        }

        public static class UIThread
        {
            private static Dispatcher UIDispatcher;

            public static Dispatcher Dispatcher
            {
                get { return UIDispatcher; }
                set { UIDispatcher = value; }
            }

            /// <summary>
            /// BeginInvoke queues the action and returns at once, so Dispatcher must already be
            /// set.
            /// </summary>
            public static void Run(Action a)
            {
                Dispatcher.BeginInvoke(a);
            }
        }

    }
}
