namespace CaltaTia.SocketUtil
{
    public class TcpService : TcpService<DataTransmit>
    {
        public TcpService(int port, int maxsockets, string ip) : base(port, maxsockets, ip) { }
        public TcpService(int port) : base(port, 1000, "0.0.0.0") { }
    }
}
