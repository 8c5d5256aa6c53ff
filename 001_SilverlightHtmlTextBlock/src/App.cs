/*
 * Starts the application by showing a new Page as its root visual.
 */
using System.Windows;

namespace SilverlightHtmlTextBlock
{
    public class App : Application
    {
        public App()
        {
            this.Startup += (sender, e) => this.RootVisual = new Page();
        }
    }
}
