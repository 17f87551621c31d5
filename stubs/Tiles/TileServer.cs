// Stand-in for the internet tile servers of Maps (Google, Yandex, OpenStreetMap, 2GIS, Navitel):
// a small HTTP proxy on 127.0.0.1 that answers every GET with a 256x256 PNG tile drawn for the
// requested URL (plain background and border; no text: libgdiplus' text drawing is not safe beside the UI thread's).
// Point Mono at it with the http_proxy variable (http_proxy=http://127.0.0.1:<Port>).
// It also stands in for the geocoder of the address search (WebRequestAdress: OpenStreetMap Nominatim, /search?format=xml&q=):
// the places come from the text file of addresses it is given, lines "latitude longitude address" (UTF-8), whose
// address holds every word of the query.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;

namespace Stubs
{
    public class TileServer : IDisposable
    {
        /// <summary> Цвет фона тайла </summary>
        public static readonly Color Background = Color.FromArgb(255, 238, 232, 213);

        private TcpListener listener;
        private Thread thread;
        private string addresses;

        public TileServer(int port = 0, string addresses = null)
        {
            this.addresses = addresses;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        /// <summary> Адрес для http_proxy </summary>
        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

        /// <summary> Количество отданных тайлов </summary>
        public int Served;

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(delegate { Answer(client); });
            }
        }

        private void Answer(TcpClient client)
        {
            using (client)
            using (NetworkStream ns = client.GetStream())
            {
                StreamReader reader = new StreamReader(ns, Encoding.ASCII);
                string requestLine = reader.ReadLine() ?? "";
                string line;
                while (!string.IsNullOrEmpty(line = reader.ReadLine())) { }
                string url = requestLine.Split(' ').Length > 1 ? requestLine.Split(' ')[1] : "";
                bool search = url.StartsWith("http") && new Uri(url).AbsolutePath == "/search";
                byte[] body = search ? Encoding.UTF8.GetBytes(Places(url)) : Tile(url);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: " + (search ? "text/xml; charset=utf-8" : "image/png") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                ns.Write(head, 0, head.Length);
                ns.Write(body, 0, body.Length);
                Interlocked.Increment(ref Served);
            }
        }

        /// <summary> Ответ геокодера (format=xml): места из файла адресов, в адресе которых есть все слова запроса q </summary>
        private string Places(string url)
        {
            string q = "";
            foreach (string p in new Uri(url).Query.TrimStart('?').Split('&'))
                if (p.StartsWith("q=")) q = Uri.UnescapeDataString(p.Substring(2).Replace('+', ' '));
            string[] words = q.ToLower().Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><searchresults>");
            foreach (string line in File.Exists(addresses) ? File.ReadAllLines(addresses) : new string[0])
            {
                string[] f = line.Trim().Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 3 && words.Length > 0 && words.All(w => f[2].ToLower().Contains(w)))
                    xml.Append("<place lat=\"" + f[0] + "\" lon=\"" + f[1] + "\" display_name=\"" + SecurityElement.Escape(f[2]) + "\"/>");
            }
            return xml.Append("</searchresults>").ToString();
        }

        /// <summary> Тайл для адреса </summary>
        public static byte[] Tile(string url)
        {
            using (Bitmap bmp = new Bitmap(256, 256))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Background);
                    g.DrawRectangle(Pens.Silver, 0, 0, 255, 255);
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    bmp.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
