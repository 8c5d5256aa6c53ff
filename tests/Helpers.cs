using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using SilverlightHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

/// <summary>Part 002 started by the host against the site server stand-in on http://localhost/.</summary>
public sealed class Site : IDisposable
{
    public static readonly string Root = FindRoot();
    public static readonly string Data = Path.Combine(Root, "tests/data/site.xml");
    private readonly SiteServer.SiteServer server;
    private readonly TextWriter console = Console.Out;
    public readonly StringWriter Output = new StringWriter();
    public readonly Host Host;

    /// <summary>data null: no server runs.</summary>
    public Site(string data = null)
    {
        if (data != null)
        {
            server = new SiteServer.SiteServer(data);
            server.Start();
        }
        Console.SetOut(Output);
        Host = Host.Start(typeof(SilverlightBase.App).Assembly, new Uri("http://localhost/ClientBin/SilverlightBase.xap"));
        Host.WaitIdle();
    }

    public static Site Started() => new Site(Data);

    /// <summary>
    /// Unlike Host.Find, this gives null when no element has the name, which tests use to show an
    /// element is gone.
    /// </summary>
    public T Find<T>(string name) where T : class => (T)((FrameworkElement)Host.App.RootVisual).FindName(name);

    public void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Command(command);
    }

    public void Dispose()
    {
        server?.Stop();
        Console.SetOut(console);
    }

    private static string FindRoot()
    {
        // Walks up from the test binaries until a folder holds SilverlightBase.slnx; if none up to
        // the root does, GetDirectoryName gives null and Path.Combine throws
        // ArgumentNullException.
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "SilverlightBase.slnx"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    /// <summary>A TextBlock's inlines: *bold*, /italic/, _underlined_, a line break as \n.</summary>
    public static string Show(FrameworkElement element)
    {
        TextBlock block = element as TextBlock ?? element.Subtree().OfType<TextBlock>().First();
        return string.Concat(block.Inlines.Select(i =>
        {
            // Any inline that is not a Run, such as a LineBreak, prints as \n.
            if (i is not Run run) return "\n";
            string text = run.TextDecorations != null ? "_" + run.Text + "_" : run.Text;
            text = run.FontStyle.Equals(FontStyles.Italic) ? "/" + text + "/" : text;
            return run.FontWeight.Equals(FontWeights.Bold) ? "*" + text + "*" : text;
        }));
    }
}
