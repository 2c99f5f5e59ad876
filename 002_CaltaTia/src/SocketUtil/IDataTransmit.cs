using System.Net;
using System.Net.Sockets;

namespace CaltaTia.SocketUtil
{
    /// <summary>
    /// 网络事件的委托处理函数
    /// </summary>
    /// <param name="sender">事件触发者</param>
    /// <param name="e">事件自定义参数</param>
    public delegate void NetEventHandler(IDataTransmit sender, NetEventArgs e);

    public interface IDataTransmit
    {
        /// <summary>
        /// 开启数据连接
        /// </summary>
        void Start();

        /// <summary>
        /// 关闭数据连接
        /// </summary>
        void Stop();

        /// <summary>
        /// 检测数据连接的状态
        /// </summary>
        bool Connected { get; }

        /// <summary>
        /// 发送字符消息
        /// </summary>
        /// <param name="text">消息内容</param>
        /// <returns>是否发送成功</returns>
        bool Send(string text);

        /// <summary>
        /// 发送二进制消息
        /// </summary>
        /// <param name="bin">消息内容</param>
        /// <returns>是否发送成功</returns>
        bool Send(byte[] bin);

        /// <summary>
        /// 返回数据连接的远程终端
        /// </summary>
        EndPoint RemoteEndPoint { get; }

        /// <summary>
        /// 连接状态改变事件
        /// </summary>
        event NetEventHandler DisConnected;

        /// <summary>
        /// 连接接收到数据事件
        /// </summary>
        event NetEventHandler ReceiveData;

        /// <summary>
        /// 连接连接成功事件
        /// </summary>
        event NetEventHandler ConnectSucceed;

        /// <summary>
        /// 连接连接失败事件
        /// </summary>
        event NetEventHandler ConnectFail;

        /// <summary>
        /// 返回或设置套接字
        /// </summary>
        Socket TcpSocket { get; set; }
    }
}
