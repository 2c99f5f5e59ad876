/*
 * Exercises the ISO 8583 package classes twice, once as a client and once as a server.
 * CreateSchema saves testSchema.xml, and ParsePackage, btnTest_Click and sender_ReceiveData all
 * hand that file name to Iso8583Package, so CreateSchema has to run before any of them;
 * fullSchema.xml is only read here. As a client, btnTest_Click builds a request, sends it over
 * TcpClient and parses the reply. As a server, btnStart_Click listens, and each accepted
 * connection gets a handler that parses the request and answers with a fixed 0210 package. The two
 * sides mirror each other: the client builds with testSchema and parses with fullSchema, and the
 * server parses with testSchema and builds with fullSchema.
 */
namespace CaltaTia.ISO8583
{
    using System;
    using System.Windows.Forms;
    using CaltaTia.SocketUtil;

    /// <summary>
    /// Demo 的说明。
    /// </summary>
    internal class Demo
    {
        /// <summary>
        /// Listener created by btnStart_Click; its events pass each connection to server_Connected
        /// and server_DisConnect.
        /// </summary>
        private TcpService server;

        /// <summary>
        /// Declares each field by number, name, data type, length and length format, then saves the
        /// set as testSchema.xml. For LLVAR and LLLVAR fields the length is a maximum, stated by a
        /// two- or three-digit length prefix as in ISO 8583. For format None the length is fixed.
        /// </summary>
        private void CreateSchema()
        {
            //创建用来测试解包的包模式 testSchema.xml
            Iso8583Schema testSchema = new Iso8583Schema();
            Iso8583Field field = new Iso8583Field(1, "Bit Map Extended", Iso8583DataType.B, 0, Iso8583Format.None);
            testSchema.AddField(field);
            field = new Iso8583Field(2, "Primary Account Number", Iso8583DataType.N, 22, Iso8583Format.LLVAR);
            testSchema.AddField(field);
            field = new Iso8583Field(3, "Processing Code", Iso8583DataType.N, 6, Iso8583Format.None);
            testSchema.AddField(field);
            field = new Iso8583Field(4, "Amount Transaction", Iso8583DataType.N, 12, Iso8583Format.None);
            testSchema.AddField(field);
            // MMDDhhmmss is five two-digit parts, so the length is 10; by the same count field 12
            // (hhmmss) has 6 and field 13 (MMDD) has 4.
            field = new Iso8583Field(7, "Transmission Date & Time", Iso8583DataType.N, 10, Iso8583Format.MMDDhhmmss);
            testSchema.AddField(field);
            field = new Iso8583Field(11, "System Trace Audit Number", Iso8583DataType.N, 6, Iso8583Format.None);
            testSchema.AddField(field);
            field = new Iso8583Field(12, "Time Local Transaction", Iso8583DataType.N, 6, Iso8583Format.hhmmss);
            testSchema.AddField(field);
            field = new Iso8583Field(13, "Date Local Transaction", Iso8583DataType.N, 4, Iso8583Format.MMDD);
            testSchema.AddField(field);
            field = new Iso8583Field(25, "Point-of-Service Condition Code", Iso8583DataType.N, 2, Iso8583Format.None);
            testSchema.AddField(field);
            field = new Iso8583Field(28, "对帐流水号", Iso8583DataType.N, 6, Iso8583Format.None);
            testSchema.AddField(field);
            field = new Iso8583Field(32, "Acquiring Institution Identification Code", Iso8583DataType.N, 11, Iso8583Format.LLVAR);
            testSchema.AddField(field);
            field = new Iso8583Field(33, "Forwarding Institution Identofication Code", Iso8583DataType.N, 11, Iso8583Format.LLVAR);
            testSchema.AddField(field);
            field = new Iso8583Field(41, "Terminal Identification", Iso8583DataType.ANS, 8, Iso8583Format.None);
            testSchema.AddField(field);
            field = new Iso8583Field(42, "Identification Code", Iso8583DataType.ANS, 15, Iso8583Format.None);
            testSchema.AddField(field);
            // 999 is the largest length a three-digit LLLVAR prefix can state.
            field = new Iso8583Field(47, "Additional Data - National", Iso8583DataType.AN, 999, Iso8583Format.LLLVAR);
            testSchema.AddField(field);
            field = new Iso8583Field(48, "Additional Data - Private", Iso8583DataType.AN, 999, Iso8583Format.LLLVAR);
            testSchema.AddField(field);
            field = new Iso8583Field(53, "Security Related Control Information", Iso8583DataType.AN, 16, Iso8583Format.None);
            testSchema.AddField(field);
            field = new Iso8583Field(102, "Account Identification 1", Iso8583DataType.ANS, 28, Iso8583Format.LLVAR);
            testSchema.AddField(field);
            // Only BuildPackage(Iso8583Package) sets field 103; the fixed 0210 replies never do.
            field = new Iso8583Field(103, "扣款帐号", Iso8583DataType.ANS, 22, Iso8583Format.LLVAR);
            testSchema.AddField(field);
            testSchema.SaveToFile("testSchema.xml");
        }
        /// <summary>
        /// Parses a received buffer against testSchema.xml, so that file must already have been
        /// saved by CreateSchema.
        /// </summary>
        private Iso8583Package ParsePackage(byte[] data)
        {
            //解包,按照testSchema.xml解析
            Iso8583Package package = new Iso8583Package("testSchema.xml");
            package.ParseBuffer(data, true);
            return package;
        }
        /// <summary>
        /// Fills a 0210 package against fullSchema.xml and returns its bytes. sender_ReceiveData
        /// repeats these same values inline for its reply.
        /// </summary>
        private byte[] BuildPackage()
        {
            //打包,按照fullSchema.xml解析
            Iso8583Package package = new Iso8583Package("fullSchema.xml");
            package.MessageType = "0210";
            package.SetString(2, "8888888888888888888");
            package.SetString(3, "171111");
            package.SetMoney(4, 12.34M);
            package.SetDateTime(7, DateTime.Now);
            package.SetNumber(11, 111);
            package.SetDateTime(12, DateTime.Now);
            package.SetDateTime(13, DateTime.Now);
            package.SetString(25, "20");
            package.SetNumber(28, 123);
            package.SetString(32, "00489900");
            package.SetString(33, "00489900");
            package.SetString(41, "03056505");
            package.SetString(42, "00489900");
            package.SetString(47, "");
            package.SetString(48, "99          20080422              01                   7512IX13                       ");
            package.SetString(53, "");
            package.SetString(102, "03056505100001080044");
            return package.GetSendBuffer();
        }

        /// <summary>
        /// Runs one client round trip: build with testSchema.xml, send, then parse the reply with
        /// fullSchema.xml. Any exception raised while building, connecting, sending or parsing ends
        /// up in the catch, which logs its message.
        /// </summary>
        protected void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                // The outgoing layout comes from testSchema.xml, the same schema the server
                // handler parses with.
                Iso8583Package pack = new Iso8583Package("testSchema.xml");
                //打包
                BuildPackage(pack);
                //获取待发送数据
                byte[] senddata = pack.GetSendBuffer();
                //连接测试服务器
                TcpClient client = new TcpClient("192.168.1.8", 1111, 1, false);
                //发送并接收
                LogWrite(DateTime.Now.ToString() + " 发送数据：\r\n" + TestUtil.GetHexOutput(senddata) + "\r\n");
                // When this returns null, the branches below check LastException to tell a failed
                // exchange apart from one that brought back nothing.
                byte[] data = client.SendAndReceive(senddata);
                //根据回应数据解包
                if (data != null)
                {
                    LogWrite(DateTime.Now.ToString() + " 收到数据：\r\n" + TestUtil.GetHexOutput(data) + "\r\n");
                    // The reply is parsed with fullSchema.xml, the schema the server side builds
                    // its answer with.
                    Iso8583Package oPack = new Iso8583Package("fullSchema.xml");
                    oPack.ParseBuffer(data, true);
                    LogWrite(DateTime.Now.ToString() + " 解包结果：\r\n" + oPack.GetLogText() + "\r\n");
                }
                else
                {
                    if (client.LastException != null)
                    {
                        LogWrite(DateTime.Now.ToString() + " 任务出错: " + client.LastException.Message + "\r\n");
                    }
                    else
                    {
                        LogWrite(DateTime.Now.ToString() + " 没收到任何数据");
                    }
                }
            }
            catch (Exception exp)
            {
                LogWrite(DateTime.Now.ToString() + " 任务出错: " + exp.Message + "\r\n");
            }
        }

        private void LogWrite(string message)
        {
            //表示此方法需要使用日志的写入功能
        }

        /// <summary>
        /// Fills a package the caller supplies instead of creating one, so the layout is whatever
        /// schema the caller constructed it with. Fields 7, 12 and 13 are set as strings here, not
        /// through SetDateTime.
        /// </summary>
        private void BuildPackage(Iso8583Package package)
        {
            package.MessageType = "aaaa";
            package.SetString(2, "Text2");
            package.SetString(3, "Text3");
            package.SetMoney(4, 12.34M);
            package.SetString(7, "Text5");
            package.SetNumber(11, 111);
            package.SetString(12, "Text7");
            package.SetString(13, "0422");
            package.SetString(25, "20");
            package.SetNumber(28, 123);
            package.SetString(32, "Text11");
            package.SetString(33, "Text12");
            package.SetString(41, "Text131");
            package.SetString(42, "Text14");
            package.SetString(47, "Text15");
            package.SetString(48, "Text16");
            package.SetString(53, "Text17");
            package.SetString(102, "Text18");
            package.SetString(103, "Text19");
        }

        private delegate void AppendTextCallback(string text);

        private void AppendText(string text)
        {
            //表示这里需要使用日志的附加功能
        }

        /// <summary>
        /// 开始按钮事件,开始进行服务端监听
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            // Same port number that btnTest_Click connects to.
            int port = 1111;
            server = new TcpService(port);
            // Handlers are attached before Start, so a connection that arrives right after
            // listening begins still reaches them.
            server.Connected += new NetEventHandler(server_Connected); 
            server.DisConnect += new NetEventHandler(server_DisConnect);     
            server.Start();
        }

        /// <summary>
        /// 监听中服务断开事件
        /// </summary>
        private void server_DisConnect(IDataTransmit sender, NetEventArgs e)
        {
            AppendText(DateTime.Now.ToLongTimeString() + " " + sender.RemoteEndPoint.ToString() + " 连接断开");
        }

        /// <summary>
        /// 监听中有请求连接
        /// </summary>
        private void server_Connected(IDataTransmit sender, NetEventArgs e)
        {
            AppendText(DateTime.Now.ToLongTimeString() + " " + sender.RemoteEndPoint.ToString() + " 连接成功");
            // ReceiveData is wired before this connection's Start, so the first incoming data
            // already has a handler.
            sender.ReceiveData += new NetEventHandler(sender_ReceiveData);
            sender.Start();
        }

        /// <summary>
        /// 收到请求的数据
        /// </summary>
        private void sender_ReceiveData(IDataTransmit sender, NetEventArgs e)
        {
            try
            {
                AppendText(DateTime.Now.ToLongTimeString() + " " + sender.RemoteEndPoint.ToString() + " 接收数据");
                // EventArg carries the received bytes. If it holds another type, the cast throws
                // and the catch reports it through AppendText.
                byte[] testdata = (byte[])e.EventArg;
                AppendText(TestUtil.GetHexOutput(testdata));
                //解包并显示
                Iso8583Package p = new Iso8583Package(@"testSchema.xml");
                // Requests are parsed with testSchema.xml, the layout btnTest_Click sends with.
                p.ParseBuffer(testdata, true);
                AppendText(p.GetLogText());

                //组一个包发回去
                Iso8583Package p2 = new Iso8583Package(@"fullSchema.xml");
                // The answer uses fullSchema.xml, matching the schema the client parses replies
                // with.
                p2.MessageType = "0210";
                p2.SetString(2, "8888888888888888888");
                p2.SetString(3, "171111");
                p2.SetMoney(4, 12.34M);
                p2.SetDateTime(7, DateTime.Now);
                p2.SetNumber(11, 111);
                p2.SetDateTime(12, DateTime.Now);
                p2.SetDateTime(13, DateTime.Now);
                p2.SetString(25, "20");
                p2.SetNumber(28, 123);
                p2.SetString(32, "00489900");
                p2.SetString(33, "00489900");
                p2.SetString(41, "03056505");
                p2.SetString(42, "00489900");
                p2.SetString(47, "");
                p2.SetString(48, "99          20080422              01                   7512IX13                       ");
                p2.SetString(53, "");
                p2.SetString(102, "03056505100001080044");
                testdata = p2.GetSendBuffer();
                // The reply goes back on the same connection that delivered the request.
                sender.Send(testdata);
                AppendText(DateTime.Now.ToLongTimeString() + " " + sender.RemoteEndPoint.ToString() + " 发送数据");
                AppendText(TestUtil.GetHexOutput(testdata));
            }
            catch (Exception ex)
            {
                AppendText("处理数据出错：" + ex.Message);
            }
        }
    }
}
