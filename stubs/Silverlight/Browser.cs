// Stand-in for the browser that hosts the Silverlight plug-in, as the runtime exposes it
// (System.Windows.Browser), and for the runtime's own WebClient (System.Net). What the page is
// asked to do is printed, one line each; innerHTML is parsed by HtmlAgilityPack.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using HtmlAgilityPack;

namespace System.Windows.Browser
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public sealed class ScriptableMemberAttribute : Attribute { }

    public static class HtmlPage
    {
        // Objects registered for the web page's script, by script name
        internal static readonly Dictionary<string, object> ScriptableObjects = new Dictionary<string, object>();
        private static readonly HtmlWindow window = new HtmlWindow();
        private static readonly HtmlDocument document = new HtmlDocument();
        public static HtmlWindow Window { get { return window; } }
        public static HtmlDocument Document { get { return document; } }
        public static void RegisterScriptableObject(string scriptKey, object instance) { ScriptableObjects[scriptKey] = instance; }
    }

    public class ScriptObject
    {
        /// <summary>
        /// Every window and document property reads as null in this stub, where Silverlight reads
        /// it from the browser's script object.
        /// </summary>
        public virtual object GetProperty(string name) { return null; }
        public virtual void SetProperty(string name, object value) { throw new NotSupportedException(name); }
    }

    public sealed class HtmlWindow : ScriptObject
    {
        internal HtmlWindow() { }
        /// <summary>
        /// Navigate and Eval only print what they were asked to do, while Silverlight navigates the
        /// browser and runs the script, returning its result.
        /// </summary>
        public void Navigate(Uri navigateToUri, string target) { Console.WriteLine("navigate " + navigateToUri + " " + target); }
        public object Eval(string code) { Console.WriteLine("eval " + code.Replace("\r", "\\r").Replace("\n", "\\n")); return null; }
    }

    public sealed class HtmlDocument : ScriptObject
    {
        internal HtmlDocument() { }
        public HtmlElement CreateElement(string tagName) { return new HtmlElement(new HtmlAgilityPack.HtmlDocument().CreateElement(tagName)); }
    }

    /// <summary>A DOM node, named the way a browser names its properties (childNodes, nodeType, nodeName, nodeValue, innerHTML).</summary>
    public sealed class HtmlElement : ScriptObject
    {
        private readonly HtmlNode node;
        internal HtmlElement(HtmlNode node) { this.node = node; }

        public override object GetProperty(string name)
        {
            bool element = node.NodeType == HtmlNodeType.Element;
            switch (name)
            {
                case "innerHTML": return node.InnerHtml;
                case "childNodes": return new ScriptObjectCollection(node.ChildNodes.Select(n => new HtmlElement(n)));
                case "nodeType": return element ? 1.0 : node.NodeType == HtmlNodeType.Text ? 3.0 : 8.0;
                case "nodeName": return element ? node.Name.ToUpperInvariant() : node.Name;
                case "nodeValue": return element ? null : HtmlEntity.DeEntitize(node.InnerText);
                default: return null;
            }
        }

        public override void SetProperty(string name, object value)
        {
            // A property other than innerHTML throws here, while Silverlight sets any property on
            // the DOM node.
            if (name != "innerHTML") base.SetProperty(name, value);
            node.InnerHtml = (string)value;
        }
    }

    public sealed class ScriptObjectCollection : ScriptObject, IEnumerable<ScriptObject>
    {
        private readonly List<ScriptObject> items;
        internal ScriptObjectCollection(IEnumerable<ScriptObject> items) { this.items = items.ToList(); }
        public int Count { get { return items.Count; } }
        public ScriptObject this[int index] { get { return items[index]; } }
        public IEnumerator<ScriptObject> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace System.Net
{
    public delegate void DownloadStringCompletedEventHandler(object sender, DownloadStringCompletedEventArgs e);

    public class DownloadStringCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly string result;
        internal DownloadStringCompletedEventArgs(string result, Exception error) : base(error, false, null) { this.result = result; }
        public string Result { get { RaiseExceptionIfNecessary(); return result; } }
    }

    /// <summary>Silverlight's WebClient: a relative address is resolved against the address the
    /// application came from; the answer is raised on the UI thread.</summary>
    public class WebClient
    {
        private static readonly HttpClient http = new HttpClient();
        public event DownloadStringCompletedEventHandler DownloadStringCompleted;

        public void DownloadStringAsync(Uri address)
        {
            Uri absolute = address.IsAbsoluteUri ? address : new Uri(Application.Current.Host.Source, address);
            Dispatcher dispatcher = Dispatcher.Current;
            Interlocked.Increment(ref dispatcher.pending);
            http.GetStringAsync(absolute).ContinueWith(t =>
            {
                // A failed download reports the HttpClient's exception as the error, where
                // Silverlight's WebClient reports a WebException.
                DownloadStringCompletedEventArgs e = new DownloadStringCompletedEventArgs(t.IsFaulted ? null : t.Result, t.IsFaulted ? t.Exception.InnerException : null);
                dispatcher.BeginInvoke(() => { if (DownloadStringCompleted != null) DownloadStringCompleted(this, e); });
                Interlocked.Decrement(ref dispatcher.pending);
            });
        }
    }
}
