// Stands in for the studio's campaign server (http://campaigns.example/start/), which can't be had here.
// Serves the files of one folder over plain HTTP on 127.0.0.1 only, to GET requests in proxy form
// ("GET http://campaigns.example/start/d.txt HTTP/1.1", as sent through http_proxy) or origin form ("GET /start/d.txt").
// Usage: dotnet run --project stubs/CampaignServer -- <folder> <port>     (port 0 = pick a free port)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class CampaignServer
{
    // Starts serving <folder> in the background; returns the bound port.
    public static int Start(string folder, int port)
    {
        string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Thread accept = new Thread(() => {
            while (true) {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(_ => Serve(client, root));
            }
        });
        accept.IsBackground = true;
        accept.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    static void Serve(TcpClient client, string root)
    {
        try {
            using (client) {
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = 10000;
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string request = reader.ReadLine() ?? "";
                string header;
                while ((header = reader.ReadLine()) != null && header != "") { }   // skip the headers
                string[] parts = request.Split(' ');
                byte[] body = parts.Length == 3 && parts[0] == "GET" ? Find(parts[1], root) : null;
                string status = body != null ? "200 OK" : "404 Not Found";
                if (body == null) body = Encoding.ASCII.GetBytes("not found\n");
                string head = "HTTP/1.1 " + status + "\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(body, 0, body.Length);
                stream.Flush();
            }
        } catch (Exception) {
            // the client went away or timed out; nothing to do
        }
    }

    // The bytes of the file the target names, or null if it is missing or lies outside the folder.
    static byte[] Find(string target, string root)
    {
        try {
            int scheme = target.IndexOf("://");
            if (scheme >= 0) {   // proxy form: drop scheme and host
                int slash = target.IndexOf('/', scheme + 3);
                target = slash < 0 ? "/" : target.Substring(slash);
            }
            int cut = target.IndexOfAny(new char[] { '?', '#' });
            if (cut >= 0) target = target.Substring(0, cut);
            string relative = Uri.UnescapeDataString(target).TrimStart('/');
            string full = Path.GetFullPath(Path.Combine(root, relative));
            if (!full.StartsWith(root, StringComparison.Ordinal) || !File.Exists(full)) return null;
            return File.ReadAllBytes(full);
        } catch (Exception) {
            return null;
        }
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        string folder = args.Length > 0 ? args[0] : ".";
        int port = args.Length > 1 ? int.Parse(args[1]) : 0;
        int bound = CampaignServer.Start(folder, port);
        Console.WriteLine("listening on 127.0.0.1:" + bound);
        Console.Out.Flush();
        Thread.Sleep(Timeout.Infinite);
    }
}
