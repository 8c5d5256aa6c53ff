/*
 * Code-behind for a user control whose construction only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightBase
{
    public partial class HtmlTextBlockControl : UserControl
    {
        public HtmlTextBlockControl()
        {
            // Creates the elements declared in the markup, so it must run before any of them are
            // used.
            InitializeComponent();
        }
    }
}
