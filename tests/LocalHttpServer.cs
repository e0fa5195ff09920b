using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A plain HTTP/1.1 listener on 127.0.0.1 (free port) for tests standing in for an outside
    /// service. It takes the request target as sent (Mono's HttpListener refuses targets with
    /// percent-escapes that are not UTF-8, such as GB2312 text) and answers each request with
    /// what the handler returns for (target, body).
    /// </summary>
    public sealed class LocalHttpServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose a free port; Url reads back the one it chose.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly Func<string, string, string> handler;

        public LocalHttpServer(Func<string, string, string> handler)
        {
            this.handler = handler;
            listener.Start();
            // A background thread does not keep the test process alive. It answers one request at
            // a time.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port; } }

        /// <summary>A port on 127.0.0.1 free at the time of asking.</summary>
        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    // One request per connection; the answer says Connection: close and the client
                    // is disposed after it.
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        // The head is read byte by byte so no byte of the body is taken with it.
                        string head = ReadHead(stream);
                        int length = 0;
                        foreach (string line in head.Split(new string[] { "\r\n" }, StringSplitOptions.None))
                        {
                            if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            {
                                // 15 is the length of "Content-Length:". Without that header the
                                // body is empty.
                                length = int.Parse(line.Substring(15).Trim());
                            }
                        }
                        byte[] body = new byte[length];
                        // Read may return fewer bytes than asked, so it is repeated until the body
                        // is complete.
                        for (int read = 0; read < length; )
                        {
                            read += stream.Read(body, read, length - read);
                        }
                        // The request line is "METHOD target VERSION"; the target is kept exactly
                        // as sent, percent-escapes included.
                        string target = head.Split(' ')[1];
                        byte[] answer = Encoding.UTF8.GetBytes(handler(target, Encoding.UTF8.GetString(body)));
                        // Content-Length counts the UTF-8 bytes of the answer, not its characters.
                        byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + answer.Length + "\r\nConnection: close\r\n\r\n");
                        stream.Write(header, 0, header.Length);
                        stream.Write(answer, 0, answer.Length);
                    }
                }
            }
            catch (Exception)
            {
                // listener stopped
            }
        }

        static string ReadHead(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0) break;
                // Each byte becomes one char, so non-ASCII bytes pass through without any
                // decoding.
                head.Append((char)b);
            }
            return head.ToString();
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }

    /// <summary>An SMTP server on 127.0.0.1 (free port) that keeps each mail's decoded body by recipient.</summary>
    public sealed class SmtpReceiver : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// One entry per recipient, so a later mail replaces an earlier one.
        /// </summary>
        readonly Dictionary<string, string> mails = new Dictionary<string, string>();

        public SmtpReceiver()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        /// <summary>The body of the last mail to the address, "" when none came.</summary>
        public string To(string address)
        {
            // The serving thread writes the dictionary, so reads take the same lock.
            lock (mails) return mails.ContainsKey(address) ? mails[address] : "";
        }

        void Serve()
        {
            try
            {
                while (true)
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        StreamReader r = new StreamReader(client.GetStream());
                        // SMTP lines end in CRLF. AutoFlush sends each reply before the next
                        // command is read.
                        StreamWriter w = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                        w.WriteLine("220 test");
                        // Only the last RCPT TO address of a mail is kept.
                        string line, to = null;
                        bool data = false;
                        StringBuilder body = null;
                        while ((line = r.ReadLine()) != null)
                        {
                            if (data && line != ".")
                            {
                                // Header lines are skipped up to the blank line. Body lines are
                                // joined without breaks, which base64 decoding accepts.
                                if (body != null) body.Append(line); else if (line == "") body = new StringBuilder();
                                continue;
                            }
                            if (data)
                            {
                                // A lone "." ends the data. The body is taken as base64 of UTF-8
                                // text.
                                lock (mails) mails[to] = Encoding.UTF8.GetString(Convert.FromBase64String(body.ToString()));
                                data = false;
                                body = null;
                            }
                            else if (line.StartsWith("RCPT TO:")) to = line.Substring(8).Trim('<', '>', ' ');
                            else if (line == "DATA") { data = true; w.WriteLine("354 go on"); continue; }
                            else if (line == "QUIT") { w.WriteLine("221 bye"); break; }
                            // Every other command, and the end of the data, is answered with 250.
                            w.WriteLine("250 ok");
                        }
                    }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
