// Stand-in for the internet tile servers of Maps (Google, Yandex, OpenStreetMap, 2GIS, Navitel):
// a small HTTP proxy on 127.0.0.1 that answers every GET with a 256x256 PNG tile drawn for the
// requested URL (plain background and border; no text: libgdiplus' text drawing is not safe beside the UI thread's).
// Point Mono at it with the http_proxy variable (http_proxy=http://127.0.0.1:<Port>).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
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

        public TileServer() : this(0) { }

        public TileServer(int port)
        {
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
                byte[] png = Tile(url);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: image/png\r\nContent-Length: " + png.Length + "\r\nConnection: close\r\n\r\n");
                ns.Write(head, 0, head.Length);
                ns.Write(png, 0, png.Length);
                Interlocked.Increment(ref Served);
            }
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
