// Stand-in for the Silverlight 2 runtime's XAML parser (System.Windows.Markup): builds the runtime's
// elements, or the project's own (clr-namespace), from XAML text by reflection.
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    public static class XamlReader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] Presentation = { "http://schemas.microsoft.com/client/2007", "http://schemas.microsoft.com/winfx/2006/xaml/presentation" };
        private static readonly string[] RuntimeNamespaces = { "System.Windows.Controls", "System.Windows.Shapes", "System.Windows.Documents" };

        public static object Load(string xaml) { return Create(XElement.Parse(xaml)); }

        /// <summary>Fills component from the XAML embedded in its assembly at "/Assembly;component/Path".</summary>
        internal static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString.Split(new[] { ";component/" }, 2, StringSplitOptions.None)[1];
            using (Stream stream = component.GetType().Assembly.GetManifestResourceStream(path))
            {
                if (stream == null) throw new IOException("No XAML resource " + resourceLocator);
                Fill(component, XElement.Load(stream));
            }
        }

        private static object Create(XElement element)
        {
            string ns = element.Name.NamespaceName;
            Type type = ns.StartsWith("clr-namespace:")
                ? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(ns.Substring(14).Split(';')[0] + "." + element.Name.LocalName)).FirstOrDefault(t => t != null)
                : Presentation.Contains(ns) ? RuntimeNamespaces.Select(n => typeof(XamlReader).Assembly.GetType(n + "." + element.Name.LocalName)).FirstOrDefault(t => t != null) : null;
            if (type == null || type.IsAbstract) throw new XamlParseException("Unknown element " + element.Name);
            object o = Activator.CreateInstance(type);
            Fill(o, element);
            return o;
        }

        /// <summary>Sets the attributes that name a public property and adds the child elements; attached
        /// attributes (Canvas.Top), attributes with no such property and property elements are passed over.</summary>
        private static void Fill(object o, XElement element)
        {
            foreach (XAttribute a in element.Attributes())
            {
                if (a.Name == X + "Name") ((FrameworkElement)o).Name = a.Value;
                if (a.IsNamespaceDeclaration || a.Name.Namespace != XNamespace.None || a.Name.LocalName.Contains('.')) continue;
                PropertyInfo p = o.GetType().GetProperty(a.Name.LocalName);
                if (p != null && p.SetMethod != null && p.SetMethod.IsPublic) p.SetValue(o, Convert(a.Value, p.PropertyType));
            }
            foreach (XElement child in element.Elements())
                if (!child.Name.LocalName.Contains('.')) ((FrameworkElement)o).AddContent(Create(child));
        }

        private static object Convert(string value, Type type)
        {
            CultureInfo invariant = CultureInfo.InvariantCulture;
            if (type == typeof(string) || type == typeof(object)) return value;
            if (type == typeof(double)) return value == "Auto" ? double.NaN : double.Parse(value, invariant);
            if (type == typeof(int)) return int.Parse(value, invariant);
            if (type == typeof(bool)) return bool.Parse(value);
            if (type.IsEnum) return Enum.Parse(type, value);
            if (type == typeof(Uri)) return new Uri(value, UriKind.RelativeOrAbsolute);
            if (type == typeof(ImageSource)) return new BitmapImage(new Uri(value, UriKind.RelativeOrAbsolute));
            if (type == typeof(Thickness))
            {
                double[] n = value.Split(',').Select(s => double.Parse(s.Trim(), invariant)).ToArray();
                return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1], n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
            }
            if (type == typeof(Brush))
            {
                string hex = value.TrimStart('#');
                // Only hexadecimal colours are read here, six digits with alpha FF put in front or
                // eight with their own alpha, so a named colour such as Red throws a
                // FormatException, where Silverlight's XAML parser accepts named colours for a
                // Brush.
                uint c = uint.Parse(hex.Length == 6 ? "FF" + hex : hex, NumberStyles.HexNumber);
                return new SolidColorBrush(Color.FromArgb((byte)(c >> 24), (byte)(c >> 16), (byte)(c >> 8), (byte)c));
            }
            // Named values such as Cursors.Hand or FontWeights.Bold
            Type names = type.Assembly.GetType(type.FullName + "s");
            MemberInfo named = names == null ? null : names.GetMember(value, BindingFlags.Public | BindingFlags.Static).FirstOrDefault();
            if (named is PropertyInfo) return ((PropertyInfo)named).GetValue(null);
            if (named is FieldInfo) return ((FieldInfo)named).GetValue(null);
            return Activator.CreateInstance(type, value);
        }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message) { }
    }
}
