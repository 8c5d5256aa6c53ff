using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using System.Xml.Linq;
using SilverlightBase._3party;
using SilverlightBase.Classes;

namespace SilverlightBase
{
    /// <summary>
    /// Main Page user control.
    /// Contains all page settings, node id's, search terms, etc.
    /// Also contains the main logic for rendering, binding media, adding comments, etc.
    /// </summary>
    public partial class Page : UserControl
    {
        // Base url of the site
        public string siteBasePath = "";
        // The site xml feed
        public string siteXml = "";

        // A small bag of the most frequently used UI settings
        public FontFamily font = new FontFamily("Verdana");
        // Hex color value specified in your Umbraco main node property called silverlightSelectedColor
        public string selectedColour = "00AEA4";

        // Such as Menu, Teasers and rendering contents
        public int rootNodeId = 0;
        // When clicking links the currentNodeId will be set accordingly to what is being rendered
        public int currentNodeId = 0;
        // Id of the blog node, so that clicking a blog post will be getting a scrollable layout
        public int blogNodeId = 0;
        // Id of the blog post node type so that comments can be added and bound accordingly
        public int blogPostNodeId = 0;

        // A queue of media image id's and the rendered urls if the are successfully located
        private Dictionary<int, string> siteImages = new Dictionary<int, string>();
        // All of the node id's in the media list that has to be checked for media files
        private string nodeIds = "";

        // Player state
        public bool movieIsLoaded = true;
        public bool movieIsPlaying = false;
        // Pressed keys
        public int[] pressedKeys = new int[2];

        /// <summary>
        /// Main page constructor requirement. Will initialize components and run http request for site xml passing it to
        /// the event for handling the result.
        /// </summary>
        public Page()
        {
            InitializeComponent();

            // siteBasePath is still empty here, so the feed is requested as the relative url
            // "/xml.aspx".
            WebClient clientSite = new WebClient();
            clientSite.DownloadStringCompleted += new DownloadStringCompletedEventHandler(clientSiteXml_Completed);
            clientSite.DownloadStringAsync(new Uri(siteBasePath + "/xml.aspx", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Handler for site xml request. If there was no error and the xml feed
        /// is not empty we will check for media images and then advance to the site setup.
        /// </summary>
        public void clientSiteXml_Completed(object sender, DownloadStringCompletedEventArgs e)
        {
            // Kind of important if we decide to resize the silverlight container
            Application.Current.Host.Content.Resized += new EventHandler(Scroll.Events.Content_Resized);

            // Initialize scroll support for the main layout
            Scroll.SetupScroll();
            // Continue when no errors occured in downloading xml
            if (e.Error == null && e.Result != "")
            {
                // Save the xml in memory to avoid HTTP requests
                siteXml = e.Result;

                // Only continue if we are rendering the layout (i.e. and not when a blog post was loaded and the media needs to be refreshed in setupsite)
                if (currentNodeId == 0)
                {
                    // Load the xml feed to xml read to loop through image id's to find associated media urls
                    TextReader siteXmlTextReader = new StringReader(siteXml);
                    // Parsing happens only on this first load; later reloads skip to SetupPage and
                    // reuse the stored siteXml.
                    var parsedSiteXml = XElement.Load(siteXmlTextReader);

                    // Read the selected base colour from main node umbraco property
                    selectedColour = parsedSiteXml.Descendants().Where(node => (string)node.Attribute("alias") == "silverlightSelectedColor").Select(node => node.Value).Min();

                    // Read all nodes with media aliases
                    var siteImageNodes = parsedSiteXml.Descendants().Where(node => (string)node.Attribute("alias") == "silverlightBackgroundImage" || (string)node.Attribute("alias") == "silverlightLogoImage").Select(node => node.Value);

                    // Each id is requested only once, and the same ids are appended in order to
                    // nodeIds, e.g. ids 1050 and 1062 give "1050,1062"; clientSiteImages_Completed
                    // relies on that order.
                    foreach (string siteImageNode in siteImageNodes)
                    {
                        // Only add images that has not already been added for checking media url
                        if (siteImageNode != null)
                            if (siteImageNode != "" && siteImageNode != "0")
                                if (!siteImages.ContainsKey(Library.ToInt32(siteImageNode)))
                                {
                                    // The empty url marks the id as queued so a repeated alias
                                    // value is not added twice to nodeIds.
                                    siteImages.Add(Library.ToInt32(siteImageNode), "");

                                    // Add seperator if not empty first
                                    if (nodeIds == "")
                                        nodeIds += siteImageNode;
                                    else
                                        nodeIds += "," + siteImageNode;
                                }
                    }

                    // Init new webclient and send a HTTP request with image id's to find associated media url in url response
                    WebClient clientSiteImages = new WebClient();
                    clientSiteImages.DownloadStringCompleted += new DownloadStringCompletedEventHandler(clientSiteImages_Completed);
                    // When no image ids were found nodeIds is empty and the request is still sent
                    // with an empty nodeId parameter.
                    clientSiteImages.DownloadStringAsync(new Uri(siteBasePath + "/get-media-url.aspx?nodeId=" + nodeIds, UriKind.RelativeOrAbsolute));
                }
                else
                {
                    // Async render for the blog click
                    Dispatcher.BeginInvoke(() => SetupPage(currentNodeId));
                }
            }
            else
                // Undo progress bar but check for special errors such as missing background image
                Error();
        }

        /// <summary>
        /// Media url request handler. Stores the located media urls for the requested image id's and
        /// continues setting up the site.
        /// </summary>
        private void clientSiteImages_Completed(object sender, DownloadStringCompletedEventArgs e)
        {
            // The response is matched to nodeIds by position, so the server must return one
            // comma-separated entry per requested id, in the same order; a shorter reply throws
            // IndexOutOfRangeException on siteImageNodes[i].
            if (e.Error == null)
            {
                // Read output separated by commas
                string[] siteImageNodes = e.Result.Split(Convert.ToChar(","));

                // The requested id's in the same order as the urls in the output
                string[] checkNodeIds = nodeIds.Split(Convert.ToChar(","));

                // Add each media image id with the associated url to the dictionary collection
                for (int i = 0; i < checkNodeIds.Length; i++)
                {
                    // Empty entries keep the "" placeholder added when the id was queued, so an
                    // image that could not be located stays as an empty url in siteImages.
                    if (siteImageNodes[i] != "")
                        siteImages[Library.ToInt32(checkNodeIds[i])] = siteImageNodes[i];
                }
                SetupSite();
            }
            else
                Error();
        }

        /// <summary>
        /// Final method call since all components and values have to be setup before we can continue rendering.
        /// Will locate and set the most important values for the entire site, sets up the default images
        /// and the search events, and renders the first page using SetupPage.
        /// </summary>
        private void SetupSite()
        {
            // Validate against invalid xml
            if (siteXml != "error" && siteXml != "")
            {
                TextReader siteXmlTextReader = new StringReader(siteXml);
                XElement parsedSiteXml = XElement.Load(siteXmlTextReader);

                // Setup the background and logo images with the xml and media dictionary collections
                Classes.Images.SetupDefaultImages(siteXml, siteImages);

                // Colour the search button
                byte[] color = Library.HexToData(selectedColour);
                SolidColorBrush background = new SolidColorBrush();
                // Alpha is forced to 255 so the chosen colour is always opaque; the hex value
                // supplies only red, green and blue.
                background.Color = Color.FromArgb(255, color[0], color[1], color[2]);
                searchText.Foreground = background;

                // Read node ids
                currentNodeId = parsedSiteXml.Descendants("node").Where(node => node.Attribute("nodeTypeAlias").Value == "Frontpage").Select(node => (int)node.Attribute("id")).Min();
                // Min throws when no Frontpage or Data node exists; unlike the blog ids below,
                // these two are required.
                rootNodeId = parsedSiteXml.Descendants("node").Where(node => node.Attribute("nodeTypeAlias").Value == "Data").Select(node => (int)node.Attribute("id")).Min();

                // Default value for all links
                Logo.Tag = currentNodeId.ToString();

                // Get the node id of the blog node
                try { blogNodeId = parsedSiteXml.Descendants("node").Where(node => node.Attribute("nodeTypeAlias").Value == "Blog").Select(node => (int)node.Attribute("id")).Min(); }
                catch { }

                // Get the node id of the blog post node
                try { blogPostNodeId = parsedSiteXml.Descendants("node").Where(node => node.Attribute("nodeTypeAlias").Value == "Post Comment").Select(node => (int)node.Attribute("id")).Min(); }
                catch { }

                // The reader is only needed for parsing and is closed once all ids have been read.
                siteXmlTextReader.Close();

                // The layout was validated and all setup steps were completed and are ready for rendering.
                LayoutRoot.Visibility = Visibility.Visible;
                // The layout is made visible and measured before search events are wired and the
                // first page is rendered, so the content grids have real sizes.
                LayoutRoot.UpdateLayout();

                // Add events the search input fields
                searchText.MouseLeftButtonUp += new MouseButtonEventHandler(Classes.Search.Events.SearchBtn_MouseLeftButtonUp);
                searchBtn.MouseLeftButtonUp += new MouseButtonEventHandler(Classes.Search.Events.SearchBtn_MouseLeftButtonUp);
                searchTxt.KeyDown += new KeyEventHandler(Classes.Search.Events.SearchTxt_KeyDown);
                Logo.MouseLeftButtonUp += new MouseButtonEventHandler(PageLink_MouseLeftButtonUp);

                // Setup the homepage
                SetupPage(currentNodeId);
            }
            else
                // Undo progress bar but check for special errors such as missing background image
                Error();
        }

        /// <summary>
        /// Setup of entire page body content with given id of node to render. Response from client will call an async
        /// renderer if all components are validated.
        /// </summary>
        public void SetupPage(int nodeId)
        {
            // Remove existing comments
            CommentGrid.Children.Clear();
            // Old comments are cleared before the new page is parsed so a page without comments
            // never shows those of the last blog entry.
            CommentGrid.UpdateLayout();

            TextReader siteXmlTextReader = new StringReader(siteXml);
            var parsedSiteXml = XElement.Load(siteXmlTextReader);

            // The blog node itself has no content to show, so it is replaced by the child with the
            // highest id; Max throws if the blog has no children.
            if (nodeId == blogNodeId)
                nodeId = parsedSiteXml.Descendants("node").Where(node => node.Parent.Attribute("id").Value == blogNodeId.ToString()).Select(node => (int)node.Attribute("id")).Max();

            Canvas contentXaml = null;
            FrameworkElement contentXamlChild = null;
            // Set before the menu is bound so the menu highlights the page being rendered, and
            // before the data queries below that filter on it.
            currentNodeId = nodeId;

            // Main menu generation, specify the currentNodeId to highlight and the rootNodeId to get the tree structure
            Classes.Menu.BindMenu(currentNodeId, rootNodeId);

            // Clear the content grid (but not menu and background and logo components)
            ContentGrid.Children.Clear();

            // Each entry is a two-item list of alias then value, which the switch below reads as
            // dataItem[0] and dataItem[1].
            var dataValues = parsedSiteXml.Descendants("data").Where(dataItem => dataItem.Parent.Attribute("id").Value == currentNodeId.ToString()).Select(dataItem =>
            {
                var dataItemValues = new List<string>();
                dataItemValues.Add(dataItem.Attribute("alias").Value);
                dataItemValues.Add(dataItem.Value);
                return dataItemValues;
            }).ToList();

            // Check for teaser and get all the button properties to render
            var teaserNodeID = parsedSiteXml.Descendants("data").Where(node => node.Parent.Attribute("id").Value == currentNodeId.ToString() && node.Attribute("alias").Value == "teaserNode").Select(node => node.Value).Min();

            var nodeType = parsedSiteXml.Descendants("node").Where(node => node.Attribute("id").Value == currentNodeId.ToString()).Select(node => node.Attribute("nodeTypeAlias").Value).Min();

            Xaml.Content.contentWidth currentContentWidth = Xaml.Content.contentWidth.Full;
            // A teaser shrinks the main content to the small width so both fit side by side; null,
            // "" and "0" all mean no teaser is set.
            if (teaserNodeID != "" && teaserNodeID != null && teaserNodeID != "0")
            {
                currentContentWidth = Xaml.Content.contentWidth.Small;

                string teaserText = parsedSiteXml.Descendants("data").Where(node => node.Parent.Attribute("id").Value == teaserNodeID && node.Attribute("alias").Value == "teaserText").Select(node => node.Value).Min();

                string teaserHeadline = parsedSiteXml.Descendants("data").Where(node => node.Parent.Attribute("id").Value == teaserNodeID && node.Attribute("alias").Value == "headline").Select(node => node.Value).Min();

                // The teaser itself is always built at full width inside its own area; only the
                // main content switches to small.
                contentXaml = (Canvas)XamlReader.Load("<Canvas xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'>" + Xaml.Content.GetMainContentXaml(Xaml.Content.contentType.Teaser, teaserHeadline, teaserText, selectedColour, Xaml.Content.contentWidth.Full, Library.ToInt32(teaserNodeID)) + "</Canvas>");

                contentXamlChild = (FrameworkElement)contentXaml.Children[0];
                // The teaser XAML is parsed inside a wrapper Canvas so it has a namespace; its
                // first child is detached before being added here, because an element cannot have
                // two parents.
                contentXaml.Children.Remove(contentXamlChild);
                ContentGrid.Children.Add(contentXamlChild);

                // Update the default values in the main content teaser area
                if (teaserHeadline.Length > 18)
                    ((TextBlock)ContentGrid.FindName("TeaserHeadline")).Text = teaserHeadline.Substring(0, 18) + "...";
                else
                    ((TextBlock)ContentGrid.FindName("TeaserHeadline")).Text = teaserHeadline;

                HtmlTextBlock teaserTextXaml = new HtmlTextBlock();
                teaserTextXaml.FontFamily = font;
                teaserTextXaml.FontSize = 10;
                teaserTextXaml.HorizontalAlignment = HorizontalAlignment.Left;
                teaserTextXaml.VerticalAlignment = VerticalAlignment.Top;
                teaserTextXaml.Margin = new Thickness(0, 0, 0, 0);
                teaserTextXaml.TextWrapping = TextWrapping.Wrap;
                teaserTextXaml.Width = 175;
                teaserTextXaml.Text = teaserText;

                ((Grid)ContentGrid.FindName("TeaserTextGrid")).Children.Add(teaserTextXaml);

                // Link the teaser to its page
                ((Canvas)ContentGrid.FindName("TeaserLink")).MouseLeftButtonUp += new MouseButtonEventHandler(PageLink_MouseLeftButtonUp);
            }

            string nodeHeadline = "";
            string nodeBody = "";
            string nodeDate = "";
            string nodeAuthor = "";
            string nodeAuthorMail = "";

            foreach (var dataItem in dataValues)
            {
                switch (dataItem[0])
                {
                    case "headline":
                        nodeHeadline = dataItem[1];
                        break;

                    case "bodyText":
                        nodeBody = dataItem[1];
                        break;

                    case "date":
                        nodeDate = dataItem[1];
                        break;

                    case "author":
                        nodeAuthor = dataItem[1];
                        break;

                    case "authorEmail":
                        nodeAuthorMail = dataItem[1];
                        break;

                    default:
                        break;
                }
            }

            // The main content is added after the teaser, so the teaser is always Children[0]'s
            // sibling and not the element measured for scrolling below when a teaser exists.
            contentXaml = (Canvas)XamlReader.Load("<Canvas xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'>" + Xaml.Content.GetMainContentXaml(Xaml.Content.contentType.Main, nodeHeadline, nodeBody, selectedColour, currentContentWidth) + "</Canvas>");

            contentXamlChild = (FrameworkElement)contentXaml.Children[0];
            contentXaml.Children.Remove(contentXamlChild);
            ContentGrid.Children.Add(contentXamlChild);

            // Populate main content
            HtmlTextBlock mainContentXaml = new HtmlTextBlock();
            mainContentXaml.FontFamily = font;
            mainContentXaml.FontSize = 11;
            mainContentXaml.HorizontalAlignment = HorizontalAlignment.Left;
            mainContentXaml.VerticalAlignment = VerticalAlignment.Top;
            // The negative bottom margin lets the text run past the grid so its full height can be
            // measured for the scrollbar check.
            mainContentXaml.Margin = new Thickness(12, 36, 0, -420);
            mainContentXaml.TextWrapping = TextWrapping.Wrap;
            // The enum value is used as a pixel width; 52 pixels are kept free for padding and the
            // scrollbar.
            mainContentXaml.Width = (int)currentContentWidth - 52;
            mainContentXaml.UseDomAsParser = true;
            mainContentXaml.Text = nodeBody;

            ((Grid)ContentGrid.FindName("MainContentGrid")).Children.Add(mainContentXaml);

            // nodeDate.Substring(0, 10) keeps only the date part of an ISO stamp, e.g.
            // "2009-03-01T12:00:00" gives "2009-03-01", and throws if the date is shorter than 10
            // characters.
            if (nodeType == "Blog Entry")
            {
                // Update date, headline and author info in main content headline
                ((TextBlock)ContentGrid.FindName("MainContentHeadline")).Text = nodeDate.Substring(0, 10) + ": " + nodeHeadline + " (" + nodeAuthor + " - " + nodeAuthorMail + ")";

                // If we are rendering a blog we will add the comment functionality also
                contentXaml = (Canvas)XamlReader.Load("<Canvas xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'>" + Xaml.Comment.AddCommentXaml() + "</Canvas>");

                contentXamlChild = (FrameworkElement)contentXaml.Children[0];
                contentXaml.Children.Remove(contentXamlChild);
                ContentGrid.Children.Add(contentXamlChild);

                // Add event to add comment button after render
                ((Grid)CommentGrid.FindName("CommentAddButton")).MouseLeftButtonUp += new MouseButtonEventHandler(Classes.Comments.Events.CommentAdd_MouseLeftButtonUp);

                // Add event to users email field for sending comment when enter is pushed
                ((TextBox)ContentGrid.FindName("CommentAddEmail")).KeyDown += new KeyEventHandler(Classes.Comments.Events.txtMail_KeyDown);

                // Bind existing comments and calculate height using 64 pixels per rendered comment node for next render
                // Comments are the child nodes of the current blog entry, rendered in document
                // order.
                List<string> existingComments = parsedSiteXml.Descendants("node").Where(dataItem => dataItem.Parent.Attribute("id").Value == currentNodeId.ToString()).Select(dataItem => dataItem.Attribute("id").Value).ToList();

                // The first comment starts 915 pixels down (831 plus 84) and each next one 64
                // pixels lower, e.g. the third at 915 + 128 = 1043.
                int topMargin = 831 + 84;
                foreach (string existingComment in existingComments)
                {
                    // RenderComment must run first because the named CommentLayer and
                    // CommentButton elements only exist once it has added them to CommentGrid.
                    RenderComment(existingComment);
                    ((Grid)CommentGrid.FindName("CommentLayer" + existingComment)).Margin = new Thickness(142, topMargin, 0, 0);

                    //Initialize and add com-id to all button tags
                    ((Grid)CommentGrid.FindName("CommentButton" + existingComment)).Tag = existingComment;

                    // Toggle the comment when its button is clicked
                    ((Grid)CommentGrid.FindName("CommentButton" + existingComment)).MouseLeftButtonUp += new MouseButtonEventHandler(Classes.Comments.Events.CommentDisplayHide_MouseLeftButtonUp);

                    topMargin = topMargin + 64;
                }
            }
            else
                // Update content title
                ((TextBlock)ContentGrid.FindName("MainContentHeadline")).Text = nodeHeadline;

            ((Grid)ContentGrid.FindName("MainContentGrid")).UpdateLayout();

            // Layout must be updated before reading ActualHeight, otherwise the height is still
            // zero and the scrollbar would always be hidden.
            mainContentXaml.UpdateLayout();

            // Bind scrollbar events if the body text is higher than 450 pixels, otherwise hide the scrollbar
            if (Convert.ToInt32(Math.Floor(((HtmlTextBlock)((Grid)ContentGrid.FindName("MainContentGrid")).Children[0]).ActualHeight)) > 450)
            {
                ((Canvas)ContentGrid.FindName("ScrollbarThumb")).MouseLeftButtonDown += new MouseButtonEventHandler(Scroll.Events.ScrollBar_MouseLeftButtonDown);
                ((Canvas)ContentGrid.FindName("ScrollbarThumb")).MouseLeftButtonUp += new MouseButtonEventHandler(Scroll.Events.ScrollBar_MouseLeftButtonUp);
                ((Canvas)ContentGrid.FindName("ScrollbarThumb")).MouseMove += new MouseEventHandler(Scroll.Events.ScrollBar_MouseMove);
            }
            else
            {
                // Hide the scrollbar by setting visibility to collapsed
                ((Grid)ContentGrid.FindName("Scrollbar")).Visibility = Visibility.Collapsed;
            }

            // Read main media property as string
            string media = parsedSiteXml.Descendants("data").Where(node => node.Parent.Attribute("id").Value == currentNodeId.ToString() && node.Attribute("alias").Value == "media").Select(node => node.Value).Min();

            // Reading of the xml is done here; the media lookup below works from the value already
            // extracted.
            siteXmlTextReader.Close();

            // Check for media node id and ask http file to convert it to URL if it exists
            if (media != "" && media != null && media != "0")
            {
                // The media id is resolved to a url by the same get-media-url.aspx service used
                // for site images; the result is handled asynchronously in Media.Events.
                WebClient client = new WebClient();
                client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(Media.Events.ClientMedia_Completed);
                client.DownloadStringAsync(new Uri(siteBasePath + "/get-media-url.aspx?nodeId=" + media, UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// Renders the comment node with the given id and adds it to the end of the existing comment list.
        /// </summary>
        private void RenderComment(string nodeId)
        {
            // Populate the comment node with user made information

            TextReader siteXmlTextReader = new StringReader(siteXml);
            var parsedSiteXml = XElement.Load(siteXmlTextReader);

            Canvas contentXaml = null;
            FrameworkElement contentXamlChild = null;

            var dataValues = parsedSiteXml.Descendants("data").Where(dataItem => dataItem.Parent.Attribute("id").Value == nodeId).Select(dataItem =>
            {
                var dataItemValues = new List<string>();
                dataItemValues.Add(dataItem.Attribute("alias").Value);
                dataItemValues.Add(dataItem.Value);
                return dataItemValues;
            }).ToList();

            string nodeHeadline = "";
            string nodeBody = "";
            string nodeAuthor = "";
            string nodeAuthorMail = "";

            // Comments take their date from the node's createDate attribute rather than a data
            // field; the "T" separator is replaced with a space for display.
            var nodeDate = parsedSiteXml.Descendants("node").Where(node => node.Attribute("id").Value == nodeId).Select(node => node.Attribute("createDate").Value).Min();

            foreach (var dataItem in dataValues)
            {
                if (dataItem[0] == "headline")
                    nodeHeadline = dataItem[1];

                if (dataItem[0] == "bodyText")
                    nodeBody = dataItem[1];

                if (dataItem[0] == "author")
                    nodeAuthor = dataItem[1];

                if (dataItem[0] == "authorEmail")
                    nodeAuthorMail = dataItem[1];
            }

            contentXaml = (Canvas)XamlReader.Load("<Canvas xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'>" + Xaml.Content.GetMainContentXaml(Xaml.Content.contentType.BlogComment, "", "", selectedColour, Xaml.Content.contentWidth.Full, Library.ToInt32(nodeId)) + "</Canvas>");

            contentXamlChild = (FrameworkElement)contentXaml.Children[0];
            contentXaml.Children.Remove(contentXamlChild);
            CommentGrid.Children.Add(contentXamlChild);

            // Update the default values in the comment area
            ((TextBlock)CommentGrid.FindName("CommentHeadline" + nodeId)).Text = nodeDate.Replace("T", " ") + ": " + nodeHeadline + " (" + nodeAuthor + " - " + nodeAuthorMail + ")";
            ((TextBlock)CommentGrid.FindName("CommentText" + nodeId)).Text = Library.StripHtml(nodeBody);

            siteXmlTextReader.Close();
        }

        /// <summary>
        /// When the user has clicked the title of a page it will be rendered. 
        /// </summary>
        private void PageLink_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Try the canvas tag first, otherwise it was a logo click and the node id is in the image tag
            try { SetupPage(Convert.ToInt32(((Canvas)sender).Tag)); }
            catch { SetupPage(Convert.ToInt32(((Image)sender).Tag)); }
        }

        /// <summary>
        /// Generic error handler
        /// </summary>
        private void Error()
        {
            // Clearing LayoutRoot removes the whole site layout, so after an error only the
            // message remains.
            LayoutRoot.Children.Clear();
            LayoutRoot.Visibility = Visibility.Visible;

            TextBlock text = new TextBlock();
            text.Text = "An error occurred, please contact the administrator of the site.";
            LayoutRoot.Children.Add(text);
        }
    }
}
