/*
 * Runs the blog comment UI on the root Page: expanding and collapsing comment text, inserting "@"
 * into the email box based on recorded key codes, and posting a new comment. Posting is a chain of
 * three asynchronous steps, and each one is queued onto the UI thread through
 * App.UIThread.Dispatcher. The first validates the form and opens the request, the second writes
 * the body, and the third reads the response and downloads the site XML again. Every handler finds
 * controls by name through FindName on the Page's CommentGrid or ContentGrid.
 */
using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SilverlightBase.Classes
{
    public class Comments
    {
        public class Events
        {

            public static void CommentDisplayHide_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
            {
                // The height of the whole comment grid (the header's parent) is read before
                // toggling, so the change after UpdateLayout can be passed on to the grids below
                // it.
                double oldContentHeight = ((Grid)(((Grid)sender).Parent)).ActualHeight;
                double newContentHeight = 0;


                //  showHide animation
                RotateTransform animateTransform = new RotateTransform();
                // The header rotates about the point (20,20): 90 degrees when the text opens and 0
                // when it closes.
                animateTransform.CenterX = 20;
                animateTransform.CenterY = 20;

                // The text block's name is "CommentText" followed by the header's Tag, so a Tag of
                // 3 gives "CommentText3". The same lookup is repeated in each branch.
                if (((TextBlock)((Page)Application.Current.RootVisual).CommentGrid.FindName("CommentText" + ((Grid)sender).Tag)).Visibility == Visibility.Collapsed)
                {
                    animateTransform.Angle = 90;
                    ((Grid)sender).RenderTransform = animateTransform;
                    ((TextBlock)((Page)Application.Current.RootVisual).CommentGrid.FindName("CommentText" + ((Grid)sender).Tag)).Visibility = Visibility.Visible;
                }
                else
                {
                    animateTransform.Angle = 0;
                    ((Grid)sender).RenderTransform = animateTransform;
                    ((TextBlock)((Page)Application.Current.RootVisual).CommentGrid.FindName("CommentText" + ((Grid)sender).Tag)).Visibility = Visibility.Collapsed;
                }

                ((Grid)((Grid)sender).Parent).UpdateLayout();

                // The UpdateLayout call just above is what makes ActualHeight reflect the new
                // visibility; without it this could still read the old height.
                newContentHeight = ((Grid)(((Grid)sender).Parent)).ActualHeight;

                bool afterSender = false;
                // Children are read in order; once the sender's parent grid is found, each
                // later grid moves down or up by the difference.
                foreach (Grid t in ((Page)Application.Current.RootVisual).CommentGrid.Children)
                {
                    if (afterSender)
                    {
                        // Example: if opening grows the grid from 40 to 120, every later grid's
                        // top margin increases by 80. The left margin is always reset to 142, and
                        // the right and bottom margins to 0.
                        t.Margin = new Thickness(142, t.Margin.Top + (newContentHeight - oldContentHeight), 0, 0);
                    }

                    // The flag is set after the shift check, so the sender's own grid does not
                    // move. Matching is by Name, and every child of CommentGrid must be a Grid or
                    // the foreach cast throws.
                    if (t.Name == ((Grid)((Grid)sender).Parent).Name) afterSender = true;
                }
      
            }


            /// <summary>
            /// Adds "@" to CommentAddEmail when key code 50 arrives and the two previous codes in
            /// Page.pressedKeys are 18 and 17, then moves the caret to the end. Every key press
            /// shifts the history: slot 0 moves to slot 1, and the new code goes into slot 0.
            /// </summary>
            public static void txtMail_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.PlatformKeyCode == 50)
                {
                    // pressedKeys[0] holds the key just before this one and pressedKeys[1] the key
                    // before that; the single & evaluates both comparisons.
                    if (((Page)Application.Current.RootVisual).pressedKeys[0] == 18 & ((Page)Application.Current.RootVisual).pressedKeys[1] == 17)
                    {
                        ((TextBox)((Page)Application.Current.RootVisual).ContentGrid.FindName("CommentAddEmail")).Text += "@";
                        ((TextBox)((Page)Application.Current.RootVisual).ContentGrid.FindName("CommentAddEmail")).SelectionStart = ((TextBox)((Page)Application.Current.RootVisual).ContentGrid.FindName("CommentAddEmail")).Text.Length;
                    }
                }
                ((Page)Application.Current.RootVisual).pressedKeys[1] = ((Page)Application.Current.RootVisual).pressedKeys[0];
                ((Page)Application.Current.RootVisual).pressedKeys[0] = e.PlatformKeyCode;
            }

            public static void CommentAdd_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
            {

                App.UIThread.Dispatcher.BeginInvoke(new Action(() =>
                {
                    string error = "";

                    // The checks run in order, and the email check overwrites the name error, so
                    // when both fail only "Email is not valid." is shown.
                    if (((TextBox)((Page)Application.Current.RootVisual).ContentGrid.FindName("CommentAddName")).Text.Length < 2) error = "Name not valid.";
                    if (!Library.IsEmail(((TextBox)((Page)Application.Current.RootVisual).ContentGrid.FindName("CommentAddEmail")).Text)) error = "Email is not valid.";

                    if (error == "")
                    {

                        // The endpoint is built from the host the application was loaded from and
                        // always uses http.
                        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(new Uri("http://" + Application.Current.Host.Source.Host + "/data/blog/post-comment.aspx", UriKind.Absolute));
                        httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                        httpWebRequest.Method = "POST";
                        // The request object is passed as AsyncState, and both callbacks cast it
                        // back.
                        httpWebRequest.BeginGetRequestStream(new AsyncCallback(ContinueGettingResponse), httpWebRequest);
                    }
                    else
                    {
                        ((TextBlock)((Page)Application.Current.RootVisual).ContentGrid.FindName("CommentHeadline")).Text = error;
                    }

                }));

            }
            #region WebRequest
            /// <summary>
            /// Writes the body as five fields joined by "$$$$$": current node id, name, email,
            /// headline and comment text. Closing the writer ends the request stream, and only
            /// after that is the response requested.
            /// </summary>
            static void ContinueGettingResponse(IAsyncResult asyncRes)
            {
                App.UIThread.Dispatcher.BeginInvoke(new Action(() =>
                {

                    HttpWebRequest httpWebRequest = (HttpWebRequest)asyncRes.AsyncState;
                    StreamWriter sw = new StreamWriter(httpWebRequest.EndGetRequestStream(asyncRes), System.Text.Encoding.UTF8);
                    sw.Write(((Page)Application.Current.RootVisual).currentNodeId.ToString() + "$$$$$");
                    sw.Write(((TextBox)((Page)Application.Current.RootVisual).ContentGrid.FindName("CommentAddName")).Text + "$$$$$");
                    sw.Write(((TextBox)((Page)Application.Current.RootVisual).ContentGrid.FindName("CommentAddEmail")).Text + "$$$$$");
                    sw.Write(((TextBox)((Page)Application.Current.RootVisual).ContentGrid.FindName("CommentAddHeadline")).Text + "$$$$$");
                    sw.Write(((TextBox)((Page)Application.Current.RootVisual).ContentGrid.FindName("CommentAddComment")).Text);
                    sw.Close();
                    httpWebRequest.BeginGetResponse(new AsyncCallback(RetrieveResponseAsync), httpWebRequest);
                }));
            }
            // callback
            static void RetrieveResponseAsync(IAsyncResult asyncRes)
            {
                // After the server answers, the site XML is loaded again so the new comment can
                // appear; when the post failed, the form says so and nothing is reloaded.
                App.UIThread.Dispatcher.BeginInvoke(new Action(() =>
                {
                    HttpWebRequest httpWebRequest = (HttpWebRequest)asyncRes.AsyncState;
                    HttpWebResponse httpWebResponse;
                    try { httpWebResponse = (HttpWebResponse)httpWebRequest.EndGetResponse(asyncRes); }
                    catch (WebException)
                    {
                        ((TextBlock)((Page)Application.Current.RootVisual).ContentGrid.FindName("CommentHeadline")).Text = "Add comment: Your comment could not be posted.";
                        return;
                    }
                    // The response body is not read. Any response that does not throw counts as a
                    // successful post.
                    httpWebResponse.Close();
                    ((TextBlock)((Page)Application.Current.RootVisual).ContentGrid.FindName("CommentHeadline")).Text = "Add comment: Thank you for posting.";

                    // Download xml.
                    WebClient clientSiteXml = new WebClient();
                    // Handling the new XML is left to the Page's clientSiteXml_Completed method.
                    clientSiteXml.DownloadStringCompleted += ((Page)Application.Current.RootVisual).clientSiteXml_Completed;
                    // The time is appended after "random", for example "/xml.aspx?random03:15:42",
                    // so requests in different seconds get different URLs. Because hh is the
                    // 12-hour clock, the same string comes around again after twelve hours.
                    clientSiteXml.DownloadStringAsync(new Uri(((Page)Application.Current.RootVisual).siteBasePath + "/xml.aspx?random" + DateTime.Now.ToString("hh:mm:ss"), UriKind.RelativeOrAbsolute));

                }));
            }
            #endregion
        }

    }
}
