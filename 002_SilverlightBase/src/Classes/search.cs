using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace SilverlightBase.Classes
{
    public class Search
    {
        public class Events
        {
            public static void SearchBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
            {
                DoLiveSearch();
            }

            public static void SearchTxt_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
            {
                // Only Enter starts a search; every other key leaves the typed text alone.
                if (e.Key == System.Windows.Input.Key.Enter)
                    DoLiveSearch();
            }

            private static void DoLiveSearch()
            {
                // The query is escaped and spaces become '+' before it is put into the URL. The
                // results open in a new browser window.
                System.Windows.Browser.HtmlPage.Window.Navigate(new Uri("http://search.live.com/results.aspx?q=" + Uri.EscapeDataString(((Page)System.Windows.Application.Current.RootVisual).searchTxt.Text).Replace("%20","+") + "&form=QBLH"), "_blank");
            }
        }
    }
}
