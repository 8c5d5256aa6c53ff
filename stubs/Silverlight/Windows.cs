// Stand-in for the Silverlight 2 runtime (namespace System.Windows): elements, the application and
// its host. Nothing is drawn; sizes are worked out from what the elements hold (see ActualHeight).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
    public enum TextWrapping { Wrap = 1, NoWrap = 2 }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength) { }
        public Thickness(double left, double top, double right, double bottom) : this() { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
        public override string ToString() { return string.Join(",", new[] { Left, Top, Right, Bottom }.Select(v => v.ToString(CultureInfo.InvariantCulture))); }
    }

    public struct Point
    {
        public Point(double x, double y) : this() { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct FontWeight { internal string name; public override string ToString() { return name; } }
    public static class FontWeights
    {
        public static FontWeight Normal { get { return new FontWeight { name = "Normal" }; } }
        public static FontWeight Bold { get { return new FontWeight { name = "Bold" }; } }
    }
    public struct FontStyle { internal string name; public override string ToString() { return name; } }
    public static class FontStyles
    {
        public static FontStyle Normal { get { return new FontStyle { name = "Normal" }; } }
        public static FontStyle Italic { get { return new FontStyle { name = "Italic" }; } }
    }
    public sealed class TextDecorationCollection { internal TextDecorationCollection() { } }
    public static class TextDecorations { public static readonly TextDecorationCollection Underline = new TextDecorationCollection(); }

    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
    public sealed class StartupEventArgs : EventArgs { }
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);
    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled) { ExceptionObject = ex; Handled = handled; }
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public abstract class DependencyObject
    {
        public Dispatcher Dispatcher { get { return Dispatcher.Current; } }
    }

    public abstract class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        public Transform RenderTransform { get; set; }
        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event MouseEventHandler MouseMove;
        public event KeyEventHandler KeyDown;
        /// <summary>
        /// CaptureMouse always succeeds here, while Silverlight can refuse capture and return
        /// false.
        /// </summary>
        public bool CaptureMouse() { return true; }
        public void ReleaseMouseCapture() { }
        // Sizes are worked out whenever they are read, so there is nothing to bring up to date.
        public void UpdateLayout() { }

        /// <summary>Delivers the mouse action "down", "move" or "up" to this element's handlers.</summary>
        internal void RaiseMouse(string action, MouseButtonEventArgs e)
        {
            if (action == "move") { if (MouseMove != null) MouseMove(this, e); return; }
            MouseButtonEventHandler handler = action == "down" ? MouseLeftButtonDown : action == "up" ? MouseLeftButtonUp : null;
            if (handler != null) handler(this, e);
        }
        internal void RaiseKeyDown(KeyEventArgs e) { if (KeyDown != null) KeyDown(this, e); }
    }

    public abstract class FrameworkElement : UIElement
    {
        internal double? fontSize;
        internal FontFamily fontFamily;
        internal UIElement content;

        protected FrameworkElement() { Width = double.NaN; Height = double.NaN; HorizontalAlignment = HorizontalAlignment.Stretch; VerticalAlignment = VerticalAlignment.Stretch; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double MinHeight { get; set; }
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public Cursor Cursor { get; set; }
        public DependencyObject Parent { get; internal set; }
        public event RoutedEventHandler Loaded;

        /// <summary>
        /// The width is the explicit Width or 0, never a width laid out from the parent or the
        /// content as Silverlight gives it.
        /// </summary>
        public double ActualWidth { get { return Visibility == Visibility.Collapsed || double.IsNaN(Width) ? 0 : Width; } }
        /// <summary>The explicit Height, else what the content needs (at least MinHeight); 0 when collapsed.</summary>
        public double ActualHeight
        {
            get { return Visibility == Visibility.Collapsed ? 0 : !double.IsNaN(Height) ? Height : Math.Max(MinHeight, MeasureHeight()); }
        }

        /// <summary>Like Silverlight, which merges the names of loaded XAML into the tree it joins, the whole tree is searched.</summary>
        public object FindName(string name) { return Top().Subtree().FirstOrDefault(e => e.Name == name); }

        private FrameworkElement Top()
        {
            FrameworkElement top = this;
            while (top.Parent is FrameworkElement) top = (FrameworkElement)top.Parent;
            return top;
        }

        internal virtual IEnumerable<FrameworkElement> LogicalChildren { get { return content == null ? new FrameworkElement[0] : new[] { (FrameworkElement)content }; } }
        internal IEnumerable<FrameworkElement> Subtree() { return new[] { this }.Concat(LogicalChildren.SelectMany(c => c.Subtree())); }

        /// <summary>The largest visible child's height plus its vertical margins.</summary>
        internal virtual double MeasureHeight()
        {
            return LogicalChildren.Where(c => c.Visibility == Visibility.Visible).Select(c => c.ActualHeight + c.Margin.Top + c.Margin.Bottom).DefaultIfEmpty(0).Max();
        }

        /// <summary>Takes a child given as XAML content.</summary>
        internal virtual void AddContent(object child) { SetContent((UIElement)child); }

        internal void SetContent(UIElement value)
        {
            if (content != null) ((FrameworkElement)content).Parent = null;
            content = null;
            if (value != null) Adopt(value);
            content = value;
        }

        /// <summary>Makes this element the child's parent; once the child is in the application's tree, Loaded is queued for it and its descendants.</summary>
        internal void Adopt(UIElement child)
        {
            FrameworkElement element = (FrameworkElement)child;
            if (element.Parent != null) throw new InvalidOperationException("Element is already the child of another element.");
            element.Parent = this;
            if (Application.Current != null && Top() == Application.Current.RootVisual) element.QueueLoaded();
        }

        internal void QueueLoaded()
        {
            foreach (FrameworkElement e in Subtree())
            {
                FrameworkElement loaded = e;
                Dispatcher.BeginInvoke(() => { if (loaded.Loaded != null) loaded.Loaded(loaded, new RoutedEventArgs()); });
            }
        }

        // Font family and size are inherited from the nearest ancestor that sets them.
        internal double InheritedFontSize()
        {
            for (FrameworkElement e = this; e != null; e = e.Parent as FrameworkElement) if (e.fontSize != null) return e.fontSize.Value;
            return 11;
        }
        internal FontFamily InheritedFontFamily()
        {
            for (FrameworkElement e = this; e != null; e = e.Parent as FrameworkElement) if (e.fontFamily != null) return e.fontFamily;
            return new FontFamily("Portable User Interface");
        }
        /// <summary>The width text wraps at: this element's or the nearest ancestor's explicit Width.</summary>
        internal double WrapWidth()
        {
            for (FrameworkElement e = this; e != null; e = e.Parent as FrameworkElement) if (!double.IsNaN(e.Width)) return e.Width;
            return double.NaN;
        }
    }

    public class Application
    {
        private UIElement rootVisual;

        public Application() { Current = this; Host = new SilverlightHost(); }
        public static Application Current { get; private set; }
        public SilverlightHost Host { get; private set; }
        public UIElement RootVisual
        {
            get { return rootVisual; }
            set { rootVisual = value; ((FrameworkElement)value).QueueLoaded(); }
        }
        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator) { XamlReader.LoadComponent(component, resourceLocator); }

        internal void Start() { if (Startup != null) Startup(this, new StartupEventArgs()); }
        internal void Stop() { if (Exit != null) Exit(this, EventArgs.Empty); }
        /// <summary>Raises UnhandledException; true when a handler marked the exception handled.</summary>
        internal bool Report(Exception ex)
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs(ex, false);
            if (UnhandledException != null) UnhandledException(this, e);
            return e.Handled;
        }
    }
}

namespace System.Windows.Interop
{
    public sealed class SilverlightHost
    {
        internal SilverlightHost() { Content = new Content(); }
        /// <summary>The address the application was loaded from.</summary>
        public Uri Source { get; internal set; }
        public Content Content { get; private set; }
    }

    public sealed class Content
    {
        /// <summary>
        /// The plug-in area is fixed at 1024 by 768 until the host calls Resize, while in
        /// Silverlight these follow the plug-in's size on the page.
        /// </summary>
        internal Content() { ActualWidth = 1024; ActualHeight = 768; }
        public double ActualWidth { get; private set; }
        public double ActualHeight { get; private set; }
        public event EventHandler Resized;
        internal void Resize(double width, double height)
        {
            ActualWidth = width;
            ActualHeight = height;
            if (Resized != null) Resized(this, EventArgs.Empty);
        }
    }
}
