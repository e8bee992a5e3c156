// Stand-in for the maker's update web service (UpdateController.UPDATE_WS_URL) and for the
// download server of the update's files and the unpacker (UpdateController.UNPACKER_URL).
// It listens on 127.0.0.1:<port> (plain HTTP/1.1, one request per connection); runs and tests
// reach it through the http_proxy setting, so it takes proxy requests with absolute URIs for any host.
// - A SOAP (RPC/encoded) POST of getVersionInfo(appname) is answered with a TVersionInfo whose
//   client and server parts carry <version> and one URL for each of the <files> named, on the
//   host the request was made to.
// - A GET serves the file of that name from <folder> (the files named and e.g. innounp.exe).
// Usage: UpdateService.exe <port> <version> <folder> <file> [<file> ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;

namespace UpdateService
{
    public static class Program
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace SoapEnc = "http://schemas.xmlsoap.org/soap/encoding/";
        static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        static readonly XNamespace Xsd = "http://www.w3.org/2001/XMLSchema";
        static readonly XNamespace Types = "urn:LibSoftwareVersions";
        static readonly XNamespace Service = "urn:LibSoftwareVersions-SoftUpdateServiceService";

        public static void Main(string[] args)
        {
            string version = args[1], folder = args[2];
            var files = args.Skip(3).ToArray();
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("Listening");
            while (true)
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    try
                    {
                        string method;
                        Uri url;
                        var body = ReadRequest(stream, out method, out url);
                        if (method == "POST")
                            Respond(stream, "200 OK", "text/xml; charset=utf-8", Answer(body, url, version, files));
                        else if (File.Exists(Path.Combine(folder, Path.GetFileName(url.AbsolutePath))))
                            Respond(stream, "200 OK", "application/octet-stream", File.ReadAllBytes(Path.Combine(folder, Path.GetFileName(url.AbsolutePath))));
                        else
                            Respond(stream, "404 Not Found", "text/plain", new byte[0]);
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Reads one HTTP request: its method, its URL (absolute in a proxy request, else made from
        /// the Host header) and its body.
        /// </summary>
        static byte[] ReadRequest(NetworkStream stream, out string method, out Uri url)
        {
            var head = new List<byte>();
            while (head.Count < 4 || Encoding.ASCII.GetString(head.Skip(head.Count - 4).ToArray()) != "\r\n\r\n")
            {
                var b = stream.ReadByte();
                if (b < 0)
                    throw new EndOfStreamException();
                head.Add((byte)b);
            }
            var lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            var headers = lines.Skip(1).Select(l => l.Split(new[] { ':' }, 2)).ToDictionary(h => h[0].Trim().ToLowerInvariant(), h => h[1].Trim());
            var target = lines[0].Split(' ');
            method = target[0];
            url = target[1].StartsWith("http") ? new Uri(target[1]) : new Uri("http://" + headers["host"] + target[1]);
            if (headers.ContainsKey("expect"))
                Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
            var body = new byte[headers.ContainsKey("content-length") ? int.Parse(headers["content-length"]) : 0];
            for (int read = 0, n; read < body.Length; read += n)
                if ((n = stream.Read(body, read, body.Length - read)) == 0)
                    throw new EndOfStreamException();
            return body;
        }

        static void Respond(NetworkStream stream, string status, string contentType, byte[] body)
        {
            Write(stream, string.Format("HTTP/1.1 {0}\r\nContent-Type: {1}\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n", status, contentType, body.Length));
            stream.Write(body, 0, body.Length);
        }

        static void Write(NetworkStream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>The SOAP answer to getVersionInfo(appname).</summary>
        static byte[] Answer(byte[] body, Uri url, string version, string[] files)
        {
            var request = XDocument.Parse(Encoding.UTF8.GetString(body));
            var call = request.Descendants(Soap + "Body").Elements().First();
            if (call.Name != Service + "getVersionInfo")
                throw new NotSupportedException(call.Name.ToString());
            var appname = call.Elements().First(e => e.Name.LocalName == "appname").Value;
            var urls = files.Select(f => new Uri(url, "/update/" + Uri.EscapeDataString(f)).AbsoluteUri).ToArray();

            var envelope = new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", Soap), new XAttribute(XNamespace.Xmlns + "soapenc", SoapEnc),
                new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XAttribute(XNamespace.Xmlns + "xsd", Xsd),
                new XAttribute(XNamespace.Xmlns + "v", Types),
                new XElement(Soap + "Body", new XAttribute(Soap + "encodingStyle", SoapEnc.NamespaceName),
                    new XElement(Service + "getVersionInfoResponse",
                        new XElement("Result", Typed("v:TVersionInfo"),
                            Text("appname", appname),
                            Details("client", version, urls),
                            Details("server", version, urls)))));
            return Encoding.UTF8.GetBytes(new XDocument(new XDeclaration("1.0", "utf-8", null), envelope).ToString());
        }

        static XElement Details(string name, string version, string[] urls)
        {
            return new XElement(name, Typed("v:TVersionDetails"),
                Text("version", version),
                new XElement("files", Typed("soapenc:Array"),
                    new XAttribute(SoapEnc + "arrayType", string.Format("xsd:string[{0}]", urls.Length)),
                    urls.Select(u => Text("item", u))));
        }

        static XElement Text(string name, string value)
        {
            return new XElement(name, Typed("xsd:string"), value);
        }

        static XAttribute Typed(string type)
        {
            return new XAttribute(Xsi + "type", type);
        }
    }
}
