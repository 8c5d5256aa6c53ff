using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.IO;
using System.Windows.Browser;
using System.Windows.Markup;

namespace SilverlightBase.Classes
{
    public class Menu
    {
        /// <summary>
        /// currentNodeId must be set before rendering because every selection test below reads it,
        /// and may be changed during rendering when it equals the root id.
        /// </summary>
        public static void BindMenu(int nodeId, int rootNodeId)
        {
            ((Page)Application.Current.RootVisual).currentNodeId = nodeId;
            ((Page)Application.Current.RootVisual).Menu.Children.Clear();
            //
            // Render the menu using the root node as the starting point.
            //
            BindMenuLevel(rootNodeId, 1, 0);
        }


        /// <summary>
        /// Renders the direct children of renderNodeId into the shared Menu panel starting at
        /// menuIndex and returns the index after the last item added, subitems included.
        /// </summary>
        private static int BindMenuLevel(int renderNodeId, int level, int menuIndex)
        {
            //Load document
            TextReader tr = new StringReader(((Page)Application.Current.RootVisual).siteXml);

            // The site XML string is parsed again on every call, including each recursive call and
            // each SelectedItemIsChild check.
            XElement root = XElement.Load(tr);

            //
            // input, output
            //
            var itemCollection = from node in root.Descendants("node")
                                 where node.Parent.Attribute("id").Value == renderNodeId.ToString()
                                 select new[] { node.Attribute("nodeName").Value, node.Attribute("id").Value, node.Parent.Attribute("id").Value };

            //
            // #1: Add list of blog posts to menu when on /blog and sorted by descending date
            //
            if (renderNodeId == ((Page)Application.Current.RootVisual).blogNodeId)
            {
                //Descending Order
                itemCollection = from node in root.Descendants("node")
                                 where node.Parent.Attribute("id").Value == renderNodeId.ToString()
                                 orderby Library.ToInt32(node.Attribute("id").Value) descending
                                 select new[] { node.Attribute("nodeName").Value, node.Attribute("id").Value, node.Parent.Attribute("id").Value };
            }

            // Once currentNodeId has been moved off the root by the first item, later items
            // compare against that item, so the first listed top-level page becomes the selected
            // one.
            foreach (var a in itemCollection)
            {
                //
                // #2: Don't load blog post in "sub menu" on /blog
                //
                if (((Page)Application.Current.RootVisual).blogPostNodeId == Library.ToInt32(a[1]))
                    continue;
                    
                //
                // Hack #1
                // If current item is root node then menu is being viewed via the root url and we need to
                // select highest node in menu
                //
                if (((Page)Application.Current.RootVisual).currentNodeId == ((Page)Application.Current.RootVisual).rootNodeId)
                    ((Page)Application.Current.RootVisual).currentNodeId = Library.ToInt32(a[1]);

                //
                // Top level items aren't nested and don't have an indent
                // The slide up animation on the selected item also needs to slide up by the height of the top level
                // menu because a border is displayed on all sides
                //
                if (level == 1)
                {
                    // A top item is drawn selected if it is the current page or the current page
                    // is one of its direct children; grandchildren are not checked.
                    if (((Page)Application.Current.RootVisual).currentNodeId == Library.ToInt32(a[1]) ||
                        SelectedItemIsChild(Library.ToInt32(a[1])))
                        ((Page)Application.Current.RootVisual).Menu.Children.Add((Canvas)XamlReader.Load(Xaml.Menu.GetMenuItemXaml(Xaml.Menu.menuItemType.TopSelected,
                                                a[0], Library.ToInt32(a[1]), menuIndex * 26, ((Page)Application.Current.RootVisual).selectedColour)));
                    else
                        ((Page)Application.Current.RootVisual).Menu.Children.Add((Canvas)XamlReader.Load(Xaml.Menu.GetMenuItemXaml(Xaml.Menu.menuItemType.Top,
                                                a[0], Library.ToInt32(a[1]), menuIndex * 26, ((Page)Application.Current.RootVisual).selectedColour)));
                }
                else
                {
                    // Subitems are only marked selected on an exact id match.
                    if (((Page)Application.Current.RootVisual).currentNodeId == Library.ToInt32(a[1]))
                        ((Page)Application.Current.RootVisual).Menu.Children.Add((Canvas)XamlReader.Load(Xaml.Menu.GetMenuItemXaml(Xaml.Menu.menuItemType.SubSelected,
                                                a[0], Library.ToInt32(a[1]), menuIndex * 26, ((Page)Application.Current.RootVisual).selectedColour)));
                    else
                        ((Page)Application.Current.RootVisual).Menu.Children.Add((Canvas)XamlReader.Load(Xaml.Menu.GetMenuItemXaml(Xaml.Menu.menuItemType.Sub,
                                                a[0], Library.ToInt32(a[1]), menuIndex * 26, ((Page)Application.Current.RootVisual).selectedColour)));
                }

                //Add the on click event
                ((Canvas)((Page)Application.Current.RootVisual).Menu.Children[menuIndex]).MouseLeftButtonUp += new MouseButtonEventHandler(Events.Menu_Button_MouseLeftButtonUp);

                // menuIndex is both the position of the next child in Menu and the vertical slot;
                // each item is placed at menuIndex * 26, so the fourth item (index 3) sits at 78.
                menuIndex++;

                //
                // If menu is a child node show it's child menu items too
                //
                if (level == 1 && (((Page)Application.Current.RootVisual).currentNodeId == Library.ToInt32(a[1]) || SelectedItemIsChild(Library.ToInt32(a[1]))))
                {
                    // Recursion goes one level only: the child call has level 2, so the expand
                    // test never passes there. It returns the advanced index so later top-level
                    // items keep counting after the inserted subitems.
                    menuIndex = BindMenuLevel(Library.ToInt32(a[1]), level + 1, menuIndex);
                }
            }

            // Closing happens only after the loop, so an exception while rendering leaves the
            // reader open.
            tr.Close();

            return menuIndex;
        }


        /// <summary>
        /// The clicked Canvas's Tag holds the node id; it is converted to int and passed to
        /// SetupPage.
        /// </summary>
        public static class Events
        {
            //
            // When the user clicks on a MenuItem
            //
            public static void Menu_Button_MouseLeftButtonUp(Object sender, MouseButtonEventArgs e)
            {
                ((Page)Application.Current.RootVisual).SetupPage(Convert.ToInt32(((Canvas)sender).Tag));
            }
        }

        /// <summary>
        /// Checks the subnodes of the currently selected node to see if the currently selected node id
        /// is one of them.
        /// </summary>
        /// <param name="parentNodeId"></param>
        /// <returns></returns>
        private static bool SelectedItemIsChild(int parentNodeId)
        {
            // Every child is scanned even after a match; the result is only whether any direct
            // child of parentNodeId has the current id.
            bool found = false;

            //Load document
            TextReader tr = new StringReader(((Page)Application.Current.RootVisual).siteXml);

            XElement root = XElement.Load(tr);

            //
            // input, output
            //
            var itemCollection = from node in root.Descendants("node")
                                 where node.Parent.Attribute("id").Value == parentNodeId.ToString()
                                 select new[] { node.Attribute("id").Value };

            foreach (var a in itemCollection)
            {
                // Ids are compared as numbers here, while parent matching in the query compares id
                // text.
                if (Library.ToInt32(a[0]) == ((Page)Application.Current.RootVisual).currentNodeId)
                    found = true;
            }

            tr.Close();

            // A node with no children returns false.
            return found;
        }
    }
}
