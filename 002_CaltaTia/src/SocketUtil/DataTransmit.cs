/*
 * One TCP connection over the socket set in TcpSocket. Start raises ConnectSucceed (or ConnectFail
 * when the socket is not connected) and begins receiving: every block received comes with
 * ReceiveData, its bytes in NetEventArgs.EventArg. When the other side closes, a receive or send
 * fails, or Stop is called, the socket is closed and DisConnected is raised once.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CaltaTia.SocketUtil
{
    /// <summary>
    /// Wraps one accepted or connected socket, reporting its life and its data only through the
    /// four events.
    /// </summary>
    public class DataTransmit : IDataTransmit
    {
        private Socket tcpSocket;
        private EndPoint remoteEndPoint;
        /// <summary>
        /// Every receive reuses this buffer; only one receive is outstanding at a time, and its
        /// bytes are copied out before the next one starts.
        /// </summary>
        private byte[] buffer = new byte[8192];

        public event NetEventHandler DisConnected;
        public event NetEventHandler ReceiveData;
        public event NetEventHandler ConnectSucceed;
        public event NetEventHandler ConnectFail;

        public Socket TcpSocket
        {
            get { return tcpSocket; }
            set
            {
                // The remote end point is taken only from a connected socket and is not cleared
                // later, so DisConnected can still report it after the socket is closed.
                tcpSocket = value;
                //断开后仍要能取到远程终端
                if (value != null && value.Connected)
                    remoteEndPoint = value.RemoteEndPoint;
            }
        }

        public EndPoint RemoteEndPoint
        {
            get { return remoteEndPoint; }
        }

        public bool Connected
        {
            get { return tcpSocket != null && tcpSocket.Connected; }
        }

        public void Start()
        {
            // A local copy is used because Stop may set tcpSocket to null from another thread at
            // any moment.
            Socket socket = tcpSocket;
            if (socket == null || !socket.Connected)
            {
                if (ConnectFail != null)
                    ConnectFail(this, new NetEventArgs(remoteEndPoint));
                return;
            }
            if (ConnectSucceed != null)
                ConnectSucceed(this, new NetEventArgs(remoteEndPoint));
            BeginReceive(socket);
        }

        public void Stop()
        {
            // Stop can be reached from a failed send, from the receive callback and from the owner
            // at once; only the caller that swaps out the non-null socket goes on, so DisConnected
            // is raised once.
            Socket socket = Interlocked.Exchange(ref tcpSocket, null);
            if (socket == null)
                return;
            try
            {
                // Shutdown can throw when the connection is already broken; that is ignored so
                // that Close and the event still happen.
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
            socket.Close();
            if (DisConnected != null)
                DisConnected(this, new NetEventArgs(remoteEndPoint));
        }

        public bool Send(string text)
        {
            return Send(Encoding.Default.GetBytes(text));
        }

        public bool Send(byte[] bin)
        {
            Socket socket = tcpSocket;
            if (socket == null)
                return false;
            try
            {
                // A failed send stops the whole connection, raising DisConnected before false is
                // returned; with no socket it returns false and raises nothing.
                socket.Send(bin);
                return true;
            }
            catch (Exception)
            {
                Stop();
                return false;
            }
        }

        private void BeginReceive(Socket socket)
        {
            try
            {
                // The socket is passed as the state, so the callback ends the receive on the
                // socket that began it even after Stop has nulled tcpSocket.
                socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), socket);
            }
            catch (Exception)
            {
                Stop();
            }
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            int count = 0;
            try
            {
                // An exception here, such as one from a socket that Stop has closed, leaves count
                // at 0 and is handled like the other side closing.
                count = ((Socket)ar.AsyncState).EndReceive(ar);
            }
            catch (Exception)
            {
            }
            //对方关闭或接收出错
            if (count <= 0)
            {
                Stop();
                return;
            }
            // For example, a 300-byte block yields a 300-byte array, and the rest of the 8192-byte
            // buffer is left behind.
            byte[] data = new byte[count];
            Array.Copy(buffer, data, count);
            if (ReceiveData != null)
                ReceiveData(this, new NetEventArgs(data));
            // The next receive starts only after the ReceiveData handlers return, so they run one
            // block at a time, in order.
            BeginReceive((Socket)ar.AsyncState);
        }
    }
}
