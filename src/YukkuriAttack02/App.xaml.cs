/*
 * Sets up the application: the constructor loads the high score, caps the frame rate at 60 and
 * hooks the lifecycle events, and startup shows a PageSwitcher as the root visual. Outside a
 * debugger, unhandled exceptions are marked handled and then reported to the hosting page as a
 * script error.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using YukkuriAttack02.Model;
using System.Windows.Threading;
using System.Windows.Browser;

namespace YukkuriAttack02
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            HighScore.ReadHighScore();

            // ゲームスピード調整
            this.Host.Settings.MaxFrameRate = 60;

            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new PageSwitcher();
        }



        private void Application_Exit(object sender, EventArgs e)
        {

        }


        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // With a debugger attached, the exception is left unhandled so the debugger can break
            // on it.
            if (!Debugger.IsAttached)
            {
                // 例外フラグを立ててから、ブラウザのスクリプトを動かす
                e.Handled = true;
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }

        /// <summary>
        /// 例外発生時に、ブラウザのスクリプトを動かす
        /// </summary>
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            // Any failure while reporting is swallowed, so the report cannot raise a second error.
            try
            {
                // スタックトレースを取り出す
                string stackTrace = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // ソース内にちょっと使えない文字があったので置換する
                stackTrace = stackTrace.Replace('"', '\'').Replace("\r\n", @"\n");
                // The text goes inside a double-quoted script string, which is why quotes and CRLF
                // breaks are replaced first.
                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + stackTrace + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
