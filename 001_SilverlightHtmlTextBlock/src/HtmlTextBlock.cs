using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;
using System.Xml.Linq;

namespace SilverlightHtmlTextBlock
{
    /// <summary>
    /// Shows HTML as formatted text in one inner TextBlock: a Run for each piece of text, bold for
    /// b and strong, italic for i and em, underlined for u and a, a LineBreak for br and between
    /// paragraphs. Other tags show their text.
    /// </summary>
    public class HtmlTextBlock : UserControl
    {
        private TextBlock textBlock = new TextBlock();
        private string text = "";
        // A paragraph started or ended, so the next text begins on a new line
        private bool newLine;

        public HtmlTextBlock()
        {
            Content = textBlock;
        }

        /// <summary>
        /// Parse with the browser's DOM, which takes HTML such as &lt;br&gt;, &amp;nbsp; and unclosed
        /// tags; otherwise the text is read as XML and shown as plain text when it is not well formed.
        /// </summary>
        public bool UseDomAsParser { get; set; }

        public TextWrapping TextWrapping
        {
            get { return textBlock.TextWrapping; }
            set { textBlock.TextWrapping = value; }
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                textBlock.Inlines.Clear();
                newLine = false;

                if (UseDomAsParser)
                {
                    HtmlElement div = HtmlPage.Document.CreateElement("div");
                    div.SetProperty("innerHTML", text);
                    AddDomNodes(div, new Run());
                }
                else
                {
                    try
                    {
                        AddXmlNodes(XElement.Parse("<html>" + text + "</html>", LoadOptions.PreserveWhitespace), new Run());
                    }
                    catch (XmlException)
                    {
                        textBlock.Text = text;
                    }
                }
            }
        }

        private void AddXmlNodes(XElement element, Run format)
        {
            foreach (XNode node in element.Nodes())
            {
                XElement child = node as XElement;
                if (node is XText)
                    AddText(((XText)node).Value, format);
                else if (child != null)
                    AddElement(child.Name.LocalName.ToLowerInvariant(), format, inner => AddXmlNodes(child, inner));
            }
        }

        private void AddDomNodes(ScriptObject element, Run format)
        {
            foreach (ScriptObject node in (ScriptObjectCollection)element.GetProperty("childNodes"))
            {
                int nodeType = Convert.ToInt32(node.GetProperty("nodeType"));
                if (nodeType == 3)
                    AddText((string)node.GetProperty("nodeValue"), format);
                else if (nodeType == 1)
                    AddElement(((string)node.GetProperty("nodeName")).ToLowerInvariant(), format, inner => AddDomNodes(node, inner));
            }
        }

        /// <summary>
        /// Adds an element's children with the element's formatting added to the outer one.
        /// </summary>
        private void AddElement(string tag, Run format, Action<Run> addChildren)
        {
            Run inner = new Run { FontWeight = format.FontWeight, FontStyle = format.FontStyle, TextDecorations = format.TextDecorations };

            switch (tag)
            {
                case "b":
                case "strong":
                    inner.FontWeight = FontWeights.Bold;
                    break;
                case "i":
                case "em":
                    inner.FontStyle = FontStyles.Italic;
                    break;
                case "u":
                case "a":
                    inner.TextDecorations = TextDecorations.Underline;
                    break;
                case "br":
                    textBlock.Inlines.Add(new LineBreak());
                    newLine = false;
                    return;
                case "p":
                    newLine = true;
                    break;
            }

            addChildren(inner);

            if (tag == "p")
                newLine = true;
        }

        /// <summary>
        /// Adds text as a browser shows it: runs of white space are one space, and none starts a line
        /// or follows another space.
        /// </summary>
        private void AddText(string value, Run format)
        {
            Inline last = textBlock.Inlines.Count == 0 ? null : textBlock.Inlines[textBlock.Inlines.Count - 1];

            value = Regex.Replace(value, "[ \t\r\n\f]+", " ");
            if (newLine || last == null || last is LineBreak || ((Run)last).Text.EndsWith(" "))
                value = value.TrimStart(' ');
            if (value == "")
                return;

            if (newLine && last != null && !(last is LineBreak))
                textBlock.Inlines.Add(new LineBreak());
            newLine = false;

            textBlock.Inlines.Add(new Run { Text = value, FontWeight = format.FontWeight, FontStyle = format.FontStyle, TextDecorations = format.TextDecorations });
        }
    }
}
