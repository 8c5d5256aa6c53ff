// Small working replacement of the site's server: serves the content XML, the media addresses and
// the comment posting that the site's front end asks for, from one data file kept in memory.
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace SiteServer;

public class SiteServer
{
    private readonly HttpListener listener = new HttpListener();
    private readonly string mediaDir;
    // The site's content; null when the data file is empty
    private readonly XElement site;

    /// <summary>Reads dataFile; its media are in media/&lt;id&gt;/ beside it.</summary>
    public SiteServer(string dataFile, string prefix = "http://localhost:80/")
    {
        string text = File.ReadAllText(dataFile);
        site = text.Trim() == "" ? null : XElement.Parse(text);
        mediaDir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(dataFile)), "media");
        listener.Prefixes.Add(prefix);
    }

    public void Start()
    {
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() => listener.Close();

    // One request at a time, so the data needs no lock
    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            // No kept-alive connections, so none is left to a server that tests stop and start again
            context.Response.KeepAlive = false;
            try { Answer(context.Request, context.Response); }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }
    }

    private void Answer(HttpListenerRequest request, HttpListenerResponse response)
    {
        string reply;
        switch (request.Url.AbsolutePath)
        {
            case "/xml.aspx":
                reply = site == null ? "" : site.ToString();
                break;
            case "/get-media-url.aspx":
                reply = string.Join(",", (request.QueryString["nodeId"] ?? "").Split(',').Select(id => MediaUrl(request.Url.Authority, id)));
                break;
            case "/data/blog/post-comment.aspx":
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8, true))
                    reply = PostComment(reader.ReadToEnd());
                break;
            default:
                response.StatusCode = 404;
                return;
        }
        byte[] body = Encoding.UTF8.GetBytes(reply);
        response.ContentType = "text/plain; charset=utf-8";
        response.OutputStream.Write(body);
    }

    /// <summary>The address of the first file in media/&lt;id&gt;/, or "" when there is none.</summary>
    private string MediaUrl(string authority, string id)
    {
        string dir = Path.Combine(mediaDir, id);
        string file = id != "" && id.All(char.IsAsciiDigit) && Directory.Exists(dir) ? Directory.GetFiles(dir).Select(Path.GetFileName).Order().FirstOrDefault() : null;
        return file == null ? "" : "http://" + authority + "/media/" + id + "/" + file;
    }

    /// <summary>Body: nodeId$$$$$name$$$$$email$$$$$headline$$$$$comment. Adds the comment under the blog entry nodeId.</summary>
    private string PostComment(string body)
    {
        string[] f = body.Split("$$$$$");
        if (site == null || f.Length != 5) throw new InvalidDataException("not a comment: " + body);
        XElement entry = site.Descendants("node").First(n => (string)n.Attribute("id") == f[0]);
        int id = site.Descendants("node").Max(n => (int)n.Attribute("id")) + 1;
        entry.Add(new XElement("node",
            new XAttribute("id", id), new XAttribute("nodeName", f[3]), new XAttribute("nodeTypeAlias", "Blog Comment"),
            new XAttribute("createDate", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
            Data("headline", f[3]), Data("bodyText", f[4]), Data("author", f[1]), Data("authorEmail", f[2])));
        return id.ToString();
    }

    private static XElement Data(string alias, string value) => new XElement("data", new XAttribute("alias", alias), value);
}
