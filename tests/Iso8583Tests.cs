/*
 * Tests ISO 8583 packing and a TCP exchange by reusing the library's non-public Demo class through
 * reflection. The constructor makes a temp folder the current directory, has Demo write
 * testSchema.xml there, and copies it to fullSchema.xml so code that reads either name finds the
 * same schema. Dispose restores the directory and removes the folder. One test builds a 0200
 * request field by field and checks its exact bytes, a round trip through Demo's parser, and
 * length errors. The other runs a TcpService with Demo's connect and disconnect handlers against a
 * TcpClient.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using CaltaTia.ISO8583;
using CaltaTia.SocketUtil;
using Xunit;

namespace Tests
{
    // Demo's own CreateSchema writes testSchema.xml into the current folder, a temp folder here;
    // fullSchema.xml, which Demo only reads, is a copy of it.
    public class Iso8583Tests : IDisposable
    {
        private readonly string _strOldDir = Environment.CurrentDirectory;
        private readonly string _strDir = Path.Combine(Path.GetTempPath(), "iso8583-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The type is looked up by name in the assembly that holds Iso8583Package.
        /// </summary>
        private readonly Type _typDemo = typeof(Iso8583Package).Assembly.GetType("CaltaTia.ISO8583.Demo");
        private readonly object _objDemo;

        public Iso8583Tests()
        {
            Directory.CreateDirectory(_strDir);
            // Demo writes and reads its schema by relative name, so the current directory must
            // change before CreateSchema runs.
            Environment.CurrentDirectory = _strDir;
            // Passing true also allows a non-public parameterless constructor.
            _objDemo = Activator.CreateInstance(_typDemo, true);
            DemoMethod("CreateSchema").Invoke(_objDemo, null);
            File.Copy("testSchema.xml", "fullSchema.xml");
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _strOldDir;
            Directory.Delete(_strDir, true);
        }

        private MethodInfo DemoMethod(string strName)
        {
            // These flags find only non-public instance methods; for any other method this returns
            // null.
            return _typDemo.GetMethod(strName, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        private NetEventHandler DemoHandler(string strName)
        {
            // The handler is bound to _objDemo, so Demo's code runs on the same instance as the
            // other reflected calls.
            return (NetEventHandler)Delegate.CreateDelegate(typeof(NetEventHandler), _objDemo, DemoMethod(strName));
        }

        [Fact]
        public void PackageBuildsByFieldFormatsParsesBackAndRefusesShortBuffer()
        {
            Iso8583Package objPackage = new Iso8583Package("testSchema.xml");
            DateTime dtTime = new DateTime(2008, 4, 22, 9, 5, 7);
            objPackage.MessageType = "0200";
            objPackage.SetString(2, "6222021234567890123");
            objPackage.SetMoney(4, 12.34M);
            objPackage.SetDateTime(7, dtTime);
            objPackage.SetNumber(11, 111);
            objPackage.SetDateTime(12, dtTime);
            objPackage.SetDateTime(13, dtTime);
            objPackage.SetString(41, "T1");
            objPackage.SetString(48, new string('x', 120));
            objPackage.SetString(102, "ACC");
            byte[] bytData = objPackage.GetSendBuffer();

            // The buffer starts with the message type as four ASCII bytes, followed by the 16-byte
            // bitmap checked next.
            Assert.Equal("0200", Encoding.ASCII.GetString(bytData, 0, 4));
            // bits 1 (secondary bitmap), 2, 4, 7 | 11, 12, 13 | 41 | 48 | 102
            Assert.Equal(new byte[] { 0xD2, 0x38, 0, 0, 0, 0x81, 0, 0, 0, 0, 0, 0, 0x04, 0, 0, 0 },
                bytData.Skip(4).Take(16).ToArray());
            // The field texts start at offset 20. Variable fields carry their length first: "19"
            // before the 19-digit account number, "120" before field 48, "03" before "ACC". The
            // amount 12.34 becomes 12 digits, "000000001234", and field 41 is padded with spaces
            // to 8 characters.
            Assert.Equal("196222021234567890123" + "000000001234" + "0422090507" + "000111" + "090507" + "0422"
                + "T1      " + "120" + new string('x', 120) + "03ACC", Encoding.ASCII.GetString(bytData, 20, bytData.Length - 20));

            Iso8583Package objParsed = (Iso8583Package)DemoMethod("ParsePackage").Invoke(_objDemo, new object[] { bytData });
            // Demo's parser must rebuild the same log text and, when re-encoded, the same bytes.
            Assert.Equal(objPackage.GetLogText(), objParsed.GetLogText());
            Assert.Contains("[002] Primary Account Number: 6222021234567890123", objParsed.GetLogText());
            Assert.Equal(bytData, objParsed.GetSendBuffer());
            // a buffer cut short, in the last field or in the bitmap
            Assert.Throws<ArgumentException>(() => objParsed.ParseBuffer(bytData.Take(bytData.Length - 1).ToArray(), true));
            Assert.Throws<ArgumentException>(() => objParsed.ParseBuffer(bytData.Take(10).ToArray(), true));

            // Nineteen digits were accepted for field 2 above, but 23 are refused. Field 11, set
            // with a number earlier, does not take a date.
            Assert.Throws<ArgumentException>(() => objPackage.SetString(2, new string('1', 23)));
            Assert.Throws<ArgumentException>(() => objPackage.SetDateTime(11, dtTime));
        }

        [Fact]
        public void ServiceAnswersClientAsDemoServerDoes()
        {
            // A port that was free a moment ago, so the service and the refused client below use a
            // port nobody else holds.
            int nPort = FreePort();
            TcpService objServer = new TcpService(nPort, 10, "127.0.0.1");
            ManualResetEvent objClosed = new ManualResetEvent(false);
            objServer.Connected += DemoHandler("server_Connected");
            objServer.DisConnect += DemoHandler("server_DisConnect");
            // The extra handler lets the test wait for the service to see the client's disconnect.
            objServer.DisConnect += delegate { objClosed.Set(); };
            objServer.Start();
            try
            {
                // the request of btnTest_Click, filled by Demo's BuildPackage
                Iso8583Package objRequest = new Iso8583Package("testSchema.xml");
                _typDemo.GetMethod("BuildPackage", BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new[] { typeof(Iso8583Package) }, null).Invoke(_objDemo, new object[] { objRequest });
                CaltaTia.SocketUtil.TcpClient objClient = new CaltaTia.SocketUtil.TcpClient("127.0.0.1", nPort, 5, false);
                // SendAndReceive returns null on failure and keeps the cause in LastException,
                // which this message shows.
                byte[] bytAnswer = objClient.SendAndReceive(objRequest.GetSendBuffer());
                Assert.True(bytAnswer != null, "no answer: " + objClient.LastException);
                // The answer is parsed with the copied schema file.
                Iso8583Package objAnswer = new Iso8583Package("fullSchema.xml");
                objAnswer.ParseBuffer(bytAnswer, true);
                string strLog = objAnswer.GetLogText();
                Assert.StartsWith("消息类型: 0210", strLog);
                Assert.Contains("[004] Amount Transaction: 000000001234", strLog);
                // Field 47 is present in the answer but empty.
                Assert.Contains("[047] Additional Data - National: \r\n", strLog);
                Assert.Contains("[102] Account Identification 1: 03056505100001080044", strLog);
                // the client closes after its exchange; the service drops the connection
                Assert.True(objClosed.WaitOne(5000));
            }
            finally
            {
                // Stopping in finally releases the port even if an assertion fails; the
                // refused-connection check below needs the service gone.
                objServer.Stop();
            }
            // With the service stopped, the same port refuses the connection. The client returns
            // null and records a SocketException with ConnectionRefused.
            CaltaTia.SocketUtil.TcpClient objRefused = new CaltaTia.SocketUtil.TcpClient("127.0.0.1", nPort, 5, false);
            Assert.Null(objRefused.SendAndReceive(new byte[] { 0x30 }));
            Assert.Equal(SocketError.ConnectionRefused, ((SocketException)objRefused.LastException).SocketErrorCode);
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once so the port
            // can be handed to the service.
            TcpListener objListener = new TcpListener(IPAddress.Loopback, 0);
            objListener.Start();
            int nPort = ((IPEndPoint)objListener.LocalEndpoint).Port;
            objListener.Stop();
            return nPort;
        }
    }
}
