/*
 * Shows a media box in the content area and controls movie playback. When the downloaded text
 * arrives, the markup built from it is parsed inside a wrapping Canvas, and the first element is
 * moved into the Page's ContentGrid. For movies, clicks on the movie or the play button toggle the
 * MediaElement. Two Page flags track the state: movieIsLoaded, set by the Loaded event, and
 * movieIsPlaying, flipped on each accepted click.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace SilverlightBase.Classes
{
    public class Media
    {
        public class Events
        {
            #region Media

            public static void ClientMedia_Completed(object sender, DownloadStringCompletedEventArgs e)
            {
                if (e.Error == null)
                {
                    Xaml.Content.contentWidth contentWidth = Xaml.Content.contentWidth.Full;
                    // A MainContent width under 600 selects the Small layout; otherwise the Full
                    // layout is used.
                    if (((Grid)((Page)Application.Current.RootVisual).ContentGrid.FindName("MainContent")).Width < 600) contentWidth = Xaml.Content.contentWidth.Small;

                    // The markup is wrapped in a Canvas that declares the default XAML namespace,
                    // so XamlReader.Load gets a single root with the namespace in place.
                    Canvas mediaCanvas = (Canvas)System.Windows.Markup.XamlReader.Load("<Canvas xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'>" + Xaml.Content.GetMainContentXaml(Xaml.Content.contentType.Media, "", e.Result, ((Page)Application.Current.RootVisual).selectedColour, contentWidth) + "</Canvas>");

                    // The element is removed from the parsed Canvas before it is added to
                    // ContentGrid, because an element can have only one parent.
                    UIElement mediaBox = mediaCanvas.Children[0];
                    mediaCanvas.Children.Remove(mediaBox);
                    ((Page)Application.Current.RootVisual).ContentGrid.Children.Add(mediaBox);

                    ((Grid)((Page)Application.Current.RootVisual).ContentGrid.FindName("MovieLayer")).Margin = new Thickness(141, 620, 0, 0);

                    // Text containing ".png" or ".jpg" anywhere is treated as an image and gets no
                    // playback handlers; otherwise both the movie and PlayButton toggle playback.
                    if (e.Result.IndexOf(".png") == -1 && e.Result.IndexOf(".jpg") == -1)
                    {
                        ((MediaElement)((Page)Application.Current.RootVisual).ContentGrid.FindName("Movie")).MouseLeftButtonUp += PlayStopMovie_MouseLeftButtonUp;
                        ((MediaElement)((Page)Application.Current.RootVisual).ContentGrid.FindName("Movie")).Loaded += Movie_Loaded;

                        ((Grid)((Page)Application.Current.RootVisual).ContentGrid.FindName("PlayButton")).MouseLeftButtonUp += PlayStopMovie_MouseLeftButtonUp;
                    }

                }
            }

            public static void PlayStopMovie_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
            {
                // Clicks before Loaded has fired do nothing. While the movie plays, the Pause grid
                // is visible and the Play canvas hidden; when it is paused, the reverse.
                if (((Page)Application.Current.RootVisual).movieIsLoaded)
                {
                    if (((Page)Application.Current.RootVisual).movieIsPlaying)
                    {
                        ((Grid)((Page)Application.Current.RootVisual).ContentGrid.FindName("Pause")).Visibility = Visibility.Collapsed;
                        ((Canvas)((Page)Application.Current.RootVisual).ContentGrid.FindName("Play")).Visibility = Visibility.Visible;

                        ((MediaElement)((Page)Application.Current.RootVisual).ContentGrid.FindName("Movie")).Pause();

                        ((Page)Application.Current.RootVisual).movieIsPlaying = false;
                    }
                    else
                    {
                        ((Grid)((Page)Application.Current.RootVisual).ContentGrid.FindName("Pause")).Visibility = Visibility.Visible;
                        ((Canvas)((Page)Application.Current.RootVisual).ContentGrid.FindName("Play")).Visibility = Visibility.Collapsed;

                        ((MediaElement)((Page)Application.Current.RootVisual).ContentGrid.FindName("Movie")).Play();

                        ((Page)Application.Current.RootVisual).movieIsPlaying = true;
                    }
                }

            }

            /// <summary>
            /// Nothing in this file sets the flag back to false.
            /// </summary>
            public static void Movie_Loaded(object sender, RoutedEventArgs e)
            {
                ((Page)Application.Current.RootVisual).movieIsLoaded = true;  
            }

            #endregion
        }

    }
}
