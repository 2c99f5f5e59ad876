/*
 * Listens on ip:port and accepts connections, up to maxsockets at once (one more is closed at
 * once). Each accepted socket is handed on as a T in TcpSocket and raised with Connected; the
 * handler Starts it. When a connection ends it is dropped and DisConnect is raised. Stop closes
 * the listener and every open connection.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace CaltaTia.SocketUtil
{
    public class TcpService<T> where T : IDataTransmit, new()
    {
        private int port;
        private int maxsockets;
        private string ip;
        private Socket listener;
        private List<T> clients = new List<T>();

        /// <summary>
        /// 有连接接入事件
        /// </summary>
        public event NetEventHandler Connected;

        /// <summary>
        /// 连接断开事件
        /// </summary>
        public event NetEventHandler DisConnect;

        public TcpService(int port, int maxsockets, string ip)
        {
            this.port = port;
            this.maxsockets = maxsockets;
            this.ip = ip;
        }

        public void Start()
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.Bind(new IPEndPoint(IPAddress.Parse(ip), port));
            socket.Listen(100);
            listener = socket;
            socket.BeginAccept(new AsyncCallback(AcceptCallback), socket);
        }

        public void Stop()
        {
            Socket socket = listener;
            listener = null;
            if (socket != null)
                socket.Close();
            T[] list;
            lock (clients)
            {
                list = clients.ToArray();
            }
            foreach (T client in list)
                client.Stop();
        }

        private void AcceptCallback(IAsyncResult ar)
        {
            Socket socket = (Socket)ar.AsyncState;
            Socket accepted = null;
            try
            {
                accepted = socket.EndAccept(ar);
            }
            catch (Exception)
            {
            }
            if (listener != socket)
            {
                //已停止监听
                if (accepted != null)
                    accepted.Close();
                return;
            }
            try
            {
                socket.BeginAccept(new AsyncCallback(AcceptCallback), socket);
            }
            catch (Exception)
            {
            }
            if (accepted == null)
                return;
            T client = new T();
            client.TcpSocket = accepted;
            lock (clients)
            {
                if (clients.Count >= maxsockets)
                {
                    //超过最大连接数
                    accepted.Close();
                    return;
                }
                clients.Add(client);
            }
            client.DisConnected += new NetEventHandler(client_DisConnected);
            if (Connected != null)
                Connected(client, new NetEventArgs(client.RemoteEndPoint));
        }

        private void client_DisConnected(IDataTransmit sender, NetEventArgs e)
        {
            lock (clients)
            {
                clients.Remove((T)sender);
            }
            if (DisConnect != null)
                DisConnect(sender, e);
        }
    }
}
