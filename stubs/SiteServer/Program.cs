// Small working replacement of the site's server, as a console program:
//   SiteServer [data.xml]   (default: site.xml beside this program's source)
// listens on http://localhost:80/ until it is stopped.
string data = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "../../../site.xml");
SiteServer.SiteServer server = new SiteServer.SiteServer(data);
server.Start();
Console.Error.WriteLine("site server: http://localhost/ with " + Path.GetFullPath(data));
Thread.Sleep(Timeout.Infinite);
