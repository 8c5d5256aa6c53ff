/*
 * Registers the page with the browser so script can push one text, font family and size into two
 * text controls at once, letting them be compared.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace SilverlightHtmlTextBlock
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();

            // Script reaches SetText through the name "Harness".
            HtmlPage.RegisterScriptableObject("Harness", this);
        }

        /// <summary>
        /// Called from the unit test harness
        /// </summary>
        [ScriptableMember]
        public void SetText(string text, string fontFamily, string fontSizeString)
        {
            // Parsing comes first, so a non-numeric size throws before either control changes.
            double size = double.Parse(fontSizeString);

            textBlock.Text = text;
            textBlock.FontFamily = new FontFamily(fontFamily);
            textBlock.FontSize = size;

            htmlTextBlock.Text = text;
            htmlTextBlock.FontFamily = new FontFamily(fontFamily);
            htmlTextBlock.FontSize = size;
        }
    }
}
