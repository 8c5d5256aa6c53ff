// Stand-in for the browser and the Silverlight plug-in: loads an application assembly, starts it,
// runs its UI thread's queue and delivers what a person, or the web page's script, does.
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace SilverlightHost;

/// <summary>A command the host cannot carry out: reported, and the host goes on.</summary>
public class HostException(string message) : Exception(message);

public class Host
{
    public Application App { get; private set; }

    /// <summary>Creates the assembly's Application with Host.Source set to source and raises Startup.</summary>
    public static Host Start(Assembly assembly, Uri source)
    {
        Dispatcher.Current = new Dispatcher();
        HtmlPage.ScriptableObjects.Clear();
        Type type = assembly.GetTypes().First(t => t.IsSubclassOf(typeof(Application)));
        Host host = new Host();
        try { host.App = (Application)Activator.CreateInstance(type); }
        catch (TargetInvocationException ex) { throw ex.InnerException; }
        host.App.Host.Source = source;
        Dispatcher.Invoke(host.App.Start);
        return host;
    }

    /// <summary>Runs queued work until condition holds; false after timeoutMs.</summary>
    public bool RunUntil(Func<bool> condition, int timeoutMs = 10000)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.ElapsedMilliseconds > timeoutMs) return false;
            Dispatcher.Current.RunOne(20);
        }
        return true;
    }

    /// <summary>Runs queued work until nothing has been queued or downloaded for quietMs.</summary>
    public void WaitIdle(int quietMs = 300)
    {
        Stopwatch quiet = Stopwatch.StartNew();
        RunUntil(() => { if (!Dispatcher.Current.Idle) quiet.Restart(); return quiet.ElapsedMilliseconds >= quietMs; });
    }

    public void Stop() => App.Stop();

    public FrameworkElement Find(string name) =>
        ((FrameworkElement)App.RootVisual).FindName(name) as FrameworkElement ?? throw new HostException("no element named " + name);

    /// <summary>Carries out one command line (see the README) on the UI thread.</summary>
    public void Command(string line)
    {
        string[] w = line.Split(' ');
        string Word(int i) => i < w.Length ? w[i] : throw new HostException("missing argument: " + line);
        string Rest(int i) => string.Join(" ", w.Skip(i));
        switch (w[0])
        {
            case "dump":
                Console.Write(Dump());
                break;
            case "click":
                // A click raises only the mouse "up" event, at a default position and with no
                // "down" before it, where a click in the Silverlight plug-in raises
                // MouseLeftButtonDown and then MouseLeftButtonUp at the pointer.
                Deliver(Find(Word(1)), e => e.RaiseMouse("up", new MouseButtonEventArgs()));
                break;
            case "mouse":
                MouseButtonEventArgs args = new MouseButtonEventArgs { position = new Point(Number(Word(3)), Number(Word(4))) };
                Deliver(Find(Word(2)), e => e.RaiseMouse(w[1], args));
                break;
            case "type":
                (Find(Word(1)) as TextBox ?? throw new HostException(w[1] + " is not a TextBox")).Text = Rest(2);
                break;
            case "key":
                KeyEventArgs key = new KeyEventArgs();
                // Any numeric code is sent with Key.Unknown, so 50 arrives as Unknown with
                // PlatformKeyCode 50, where the plug-in reports a key it knows with its Key value,
                // such as D2 for 50.
                if (int.TryParse(Word(2), out int code)) { key.PlatformKeyCode = code; key.Key = Key.Unknown; }
                else key.Key = Enum.TryParse(w[2], out Key named) ? named : throw new HostException("unknown key " + w[2]);
                Deliver(Find(w[1]), e => e.RaiseKeyDown(key));
                break;
            case "resize":
                double width = Number(Word(1)), height = Number(Word(2));
                Dispatcher.Invoke(() => App.Host.Content.Resize(width, height));
                break;
            case "call":
                Call(Word(1), Rest(2));
                break;
            default:
                throw new HostException("unknown command: " + w[0]);
        }
        WaitIdle();
    }

    private static void Deliver(FrameworkElement element, Action<FrameworkElement> action) => Dispatcher.Invoke(() => action(element));

    private static double Number(string s) =>
        double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : throw new HostException("not a number: " + s);

    /// <summary>What the page's script does: calls a [ScriptableMember] of a registered object, arguments split at '|'.</summary>
    private static void Call(string target, string arguments)
    {
        string[] parts = target.Split('.');
        if (parts.Length != 2 || !HtmlPage.ScriptableObjects.TryGetValue(parts[0], out object instance))
            throw new HostException("no scriptable object " + target);
        MethodInfo method = instance.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.IsDefined(typeof(ScriptableMemberAttribute), true))
            ?? throw new HostException("no scriptable member " + target);
        string[] values = arguments.Split('|');
        ParameterInfo[] parameters = method.GetParameters();
        if (values.Length != parameters.Length) throw new HostException(target + " takes " + parameters.Length + " arguments");
        try
        {
            object result = null;
            Dispatcher.Invoke(() => result = method.Invoke(instance, values.Select((v, i) => Convert.ChangeType(v, parameters[i].ParameterType, CultureInfo.InvariantCulture)).ToArray()));
            if (result != null) Console.WriteLine(result);
        }
        catch (TargetInvocationException ex)
        {
            throw new HostException(ex.InnerException.GetType().Name + ": " + ex.InnerException.Message);
        }
    }

    /// <summary>The visual tree from RootVisual, one element a line, with what a person would see.</summary>
    public string Dump()
    {
        StringBuilder sb = new StringBuilder();
        Dump((FrameworkElement)App.RootVisual, "", sb);
        return sb.ToString();
    }

    private static void Dump(FrameworkElement e, string indent, StringBuilder sb)
    {
        CultureInfo c = CultureInfo.InvariantCulture;
        sb.Append(indent).Append(e.GetType().Name);
        if (!string.IsNullOrEmpty(e.Name)) sb.Append(" #").Append(e.Name);
        if (e is TextBlock tb) sb.Append(c, $" \"{tb.Text.Replace("\n", "\\n")}\" {tb.FontFamily.Source} {tb.FontSize}").Append(tb.Foreground is SolidColorBrush b ? " Foreground=" + b.Color : "");
        if (e is TextBox box) sb.Append(" \"").Append(box.Text).Append('"');
        if (e is Image image && image.Source is BitmapImage bitmap) sb.Append(" Source=").Append(bitmap.UriSource);
        if (e is MediaElement media) sb.Append(" Source=").Append(media.Source).Append(' ').Append(media.CurrentState);
        if (e.Visibility == Visibility.Collapsed) sb.Append(" Collapsed");
        if (!double.IsNaN(e.Width)) sb.Append(c, $" Width={e.Width}");
        if (!double.IsNaN(e.Height)) sb.Append(c, $" Height={e.Height}");
        if (!e.Margin.Equals(new Thickness())) sb.Append(" Margin=").Append(e.Margin);
        if (!string.IsNullOrEmpty(Convert.ToString(e.Tag))) sb.Append(" Tag=").Append(e.Tag);
        sb.AppendLine();
        if (e is TextBlock block && (block.Inlines.Count > 1 || block.Inlines.Any(i => Format(i) != "")))
            foreach (Inline inline in block.Inlines)
                sb.Append(indent).Append("  ").AppendLine(inline is Run run ? $"Run \"{run.Text}\"{Format(run)}" : "LineBreak");
        if (e.Visibility == Visibility.Visible)
            foreach (FrameworkElement child in e.LogicalChildren) Dump(child, indent + "  ", sb);
    }

    private static string Format(Inline i) =>
        (i.FontWeight.Equals(FontWeights.Bold) ? " bold" : "") + (i.FontStyle.Equals(FontStyles.Italic) ? " italic" : "") + (i.TextDecorations != null ? " underline" : "") +
        (i.Foreground is SolidColorBrush b ? " Foreground=" + b.Color : "");
}
