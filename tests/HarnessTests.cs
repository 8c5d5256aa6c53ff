/*
 * Drives the SilverlightHtmlTextBlock sample through Host, starting the application afresh in each
 * host test, and checks the dumped tree, the named blocks and, through Site.Show, the runs an
 * HtmlTextBlock renders. Its scriptable Harness object is reached with "call", whose arguments
 * split at '|'. The theory runs both HtmlTextBlock parsers, the plain one and the DOM one, over
 * the same inputs.
 */
using System.Windows.Controls;
using SilverlightHost;
using SilverlightHtmlTextBlock;
using Xunit;

namespace Tests;

public class HarnessTests
{
    private static Host Start() =>
        Host.Start(typeof(SilverlightHtmlTextBlock.App).Assembly, new Uri("http://localhost/ClientBin/SilverlightHtmlTextBlock.xap"));

    [Fact]
    public void StartShowsThePlainAndTheHtmlBlock()
    {
        string dump = Start().Dump();
        // Dump indents two spaces a level and prints a TextBlock's text in quotes before its font,
        // so the empty quotes mean no text has been set yet.
        Assert.Contains("    StackPanel\n      TextBlock #textBlock \"\"", dump);
        Assert.Contains("      HtmlTextBlock #htmlTextBlock\n        TextBlock \"\"", dump);
    }

    [Fact]
    public void SetTextGivesBothBlocksTheTextFontAndSize()
    {
        Host host = Start();
        host.Command("call Harness.SetText <b>Bold</b> and <i>italic</i><br/>next line|Verdana|14");

        TextBlock plain = (TextBlock)host.Find("textBlock");
        HtmlTextBlock html = (HtmlTextBlock)host.Find("htmlTextBlock");
        TextBlock shown = html.Subtree().OfType<TextBlock>().Single();
        Assert.Equal("<b>Bold</b> and <i>italic</i><br/>next line", plain.Text);
        Assert.Equal("*Bold* and /italic/\nnext line", Site.Show(html));
        Assert.Equal(("Verdana", 14.0, "Verdana", 14.0), (plain.FontFamily.Source, plain.FontSize, shown.FontFamily.Source, shown.FontSize));
        // Two lines, each 14 × 1.2 = 16.8 high, give 33.6, compared to six decimal places.
        Assert.Equal(2 * 14 * 1.2, html.ActualHeight, 6);
    }

    [Fact]
    public void SetTextWithASizeThatIsNotANumberThrowsAndChangesNothing()
    {
        Host host = Start();
        HostException error = Assert.Throws<HostException>(() => host.Command("call Harness.SetText text|Verdana|big"));
        // "big" cannot serve as the size; the failure comes back as a HostException named after
        // the inner exception's type, and the plain block still holds "", so SetText changed
        // nothing.
        Assert.StartsWith("FormatException:", error.Message);
        Assert.Equal("", ((TextBlock)host.Find("textBlock")).Text);
        Assert.Throws<HostException>(() => host.Command("call Harness.Missing x"));
    }

    [Fact]
    public void HtmlTextBlockControlShowsHtmlThroughItsHtmlTextBlock()
    {
        SilverlightBase.HtmlTextBlockControl control = new SilverlightBase.HtmlTextBlockControl();
        SilverlightBase._3party.HtmlTextBlock html = (SilverlightBase._3party.HtmlTextBlock)control.FindName("htmlTextBlock");
        html.Text = "<p>one <em>two</em></p><p><a href='#'>three</a></p>";
        Assert.Equal("one /two/\n_three_", Site.Show(html));
    }

    /// <summary>
    /// With false, unclosed tags and &amp;nbsp; stay literal while &amp;lt;, &amp;gt;, &amp;amp;
    /// and &amp;#65; are decoded and whitespace runs collapse to one space; with true, the DOM
    /// parser accepts unclosed and upper-case tags and comments and turns &amp;nbsp; into U+00A0.
    /// </summary>
    [Theory]
    [InlineData(false, "<b>a</b><strong>b</strong>", "*a**b*")]
    [InlineData(false, "<i>a</i><em>b</em>", "/a//b/")]
    [InlineData(false, "<u>a</u><a href='x'>b</a>", "_a__b_")]
    [InlineData(false, "<b>x <i>both</i></b> plain", "*x **/both/* plain")]
    [InlineData(false, "a<br/>b<br />c", "a\nb\nc")]
    [InlineData(false, "<p>one</p>\n  <p> two</p>after", "one\ntwo\nafter")]
    [InlineData(false, "  many \t spaces\n <b> here</b> ", "many spaces *here* ")]
    [InlineData(false, "&lt;tag&gt; &amp; &#65;", "<tag> & A")]
    [InlineData(false, "<span>other</span> <div>tags</div>", "other tags")]
    [InlineData(false, "<b>not closed", "<b>not closed")]
    [InlineData(false, "a &nbsp; b", "a &nbsp; b")]
    [InlineData(true, "<p>one<br>two &nbsp;three</p><p>four", "one\ntwo \u00a0three\nfour")]
    [InlineData(true, "<B>x</B> <i>y <!-- note --><u>z", "*x* /y //_z_/")]
    public void HtmlIsShownFormatted(bool useDom, string html, string shown)
    {
        HtmlTextBlock block = new HtmlTextBlock { UseDomAsParser = useDom };
        block.Text = html;
        Assert.Equal(shown, Site.Show(block));
        Assert.Equal(html, block.Text);
    }
}
