namespace SilverlightBase._3party
{
    /// <summary>
    /// The HtmlTextBlock control under the name this site's XAML and code use.
    /// </summary>
    public class HtmlTextBlock : SilverlightHtmlTextBlock.HtmlTextBlock { }
}
