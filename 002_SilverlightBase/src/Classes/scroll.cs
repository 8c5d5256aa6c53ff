/*
 * Runs a custom scroll bar for the main text. SetupScroll sizes ScrollLayoutRoot to the plugin's
 * content area and is called again on every resize. The drag handlers keep their state in the
 * thumb's Tag: on press it stores the pointer's Y inside the thumb as a string, on release it
 * becomes empty, and MouseMove drags only while it is not empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace SilverlightBase.Classes
{
    public class Scroll
    {

        public static void SetupScroll()
        {
            ((Page)Application.Current.RootVisual).ScrollLayoutRoot.Width = Application.Current.Host.Content.ActualWidth;
            ((Page)Application.Current.RootVisual).ScrollLayoutRoot.Height = Application.Current.Host.Content.ActualHeight;
            ((Page)Application.Current.RootVisual).Centered_content.MinHeight = 640;
        }

        public class Events
        {
            public static void Content_Resized(object sender, EventArgs e)
            {
                SilverlightBase.Classes.Scroll.SetupScroll();
            }

            #region Scroll methods

            public static void ScrollBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
                FrameworkElement f = sender as FrameworkElement;

                // Capturing the mouse keeps MouseMove and MouseLeftButtonUp coming to the thumb
                // even after the pointer leaves it.
                f.CaptureMouse();
                f.Cursor = Cursors.Hand;

                // The Y value is floored before it is stored, so 7.6 is saved as "7".
                f.Tag = System.Math.Floor(e.GetPosition((Canvas)sender).Y).ToString();
            }

            public static void ScrollBar_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
            {
                FrameworkElement f = sender as FrameworkElement;

                f.ReleaseMouseCapture();
                f.Cursor = null;
                f.Tag = "";
            }

            public static void ScrollBar_MouseMove(object sender, MouseEventArgs e)
            {
                FrameworkElement f = sender as FrameworkElement;

                Point loc = e.GetPosition((Grid)((Canvas)sender).Parent);
                Point sloc = new Point(0, 0);

                // Reads the height of the first child of MainContentGrid, the HtmlTextBlock that
                // gets scrolled.
                double textHeight = ((SilverlightBase._3party.HtmlTextBlock)((Grid)((Page)Application.Current.RootVisual).ContentGrid.FindName("MainContentGrid")).Children[0]).ActualHeight;

                if (Convert.ToString(f.Tag) != "")
                {
                    sloc = new Point(0, Convert.ToDouble(Convert.ToString(f.Tag)));
                    // The thumb offset is kept between 0 and 338.
                    int thumbOffset = Convert.ToInt32(System.Math.Floor(loc.Y)) - Convert.ToInt32(System.Math.Floor(sloc.Y));
                    // The offset is the pointer's Y in the parent grid minus the grab point, so -5
                    // is clamped to 0 and 400 to 338. The text's top margin then moves in step
                    // with it: for a text height of 1111, (1111-435)/338 = 2, so an offset of 100
                    // gives a top of 36-200 = -164.
                    if (thumbOffset < 0 || thumbOffset > 338)
                    {
                        if (thumbOffset > 0) thumbOffset = 338; else thumbOffset = 0;
                    }

                    ((SilverlightBase._3party.HtmlTextBlock)((Grid)((Page)Application.Current.RootVisual).ContentGrid.FindName("MainContentGrid")).Children[0]).Margin =
                         new Thickness(12, 36 - ((textHeight - 435) / 338 * thumbOffset), 10, -420);

                    // The thumb's top margin is the clamped offset itself.
                    f.Margin =
                         new Thickness(1, thumbOffset, 1, 0);

                }
                else
                {
                    // When no drag is in progress, moving over the thumb only sets the hand
                    // cursor.
                    f.Cursor = Cursors.Hand;
                }

            }

            #endregion

        }
    }
}
