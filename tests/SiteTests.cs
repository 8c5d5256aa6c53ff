/*
 * End-to-end tests of the SilverlightBase site: most start the application against a SiteServer
 * loaded from tests/data/site.xml, drive it with host commands through Site.Do, and read the
 * result from named elements, from the menu rendered as text, or from the captured console output.
 * Numbers in element names such as Menu1053 or CommentLayer1075 are node ids from that data file.
 * Tests that need the server missing, empty or stopped set it up themselves, and the last test
 * calls Library directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using SilverlightBase;
using Xunit;

namespace Tests;

public class SiteTests
{
    /// <summary>
    /// Shown alone in LayoutRoot when the site's content cannot be read.
    /// </summary>
    private const string Error = "An error occurred, please contact the administrator of the site.";

    /// <summary>The menu's items by name: "-" a sub-item, "*" drawn selected.</summary>
    private static string Menu(Site site) => string.Join("|", site.Find<Canvas>("Menu").Children.Cast<Canvas>().Select(item =>
    {
        Run run = (Run)item.Subtree().OfType<TextBlock>().Single().Inlines[0];
        string colour = ((SolidColorBrush)run.Foreground).Color.ToString();
        bool sub = colour == "#FF000000";
        // Black text marks a sub-item, which counts as selected when its Canvas also holds a
        // Rectangle; a top item counts as selected when its text is #FF00AEA4.
        return (sub ? "-" : "") + run.Text + ((sub ? item.Children.OfType<Rectangle>().Any() : colour == "#FF00AEA4") ? "*" : "");
    }));

    private static string Headline(Site site) => site.Find<TextBlock>("MainContentHeadline").Text;

    [Fact]
    public void StartShowsTheLayoutMenuAndTheFrontpage()
    {
        using Site site = Site.Started();
        Page page = (Page)site.Host.App.RootVisual;
        Assert.Equal(Visibility.Visible, site.Find<Grid>("LayoutRoot").Visibility);
        // The address is what get-media-url.aspx gives for node 1050: the first file name in
        // media/1050/.
        Assert.Equal("http://localhost/media/1050/logo.png", ((BitmapImage)site.Find<Image>("Logo").Source).UriSource.ToString());
        Assert.Equal("http://localhost/media/1051/background.png", ((BitmapImage)site.Find<Image>("Bgr").Source).UriSource.ToString());
        Assert.Equal("#FF00AEA4", ((SolidColorBrush)site.Find<TextBlock>("searchText").Foreground).Color.ToString());
        Assert.Equal((1048, 1052, 1070, 1071), (page.rootNodeId, page.currentNodeId, page.blogNodeId, page.blogPostNodeId));
        Assert.Equal("About|Home*|Services for every season|Gallery|Video|Terms|Blog", Menu(site));
        Assert.Equal("Welcome", Headline(site));
        SilverlightBase._3party.HtmlTextBlock body = (SilverlightBase._3party.HtmlTextBlock)site.Find<Grid>("MainContentGrid").Children[0];
        // The front page's body uses the DOM parser.
        Assert.True(body.UseDomAsParser);
        Assert.Equal("Hello *you*", Site.Show(body));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void NoServerOrEmptyXmlShowsTheErrorMessage(bool emptyXml)
    {
        // GetTempFileName creates an empty file, so true runs a server whose xml.aspx answers ""
        // and false runs none; both must end with the error text as LayoutRoot's only child.
        string empty = System.IO.Path.GetTempFileName();
        using Site site = new Site(emptyXml ? empty : null);
        Grid root = site.Find<Grid>("LayoutRoot");
        Assert.Equal(Visibility.Visible, root.Visibility);
        Assert.Equal(Error, ((TextBlock)root.Children.Single()).Text);
        File.Delete(empty);
    }

    [Fact]
    public void MenuSelectsThePageShowsItsSubItemsAndListsTheBlogNewestFirst()
    {
        using Site site = Site.Started();
        site.Do("click Menu1053");
        // Opening a top item lists its sub-items, marked '-', right after it; opening a sub-item
        // keeps the parent marked and selects the sub-item too.
        Assert.Equal("About*|-History|-Team|Home|Services for every season|Gallery|Video|Terms|Blog", Menu(site));
        site.Do("click Menu1054");
        Assert.Equal(("About*|-History*|-Team|Home|Services for every season|Gallery|Video|Terms|Blog", "History"), (Menu(site), Headline(site)));
        site.Do("click Menu1070");
        // The blog's entries are listed newest first, and opening the blog shows the newest, whose
        // headline reads date: title (author - email).
        Assert.Equal("About|Home|Services for every season|Gallery|Video|Terms|Blog*|-Summer*|-Broken|-Opening", Menu(site));
        Assert.Equal("2009-06-01: Summer (Anna - anna@example.com)", Headline(site));
    }

    [Fact]
    public void TeaserShowsTheCutHeadlineAndTextAndReadMoreOpensItsPage()
    {
        using Site site = Site.Started();
        site.Do("click Menu1053");
        // The teaser shows another page's headline cut short with "...", and MainContent is 538
        // wide while it is shown.
        Assert.Equal("Services for every...", site.Find<TextBlock>("TeaserHeadline").Text);
        Assert.Equal("Design and *care*", Site.Show(site.Find<Grid>("TeaserTextGrid")));
        Assert.Equal(538, site.Find<Grid>("MainContent").Width);
        site.Do("click TeaserLink");
        Assert.Equal("Services for every season", Headline(site));
        // Once the teaser's page is open, no Teaser element exists, so Find gives null.
        Assert.Null(site.Find<Grid>("Teaser"));
    }

    [Fact]
    public void LogoOpensTheFrontPage()
    {
        using Site site = Site.Started();
        site.Do("click Menu1059", "click Logo");
        Assert.Equal(("Welcome", "About|Home*|Services for every season|Gallery|Video|Terms|Blog"), (Headline(site), Menu(site)));
    }

    [Theory]
    [InlineData("key searchTxt Enter")]
    [InlineData("click searchBtn")]
    [InlineData("click searchText")]
    public void SearchAsksTheBrowserForTheSearchAddress(string command)
    {
        using Site site = Site.Started();
        // Key 65 is numeric, so it arrives as Key.Unknown and must not start a search, while each
        // of the three theory commands must.
        site.Do("type searchTxt two words", "key searchTxt 65");
        Assert.DoesNotContain("navigate", site.Output.ToString());
        site.Do(command);
        // The typed space becomes '+' in the query and the address opens in _blank.
        Assert.Contains("navigate http://search.live.com/results.aspx?q=two+words&form=QBLH _blank\n", site.Output.ToString());
    }

    [Fact]
    public void ResizeSizesTheScrollArea()
    {
        using Site site = Site.Started();
        site.Do("resize 800 600");
        ScrollViewer scroll = site.Find<ScrollViewer>("ScrollLayoutRoot");
        Assert.Equal((800.0, 600.0), (scroll.Width, scroll.Height));
    }

    [Fact]
    public async Task ServerGivesOneMediaUrlPerIdInOrder()
    {
        SiteServer.SiteServer server = new SiteServer.SiteServer(Site.Data);
        server.Start();
        try
        {
            using System.Net.Http.HttpClient http = new System.Net.Http.HttpClient();
            // Ids are answered in request order: 1061 and 1050 have files, 999 has no folder and
            // the empty id between two commas gives "", so four entries join as url,,,url.
            Assert.Equal("http://localhost/media/1061/intro.wmv,,,http://localhost/media/1050/logo.png",
                await http.GetStringAsync("http://localhost/get-media-url.aspx?nodeId=1061,999,,1050"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void MediaShowsTheImageOrAVideoThatPlayAndPauseToggle()
    {
        using Site site = Site.Started();
        site.Do("click Menu1057");
        // Page 1057 shows an Image in MovieLayer and creates no MediaElement.
        Assert.Equal("http://localhost/media/1060/photo.png", ((BitmapImage)site.Find<Grid>("MovieLayer").Children.OfType<Image>().Single().Source).UriSource.ToString());
        Assert.Null(site.Find<MediaElement>("Movie"));

        ((Page)site.Host.App.RootVisual).movieIsLoaded = false;
        // movieIsLoaded was cleared above, so the true read after opening 1058 shows this page
        // loaded the movie itself.
        site.Do("click Menu1058");
        MediaElement movie = site.Find<MediaElement>("Movie");
        Assert.True(((Page)site.Host.App.RootVisual).movieIsLoaded);
        site.Do("click PlayButton");
        Assert.Equal((MediaElementState.Playing, Visibility.Visible, Visibility.Collapsed), (movie.CurrentState, site.Find<Grid>("Pause").Visibility, site.Find<Canvas>("Play").Visibility));
        site.Do("click Movie");
        // Play starts the movie and swaps the Play canvas for the Pause grid; a click on the movie
        // pauses it and swaps them back.
        Assert.Equal((MediaElementState.Paused, Visibility.Collapsed, Visibility.Visible), (movie.CurrentState, site.Find<Grid>("Pause").Visibility, site.Find<Canvas>("Play").Visibility));
    }

    [Fact]
    public void BlogEntryListsItsCommentsAndAToggleMovesTheLaterOnes()
    {
        using Site site = Site.Started();
        site.Do("click Menu1070", "click Menu1072");
        Assert.Equal("2009-03-01: Opening (Anna - anna@example.com)", Headline(site));
        Assert.Equal("2009-03-03 08:30:00: Second (Ben - ben@example.com)", site.Find<TextBlock>("CommentHeadline1075").Text);
        double Top(int id) => site.Find<Grid>("CommentLayer" + id).Margin.Top;
        // The three comment layers start 64 apart, each with its text collapsed.
        Assert.Equal((915.0, 979.0, 1043.0), (Top(1074), Top(1075), Top(1076)));
        Assert.All(new[] { 1074, 1075, 1076 }, id => Assert.Equal(Visibility.Collapsed, site.Find<TextBlock>("CommentText" + id).Visibility));

        site.Do("click CommentButton1075");
        // Growth is measured against 51, the height taken here for a collapsed layer; only later
        // layers move down by it, and a second click puts 1076 back at 1043.
        double grown = site.Find<Grid>("CommentLayer1075").ActualHeight - 51;
        Assert.True(grown > 30);
        Assert.Equal(Visibility.Visible, site.Find<TextBlock>("CommentText1075").Visibility);
        Assert.Equal((915.0, 979.0, 1043 + grown), (Top(1074), Top(1075), Top(1076)));
        site.Do("click CommentButton1075");
        Assert.Equal(1043, Top(1076), 6);
    }

    [Fact]
    public void PostingAValidCommentThanksAndShowsItAfterTheReload()
    {
        using Site site = Site.Started();
        site.Do("click Menu1070", "click Menu1072");
        TextBlock headline = site.Find<TextBlock>("CommentHeadline");
        site.Do("type CommentAddName A", "type CommentAddEmail nobody", "click CommentAddButton");
        // With both fields invalid the e-mail message is the one shown; once the e-mail is valid,
        // the one-letter name is rejected.
        Assert.Equal("Email is not valid.", headline.Text);
        site.Do("type CommentAddEmail dora@example.com", "click CommentAddButton");
        Assert.Equal("Name not valid.", headline.Text);
        site.Do("type CommentAddName Dora", "type CommentAddHeadline Hello", "type CommentAddComment Nice work.");

        // Raised on this thread instead of through Do, so no idle wait follows; RunUntil then runs
        // the queue until the thank-you text, and then the reloaded comment, appear, each within
        // ten seconds.
        site.Host.Find("CommentAddButton").RaiseMouse("up", new MouseButtonEventArgs());
        Assert.True(site.Host.RunUntil(() => headline.Text == "Add comment: Thank you for posting."));
        // The new comment appears only after the entry reloads; the server numbers it one above
        // the data's highest node id, giving 1080.
        Assert.True(site.Host.RunUntil(() => site.Find<TextBlock>("CommentText1080") != null));
        Assert.EndsWith(": Hello (Dora - dora@example.com)", site.Find<TextBlock>("CommentHeadline1080").Text);
        Assert.Equal("Nice work.", site.Find<TextBlock>("CommentText1080").Text);
        // 1107 = 1043 + 64: the new layer follows the three existing ones at the same spacing.
        Assert.Equal(1107, site.Find<Grid>("CommentLayer1080").Margin.Top);
    }

    [Fact]
    public void PostingWhenTheServerIsGoneSaysSoAndThanksNobody()
    {
        // The Site below runs no server of its own, so stopping this one after the entry has
        // loaded leaves the post nowhere to go.
        SiteServer.SiteServer server = new SiteServer.SiteServer(Site.Data);
        server.Start();
        using Site site = new Site();
        site.Do("click Menu1070", "click Menu1072", "type CommentAddName Dora", "type CommentAddEmail dora@example.com");
        server.Stop();
        site.Do("click CommentAddButton");
        Assert.Equal("Add comment: Your comment could not be posted.", site.Find<TextBlock>("CommentHeadline").Text);
        // The failure shows in the headline and is not passed to the browser as an unhandled
        // error, which would write an eval line.
        Assert.DoesNotContain("eval", site.Output.ToString());
    }

    [Fact]
    public void CtrlThenAltThen50InTheEmailBoxAppendsAnAt()
    {
        using Site site = Site.Started();
        // 18, 17 and 50 are the Windows key codes of Alt, Ctrl and 2; Alt then Ctrl then 50
        // appends "@", and so does Ctrl then Alt then 50, leaving the caret at 2.
        site.Do("click Menu1070", "click Menu1072", "key CommentAddEmail 18", "key CommentAddEmail 17", "key CommentAddEmail 50");
        Assert.Equal("@", site.Find<TextBox>("CommentAddEmail").Text);
        site.Do("key CommentAddEmail 17", "key CommentAddEmail 18", "key CommentAddEmail 50");
        Assert.Equal(("@@", 2), (site.Find<TextBox>("CommentAddEmail").Text, site.Find<TextBox>("CommentAddEmail").SelectionStart));
    }

    [Fact]
    public void ScrollbarDragMovesTheTextWithTheThumbClampedAndShortPagesHideIt()
    {
        using Site site = Site.Started();
        // Page 1059 is long enough to scroll; the thumb is grabbed at y 5 and moved to 105, 100
        // pixels down.
        site.Do("click Menu1059", "mouse down ScrollbarThumb 0 5", "mouse move ScrollbarThumb 0 105");
        FrameworkElement text = (FrameworkElement)site.Find<Grid>("MainContentGrid").Children[0];
        Assert.Equal(40 * 11 * 1.2, text.ActualHeight, 6);
        Assert.Equal(100, site.Find<Canvas>("ScrollbarThumb").Margin.Top);
        // Text height is 40 × 11 × 1.2 = 528; with 435 visible and 338 of thumb travel, a thumb at
        // 100 moves the text to 36 − 93 / 338 × 100 ≈ 8.49.
        Assert.Equal(36 - (text.ActualHeight - 435) / 338 * 100, text.Margin.Top, 6);
        site.Do("mouse move ScrollbarThumb 0 1000");
        // A move far below stops the thumb at 338, the end of its travel.
        Assert.Equal(338, site.Find<Canvas>("ScrollbarThumb").Margin.Top);
        site.Do("mouse move ScrollbarThumb 0 -50", "mouse up ScrollbarThumb 0 -50", "mouse move ScrollbarThumb 0 200");
        // A move above stops it at 0 and puts the text back at 36; after mouse up, the move to 200
        // changes nothing.
        Assert.Equal((0.0, 36.0), (site.Find<Canvas>("ScrollbarThumb").Margin.Top, text.Margin.Top));

        site.Do("click Menu1052");
        // The front page is short, so its scrollbar is collapsed.
        Assert.Equal(Visibility.Collapsed, site.Find<Grid>("Scrollbar").Visibility);
    }

    [Fact]
    public void AnUnhandledErrorIsReportedToTheBrowserAndTheSiteGoesOn()
    {
        using Site site = Site.Started();
        site.Do("click Menu1070", "click Menu1073");
        // Entry 1073 fails, and the error goes to the page's script as an eval line; the site
        // still opens the front page afterwards.
        Assert.Contains("eval throw new Error(\"Unhandled Error in Silverlight 2 Application: ", site.Output.ToString());
        site.Do("click Menu1052");
        Assert.Equal("Welcome", Headline(site));
    }

    [Fact]
    public void LibraryReadsHexColoursAndEmails()
    {
        // Two hex digits make a byte and an odd length gets a leading zero ("abc" gives 0A BC);
        // "zz", which is not hex, gives 00 AE A4.
        Assert.Equal(new byte[] { 0, 0xAE, 0xA4 }, Library.HexToData("00AEA4"));
        Assert.Equal(new byte[] { 0x0A, 0xBC }, Library.HexToData("abc"));
        Assert.Equal(new byte[] { 0, 174, 164 }, Library.HexToData("zz"));
        // Dotted and hyphenated parts and a bracketed IPv4 address pass; no @, empty parts, a
        // one-label domain, the ending museum and a space all fail.
        Assert.True(Library.IsEmail("dora.d-x@mail.example.com"));
        Assert.True(Library.IsEmail("a@[1.2.3.4]"));
        Assert.All(new[] { "nobody", "@", "a@b", "a@b.museum", "a b@c.com" }, e => Assert.False(Library.IsEmail(e)));
    }
}
