/*
 * Reads image ids from the site XML by alias and loads the logo and background bitmaps on the root
 * Page. GetImageNodeId parses the XML string and returns a number. SetupDefaultImages looks that
 * number up in the siteImages dictionary to get an absolute URI.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using System;
using System.Linq;
using System.IO;

namespace SilverlightBase.Classes
{
    public class Images
    {
        public static int GetImageNodeId(string xmlDoc, string nodeAlias)
        {
            TextReader tr = new StringReader(xmlDoc);
            var xml = System.Xml.Linq.XElement.Load(tr);
            // An element without an alias attribute casts to null, so it matches only when
            // nodeAlias is itself null.
            var nodes = from node in xml.Descendants()
                        where (string)node.Attribute("alias") == nodeAlias
                        select node.Value;

            int imageId = 0;

            // When several nodes match, the last one wins; when none match, the result is 0. A
            // value that is not numeric makes Convert.ToInt32 throw.
            foreach (string n in nodes)
            {
                imageId = Library.ToInt32(n);
            }

            tr.Close();
            return imageId;
        }


        public static void SetupDefaultImages(string siteXml, Dictionary<int, string> siteImages)
        {
            Uri imageSource = null;

            // Each image sits in its own try, so a missing key in siteImages or a bad URI skips
            // only that image and leaves the other to load.
            try
            {
                imageSource = new Uri(siteImages[Images.GetImageNodeId(siteXml, "silverlightLogoImage")], UriKind.Absolute);
                ((Page)Application.Current.RootVisual).Logo.Source = new BitmapImage(imageSource);
            }
            catch { }

            try
            {
                imageSource = new Uri(siteImages[Images.GetImageNodeId(siteXml, "silverlightBackgroundImage")], UriKind.Absolute);
                ((Page)Application.Current.RootVisual).Bgr.Source = new BitmapImage(imageSource);
            }
            catch { }
        }


    }
}
