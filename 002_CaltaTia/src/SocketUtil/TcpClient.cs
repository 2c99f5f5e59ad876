/*
 * Client side of a request/answer exchange: SendAndReceive connects to host:port (waiting at most
 * timeout seconds), sends the bytes and returns what comes back, waiting up to timeout seconds
 * for the first block and taking what follows within 100 ms. It returns null when nothing came
 * back; an error also returns null and is kept in LastException. Without keepAlive the connection
 * is closed after each exchange.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace CaltaTia.SocketUtil
{
    public class TcpClient
    {
        private string host;
        private int port;
        private int timeout;
        private bool keepAlive;
        private Socket socket;

        /// <param name="host">服务器地址</param>
        /// <param name="port">服务器端口</param>
        /// <param name="timeout">连接和接收的超时，秒</param>
        /// <param name="keepAlive">收发后是否保持连接</param>
        public TcpClient(string host, int port, int timeout, bool keepAlive)
        {
            this.host = host;
            this.port = port;
            this.timeout = timeout;
            this.keepAlive = keepAlive;
        }

        private Exception lastException;
        /// <summary>
        /// 最近一次收发的错误，没有出错时为null
        /// </summary>
        public Exception LastException
        {
            get { return lastException; }
        }

        public byte[] SendAndReceive(byte[] data)
        {
            lastException = null;
            try
            {
                if (socket == null || !socket.Connected)
                {
                    Close();
                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    IAsyncResult ar = socket.BeginConnect(host, port, null, null);
                    if (!ar.AsyncWaitHandle.WaitOne(timeout * 1000))
                        throw new TimeoutException(string.Format("连接{0}:{1}超时", host, port));
                    socket.EndConnect(ar);
                }
                socket.Send(data);
                socket.ReceiveTimeout = timeout * 1000;
                MemoryStream stream = new MemoryStream();
                byte[] buffer = new byte[8192];
                int count = socket.Receive(buffer);
                while (count > 0)
                {
                    stream.Write(buffer, 0, count);
                    if (!socket.Poll(100000, SelectMode.SelectRead))
                        break;
                    count = socket.Receive(buffer);
                }
                return stream.Length > 0 ? stream.ToArray() : null;
            }
            catch (Exception ex)
            {
                lastException = ex;
                Close();
                return null;
            }
            finally
            {
                if (!keepAlive)
                    Close();
            }
        }

        private void Close()
        {
            if (socket != null)
                socket.Close();
            socket = null;
        }
    }
}
