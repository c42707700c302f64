// Stand-in for the time server that the free-gem panel asks: an HTTP server on 127.0.0.1 (a free
// port) whose replies carry the Date header, read from Clock (UTC).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class TimeServer : IDisposable
{
    readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);

    public Func<DateTime> Clock = () => DateTime.UtcNow;

    public TimeServer()
    {
        m_Listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public string Url { get { return "http://127.0.0.1:" + ((IPEndPoint)m_Listener.LocalEndpoint).Port + "/"; } }

    void Serve()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = m_Listener.AcceptTcpClient();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nDate: " + Clock().ToString("r") + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
                }
            }
            catch (IOException) { }
        }
    }

    public void Dispose() { m_Listener.Stop(); }
}
