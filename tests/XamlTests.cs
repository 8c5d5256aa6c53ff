/*
 * Checks that the markup strings built by the Xaml helpers load through XamlReader and expose the
 * named elements, sizes, tags and initial states the tests expect. Fragments without a single root
 * are wrapped in a Canvas before loading, then inspected with FindName. The last two tests use
 * hand-written markup and hand-built trees to pin value conversion, error handling, parent
 * ownership and name lookup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using SilverlightBase.Classes;
using Xunit;

namespace Tests;

public class XamlTests
{
    /// <summary>
    /// Gives each fragment one root Canvas in the presentation namespace; the returned Canvas is
    /// what FindName is then called on.
    /// </summary>
    private static Canvas Wrapped(string xaml) =>
        (Canvas)XamlReader.Load("<Canvas xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'>" + xaml + "</Canvas>");

    [Fact]
    public void EveryMarkupOfXamlLoadsWithTheNamedPartsTheCodeLooksUp()
    {
        foreach (Xaml.Menu.menuItemType type in Enum.GetValues<Xaml.Menu.menuItemType>())
        {
            Canvas item = (Canvas)XamlReader.Load(Xaml.Menu.GetMenuItemXaml(type, "Item", 7, 52, "00AEA4"));
            // The index 7 shows up both as the name suffix and as the string tag, and every menu
            // type must come out 25 high.
            Assert.Equal(("Menu7", "7", 25.0), (item.Name, (string)item.Tag, item.ActualHeight));
        }

        Canvas main = Wrapped(Xaml.Content.GetMainContentXaml(Xaml.Content.contentType.Main, "", "", "00AEA4", Xaml.Content.contentWidth.Small));
        // The Small width gives a MainContent grid 538 wide.
        Assert.Equal(538, ((Grid)main.FindName("MainContent")).Width);
        Assert.IsType<TextBlock>(main.FindName("MainContentHeadline"));
        Assert.IsType<Grid>(main.FindName("MainContentGrid"));
        Assert.IsType<Grid>(main.FindName("Scrollbar"));
        Assert.Equal(new Thickness(1, 0, 1, 0), ((Canvas)main.FindName("ScrollbarThumb")).Margin);

        Canvas image = Wrapped(Xaml.Content.GetMainContentXaml(Xaml.Content.contentType.Media, "", "http://localhost/media/1/a.jpg", "00AEA4", Xaml.Content.contentWidth.Full));
        Assert.Equal("http://localhost/media/1/a.jpg", ((System.Windows.Media.Imaging.BitmapImage)((Grid)image.FindName("MovieLayer")).Children.OfType<Image>().Single().Source).UriSource.ToString());

        // Same Media type as above, but this .wmv address yields a MediaElement named Movie that
        // does not start by itself, with Pause hidden, while the .jpg address gave an Image inside
        // MovieLayer.
        Canvas video = Wrapped(Xaml.Content.GetMainContentXaml(Xaml.Content.contentType.Media, "", "http://localhost/media/2/b.wmv", "00AEA4", Xaml.Content.contentWidth.Full));
        Assert.False(((MediaElement)video.FindName("Movie")).AutoPlay);
        Assert.IsType<Grid>(video.FindName("PlayButton"));
        Assert.Equal(Visibility.Collapsed, ((Grid)video.FindName("Pause")).Visibility);
        Assert.IsType<Canvas>(video.FindName("Play"));

        // The trailing 1056 ends up as the string tag of TeaserLink.
        Canvas teaser = Wrapped(Xaml.Content.GetMainContentXaml(Xaml.Content.contentType.Teaser, "", "", "00AEA4", Xaml.Content.contentWidth.Full, 1056));
        Assert.Equal("Headline", ((TextBlock)teaser.FindName("TeaserHeadline")).Text);
        Assert.IsType<Grid>(teaser.FindName("TeaserTextGrid"));
        Assert.Equal("1056", ((Canvas)teaser.FindName("TeaserLink")).Tag);

        // The id 5 is appended to each comment part name, and the comment text starts collapsed.
        Canvas comment = Wrapped(Xaml.Content.GetMainContentXaml(Xaml.Content.contentType.BlogComment, "", "", "00AEA4", Xaml.Content.contentWidth.Full, 5));
        Assert.Equal(51, ((Grid)comment.FindName("CommentLayer5")).ActualHeight);
        Assert.IsType<Grid>(comment.FindName("CommentButton5"));
        Assert.IsType<TextBlock>(comment.FindName("CommentHeadline5"));
        Assert.Equal(Visibility.Collapsed, ((TextBlock)comment.FindName("CommentText5")).Visibility);

        Canvas form = Wrapped(Xaml.Comment.AddCommentXaml());
        // The form sits at a fixed 142,622 offset, and the email box starts with "@".
        Assert.Equal(new Thickness(142, 622, 0, 0), ((Grid)form.FindName("CommentAddLayer")).Margin);
        Assert.Equal("@", ((TextBox)form.FindName("CommentAddEmail")).Text);
        foreach (string name in new[] { "CommentAddName", "CommentAddHeadline", "CommentAddComment" }) Assert.IsType<TextBox>(form.FindName(name));
        Assert.IsType<TextBlock>(form.FindName("CommentHeadline"));
        Assert.IsType<Grid>(form.FindName("CommentAddButton"));
    }

    [Fact]
    public void LoaderConvertsValuesAndRefusesUnknownElements()
    {
        Grid grid = (Grid)XamlReader.Load("<Grid xmlns='http://schemas.microsoft.com/client/2007' Width='Auto' Margin='1,2' Tag='x' Canvas.Top='3'>" +
            "<TextBlock Margin='4' Foreground='#00AEA4' Visibility='Collapsed' /><Rectangle Height='10' Margin='1, 2, 3, 4' Stretch='Fill' /></Grid>");
        Assert.True(double.IsNaN(grid.Width));
        // The two-value margin "1,2" becomes left and right 1, top and bottom 2; "Auto" width
        // reads as NaN, and "#00AEA4" gets full alpha 255.
        Assert.Equal(new Thickness(1, 2, 1, 2), grid.Margin);
        Assert.Equal(Color.FromArgb(255, 0, 0xAE, 0xA4), ((SolidColorBrush)((TextBlock)grid.Children[0]).Foreground).Color);
        // 16 is the rectangle's height 10 plus its top 2 and bottom 4 margins; the collapsed text
        // block contributes nothing.
        Assert.Equal(16, grid.ActualHeight);
        Assert.Same(grid, ((FrameworkElement)grid.Children[1]).Parent);
        // An element name the loader does not know throws XamlParseException rather than being
        // skipped.
        Assert.Throws<XamlParseException>(() => XamlReader.Load("<Grid xmlns='http://schemas.microsoft.com/client/2007'><Nothing /></Grid>"));
    }

    [Fact]
    public void PanelChildrenKeepTheirParentAndNamesAreFoundFromAnywhereInTheTree()
    {
        Grid first = new Grid(), second = new Grid();
        TextBlock text = new TextBlock { Name = "Text" };
        first.Children.Add(text);
        // A child still owned by one panel cannot join another until it is removed from the first.
        Assert.Throws<InvalidOperationException>(() => second.Children.Add(text));
        first.Children.Remove(text);
        second.Children.Add(text);
        Canvas other = new Canvas();
        first.Children.Add(second);
        first.Children.Add(other);
        // Lookup from a sibling branch still finds Text, so names resolve across the whole tree.
        Assert.Same(text, other.FindName("Text"));
        first.Children.Clear();
        // Clearing a panel also resets the removed child's Parent to null.
        Assert.Null(second.Parent);
    }
}
