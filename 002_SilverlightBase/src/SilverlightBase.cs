/*
 * Sizes the page's scroll area to the host window and runs a drag-driven custom scrollbar whose
 * thumb position moves the main text block. Mouse-down captures the mouse and stores the grab
 * point in the thumb's Tag. Mouse-move reads that Tag, clamps the offset and moves both thumb and
 * text. Mouse-up clears the Tag, which ends the drag. Images resolves aliases in the site XML to
 * node ids and uses them to pick the logo and background image URIs.
 */
using System.Windows.Input;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;
using SilverlightBase._3party;

namespace SilverlightBase {
    public class Scroll {
        /// <summary>
        /// The root visual must be a Page, or the first line throws; the minimum height of 640
        /// keeps the centred content from shrinking with the window.
        /// </summary>
        public static void SetupScroll() {
            (Application.Current.RootVisual as Page).ScrollLayoutRoot.Width = Application.Current.Host.Content.ActualWidth;
            (Application.Current.RootVisual as Page).ScrollLayoutRoot.Height = Application.Current.Host.Content.ActualHeight;
            (Application.Current.RootVisual as Page).Centered_content.MinHeight = 640;
        }

        public class Events {
            public static void Content_Resized(object sender, EventArgs e)
            {
                SetupScroll();
            }

            public static void ScrollBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
                FrameworkElement element = sender as FrameworkElement;
                element.CaptureMouse();
                element.Cursor = Cursors.Hand;
                // The Tag holds the grab Y within the thumb as text, and an empty Tag means no
                // drag is in progress.
                element.Tag = Math.Floor(e.GetPosition(sender as Canvas).Y).ToString();

            }

            public static void ScrollBar_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
            {
                FrameworkElement element = sender as FrameworkElement;
                element.ReleaseMouseCapture();
                element.Cursor = null;
                // Clearing the Tag makes later MouseMove events leave the thumb and text where
                // they are.
                element.Tag = "";
            }

            public static void ScrollBar_MouseMove(object sender, MouseEventArgs e)
            {
                FrameworkElement element = sender as FrameworkElement;

                Point mousePos = e.GetPosition(((Canvas)sender).Parent as Grid);
                Point start = new Point(0, 0);

                // The first child of MainContentGrid must be the HtmlTextBlock, or the cast
                // throws.
                double textHeight = (((HtmlTextBlock)((Grid)((Page)Application.Current.RootVisual).ContentGrid.FindName("MainContentGrid")).Children[0]).ActualHeight);

                if (Convert.ToString(element.Tag) != "")
                {
                    start = new Point(0, Convert.ToDouble(Convert.ToString(element.Tag)));

                    // Subtracting the grab point makes the thumb's top, not its grabbed spot,
                    // follow the cursor.
                    int thumbOffset = Convert.ToInt32(Math.Floor(mousePos.Y)) - Convert.ToInt32(Math.Floor(start.Y));
                    // Offsets outside 0..338 clamp, so -5 becomes 0 and 400 becomes 338; text then
                    // shifts by (textHeight-435)/338 per pixel, so 773-high text at offset 100
                    // gets top margin 36-100 = -64.
                    if (thumbOffset < 0 || thumbOffset > 338)
                    {
                        if (thumbOffset > 0)
                            thumbOffset = 338;
                        else
                            thumbOffset = 0;
                    }

                    ((HtmlTextBlock)((Grid)((Page)Application.Current.RootVisual).ContentGrid.FindName("MainContentGrid")).Children[0]).Margin = new Thickness(12, 36 - ((((textHeight - 435) / 338) * thumbOffset)), 10, -420);
                    ((Canvas)sender).Margin = new Thickness(1, thumbOffset, 1, 0);
                }
                else
                    element.Cursor = Cursors.Hand;
            }
        }
    }

    public class Images {
        public static int GetImageNodeId(string xmlDoc, string nodeAlias) {
            TextReader reader = new StringReader(xmlDoc);

            XElement doc = XElement.Load(reader);

            var nodes = from node in doc.Descendants()
                        where (string)node.Attribute("alias") == nodeAlias
                        select node.Value;

            int retVal = 0;
            // When several nodes match, the last value wins; no match returns 0.
            foreach (string node in nodes)
                retVal = Library.ToInt32(node);

            reader.Close();

            return retVal;
        }

        public static void SetupDefaultImages(string siteXml, Dictionary<int, string> siteImages) {
            Uri imageUri = null;

            try {
                // A missing key, bad XML or bad URI is swallowed and leaves the logo unchanged,
                // and the background lookup still runs.
                imageUri = new Uri(siteImages[SilverlightBase.Images.GetImageNodeId(siteXml, "silverlightLogoImage")], UriKind.Relative);

                (Application.Current.RootVisual as Page).Logo.Source = new BitmapImage(imageUri);
            } catch { }

            try {
                imageUri = new Uri(siteImages[SilverlightBase.Images.GetImageNodeId(siteXml, "silverlightBackgroundImage")], UriKind.Relative);

                (Application.Current.RootVisual as Page).Bgr.Source = new BitmapImage(imageUri);
            } catch { }
        }
    }

    public class Comments {}
}
