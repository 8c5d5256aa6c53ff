// Stand-in for the Silverlight 2 runtime's media, input and threading types (System.Windows.Media,
// System.Windows.Input, System.Windows.Threading), plus one empty placeholder type for each
// namespace that the project's files only import.
using System.Collections.Concurrent;
using System.Windows.Media;

namespace System.Windows.Media
{
    public class FontFamily
    {
        public FontFamily(string familyName) { Source = familyName; }
        public string Source { get; private set; }
    }

    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public static Color FromArgb(byte a, byte r, byte g, byte b) { return new Color { A = a, R = r, G = g, B = b }; }
        public override string ToString() { return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B); }
    }

    public abstract class Brush : DependencyObject { }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public abstract class Transform : DependencyObject { }

    public sealed class RotateTransform : Transform
    {
        public double Angle { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }

    public abstract class ImageSource : DependencyObject { }
}

namespace System.Windows.Media.Imaging
{
    public sealed class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource) { UriSource = uriSource; }
        public Uri UriSource { get; set; }
    }
}

namespace System.Windows.Input
{
    public sealed class Cursor
    {
        private readonly string name;
        internal Cursor(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public static class Cursors { public static readonly Cursor Hand = new Cursor("Hand"); }

    public enum Key { None = 0, Enter = 3, Unknown = 255 }

    public class MouseEventArgs : RoutedEventArgs
    {
        internal Point position;
        /// <summary>The host gives one position; it is returned whatever element it is asked relative to.</summary>
        public Point GetPosition(UIElement relativeTo) { return position; }
    }
    public sealed class MouseButtonEventArgs : MouseEventArgs { }
    public sealed class KeyEventArgs : RoutedEventArgs
    {
        public Key Key { get; internal set; }
        public int PlatformKeyCode { get; internal set; }
    }
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
}

namespace System.Windows.Threading
{
    public sealed class DispatcherOperation { internal DispatcherOperation() { } }

    /// <summary>The one UI thread's work queue; the host runs it.</summary>
    public sealed class Dispatcher
    {
        internal static Dispatcher Current;
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        // Downloads under way, whose completion will be queued
        internal int pending;

        public DispatcherOperation BeginInvoke(Action a)
        {
            queue.Add(a);
            return new DispatcherOperation();
        }

        internal bool Idle { get { return queue.Count == 0 && pending == 0; } }

        /// <summary>Runs the next queued work, waiting up to timeoutMs for some; false when none came.</summary>
        internal bool RunOne(int timeoutMs)
        {
            Action a;
            if (!queue.TryTake(out a, timeoutMs)) return false;
            Invoke(a);
            return true;
        }

        /// <summary>Runs work on the UI thread; what it throws goes to Application.UnhandledException and, unless handled there, on to the host.</summary>
        internal static void Invoke(Action a)
        {
            try { a(); }
            catch (Exception ex) { if (!Application.Current.Report(ex)) throw; }
        }
    }
}

// Namespaces the project's files import without using a type from them.
namespace System.Windows.Ink { public sealed class Stroke { } }
namespace System.Windows.Media.Animation { public sealed class Storyboard { } }
namespace System.Windows.Automation { public static class AutomationProperties { } }
