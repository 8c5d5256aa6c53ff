// Stand-in for the browser and the Silverlight plug-in, as a console program:
//   SilverlightHost <app.dll> [source-address]
// then one command a line on standard input (see the README).
using System.Reflection;
using SilverlightHost;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: SilverlightHost <app.dll> [source-address]");
    return 2;
}
string source = args.Length > 1 ? args[1] : "http://localhost/ClientBin/" + Path.GetFileNameWithoutExtension(args[0]) + ".xap";
try
{
    Host host = Host.Start(Assembly.LoadFrom(Path.GetFullPath(args[0])), new Uri(source));
    host.WaitIdle();
    string line;
    while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
    {
        if (line.Trim() == "") continue;
        try { host.Command(line.Trim()); }
        catch (HostException ex) { Console.WriteLine("error: " + ex.Message); }
    }
    host.Stop();
    return 0;
}
catch (Exception ex)
{
    Console.WriteLine("stopped by an unhandled error: " + ex);
    return 1;
}
