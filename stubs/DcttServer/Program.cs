// Stand-in for the tool's web server http://dctt.example, which can't be had.
// Usage: dotnet run --project stubs/DcttServer -- PORT FOLDER
// Serves each GET as the file under FOLDER (version.ver, notice.ver, downloads/...), 404 when there is none,
// and appends each POST to /API/*.php as one line (endpoint and decoded fields) to FOLDER/api.log, answering 200.
using System;
using System.IO;
using System.Linq;
using System.Net;

string folder = Path.GetFullPath(args[1]);
HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://+:" + args[0] + "/");
listener.Start();
Console.WriteLine("Serving " + folder + " on port " + args[0]);
while (true)
{
    HttpListenerContext context = listener.GetContext();
    HttpListenerRequest request = context.Request;
    HttpListenerResponse response = context.Response;
    string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
    string file = Path.Combine(folder, path.TrimStart('/'));
    if (request.HttpMethod == "POST" && path.StartsWith("/API/") && path.EndsWith(".php"))
    {
        string body = new StreamReader(request.InputStream, request.ContentEncoding).ReadToEnd();
        var fields = body.Split('&').Select(field => field.Split('=', 2)).Select(pair => WebUtility.UrlDecode(pair[0]) + "=" + WebUtility.UrlDecode(pair[1]));
        File.AppendAllText(Path.Combine(folder, "api.log"), path.Substring(5) + " " + string.Join(" ", fields) + Environment.NewLine);
    }
    else if (request.HttpMethod == "GET" && File.Exists(file))
    {
        byte[] bytes = File.ReadAllBytes(file);
        response.ContentLength64 = bytes.Length;
        response.OutputStream.Write(bytes, 0, bytes.Length);
    }
    else
    {
        response.StatusCode = 404;
    }
    Console.WriteLine(request.HttpMethod + " " + path + " " + response.StatusCode);
    response.Close();
}
