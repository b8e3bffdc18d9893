/*
 * Starts the server through ServerSystem.Start with a ServerParams and watches its state through
 * the four flags of a GlobalSharedServerCtrl opened with id 1. The tests talk to the server over
 * loopback sockets in 16-byte sHDR headers: a client sends Request (ID 8086, MsgType 0) and
 * expects back ID 8086, MsgCode 1, MsgType 1, Length 0. Every Start is paired with a Stop in a
 * finally block, and several tests then assert that Stop leaves all four flags clear.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using alnoTix;
using telledorLib;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the server through ServerSystem, as the window does, with clients on loopback only.
    /// </summary>
    public class ServerTests
    {
        /// <summary>
        /// All four flags, so that Assert.All can check that none of them is left set after Stop.
        /// </summary>
        static readonly GlobalEvents[] Flags = { GlobalEvents.bServerActive, GlobalEvents.bInterfaceReady, GlobalEvents.bServerListen, GlobalEvents.bConnectExist };

        /// <summary>
        /// Binds a dual-mode IPv6-any listener to port 0 so the system picks a port open on both
        /// families, reads the number, then releases the port for the server to take.
        /// </summary>
        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.IPv6Any, 0);
            l.Server.DualMode = true;
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Polls until for up to 5000 ms while the message loop keeps running; false means the
        /// condition never held.
        /// </summary>
        static bool Wait(Func<bool> until) { return WindowTests.Pump(until, 5000); }

        /// <summary>
        /// Serializes through sHDR so the bytes match what the server reads, with MsgCode always 1.
        /// For example, Header(8086, 0, 0) gives 96 1F 00 00, then 01 00 00 00, then eight zero
        /// bytes, since 8086 is 0x1F96 stored low byte first.
        /// </summary>
        static byte[] Header(int id, int msgType, int length)
        {
            sHDR hdr = new sHDR();
            hdr.ID = id;
            hdr.MsgCode = 1;
            hdr.MsgType = msgType;
            hdr.Length = length;
            using (FIFOStream ms = new FIFOStream())
            {
                hdr.Serialize(ms);
                return ms.ToArray();
            }
        }

        internal static readonly byte[] Request = Header(8086, 0, 0);

        /// <summary>
        /// Reads the next header the server sends, or null when none comes within the timeout.
        /// </summary>
        static sHDR? Receive(Socket s, int timeoutMs = 3000)
        {
            // On timeout, Receive throws SocketException, and the catch below turns that into
            // null.
            s.ReceiveTimeout = timeoutMs;
            using (FIFOStream ms = new FIFOStream())
            {
                byte[] buf = new byte[16];
                try
                {
                    // Asks only for the bytes still missing, so a second header sent in the same
                    // segment stays in the socket for the next call. For example, after 7 bytes
                    // arrive, the next read asks for 9.
                    while (ms.Length < 16) { ms.Write(buf, 0, s.Receive(buf, 0, 16 - (int)ms.Length, SocketFlags.None)); }
                }
                catch (SocketException) { return null; }
                sHDR hdr = new sHDR();
                hdr.Deserialize(ms);
                return hdr;
            }
        }

        static void AssertResponse(sHDR? hdr)
        {
            Assert.True(hdr.HasValue, "no response");
            Assert.Equal(8086, hdr.Value.ID);
            Assert.Equal(1, hdr.Value.MsgCode);
            Assert.Equal(1, hdr.Value.MsgType);
            Assert.Equal(0, hdr.Value.Length);
        }

        static Socket Connect(IPAddress addr, int port)
        {
            Socket s = new Socket(addr.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            s.Connect(addr, port);
            return s;
        }

        /// <summary>
        /// MaxRetry is 1000 here, against the 2 that ShutsDownAfterTheIdleTime sets to reach the
        /// shutdown. Tests built on these parameters therefore don't run into it, even with a 1 s
        /// interval.
        /// </summary>
        static ServerParams IPv4Params(string mac, int port, int interval = 30)
        {
            ServerParams pms = new ServerParams();
            pms.IntervalTime = interval;
            pms.MaxRetry = 1000;
            pms.SetIPv4(mac, port);
            return pms;
        }

        [Fact]
        public void ListensAnswersAndKeepsTheSharedFlags()
        {
            int port = FreePort();
            // Id 1 opens the same named events the server sets, so this instance sees the server's
            // flags.
            using (GlobalSharedServerCtrl gsc = new GlobalSharedServerCtrl(1))
            {
                // An empty MAC listens on every adapter, which is why a loopback connection
                // reaches the server.
                ServerSystem.Start(IPv4Params("", port));
                try
                {
                    Assert.True(Wait(() => gsc.Check(GlobalEvents.bServerListen)));
                    Assert.True(gsc.Check(GlobalEvents.bServerActive));
                    Assert.True(gsc.Check(GlobalEvents.bInterfaceReady));
                    Assert.False(gsc.Check(GlobalEvents.bConnectExist));
                    using (Socket c = Connect(IPAddress.Loopback, port))
                    {
                        c.Send(Request);
                        AssertResponse(Receive(c));
                        Assert.True(Wait(() => gsc.Check(GlobalEvents.bConnectExist)));
                    }
                }
                finally { ServerSystem.Stop(); }
                Assert.All(Flags, f => Assert.False(gsc.Check(f)));

                // While another listener holds the port the server keeps trying, and listens once
                // the port is free.
                TcpListener other = new TcpListener(IPAddress.Any, port);
                // A second listener holds the port on IPv4 any before the server starts, so the
                // server's bind can't succeed yet.
                other.Start();
                ServerSystem.Start(IPv4Params("", port));
                try
                {
                    // Gives the server thread time to try; it then reports itself active but not
                    // listening.
                    Thread.Sleep(200);
                    Assert.True(gsc.Check(GlobalEvents.bServerActive));
                    Assert.False(gsc.Check(GlobalEvents.bServerListen));
                    other.Stop();
                    // Once the port is released, the server listens within the 5 s wait without
                    // being restarted.
                    Assert.True(Wait(() => gsc.Check(GlobalEvents.bServerListen)));
                    using (Socket c = Connect(IPAddress.Loopback, port))
                    {
                        c.Send(Request);
                        AssertResponse(Receive(c));
                    }
                }
                finally { other.Stop(); ServerSystem.Stop(); }
                Assert.All(Flags, f => Assert.False(gsc.Check(f)));
            }
        }

        [Fact]
        public void FramesMessagesAsTheyArrive()
        {
            int port = FreePort();
            ServerSystem.Start(IPv4Params("", port));
            try
            {
                using (GlobalSharedServerCtrl gsc = new GlobalSharedServerCtrl(1))
                {
                    Assert.True(Wait(() => gsc.Check(GlobalEvents.bServerListen)));
                }
                using (Socket c = Connect(IPAddress.Loopback, port))
                {
                    // A header split across two sends.
                    c.Send(Request, 0, 7, SocketFlags.None);
                    // The pause lets the first 7 bytes arrive on their own, so the server must
                    // keep a partial header until the other 9 complete the 16.
                    Thread.Sleep(200);
                    c.Send(Request, 7, 9, SocketFlags.None);
                    AssertResponse(Receive(c));

                    // Two requests in one send.
                    c.Send(Request.Concat(Request).ToArray());
                    // Two headers in one segment must give two responses.
                    AssertResponse(Receive(c));
                    AssertResponse(Receive(c));

                    // A header with a wrong ID is dropped unanswered.
                    c.Send(Header(1234, 0, 0));
                    // The short 500 ms timeout keeps the expected silence from slowing the test.
                    Assert.Null(Receive(c, 500));

                    // A body is skipped, also when it comes in two parts, and the next header is read.
                    c.Send(Header(8086, 0, 4).Concat(new byte[] { 1, 2 }).ToArray());
                    // The header announces 4 body bytes, but only 2 arrive before the pause. The
                    // next send carries the last 2 and then Request, which gives one response for
                    // each of the two headers and nothing more.
                    Thread.Sleep(200);
                    c.Send(new byte[] { 3, 4 }.Concat(Request).ToArray());
                    AssertResponse(Receive(c));
                    AssertResponse(Receive(c));
                    Assert.Null(Receive(c, 500));
                }
            }
            finally { ServerSystem.Stop(); }
        }

        [Fact]
        public void ListensOnlyWhenTheAdapterIsUp()
        {
            // Needs an adapter that is up and has an IPv4 address.
            InterfaceParam up = WindowTests.UpAdapter();
            Assert.Equal(IPAddress.Parse(up.IPAddressV4), NetworkLibs.isEnabledInterfaceIPv4(up.MACAddress));
            int port = FreePort();
            using (GlobalSharedServerCtrl gsc = new GlobalSharedServerCtrl(1))
            {
                // The server is bound to that adapter's MAC, yet the client still connects over
                // loopback.
                ServerSystem.Start(IPv4Params(up.MACAddress, port));
                try
                {
                    Assert.True(Wait(() => gsc.Check(GlobalEvents.bServerListen)));
                    using (Socket c = Connect(IPAddress.Loopback, port))
                    {
                        c.Send(Request);
                        AssertResponse(Receive(c));
                    }
                }
                finally { ServerSystem.Stop(); }

                // No adapter has this MAC: the thread stays active and keeps checking, unlistening,
                // until Stop ends it.
                Assert.Null(NetworkLibs.isEnabledInterfaceIPv4("00DEADBEEF00"));
                // The line above asserts that no adapter carries this MAC.
                ServerSystem.Start(IPv4Params("00DEADBEEF00", port));
                try
                {
                    // After the pause, the thread is active, the interface flag is clear and
                    // connecting is refused.
                    Thread.Sleep(200);
                    Assert.True(gsc.Check(GlobalEvents.bServerActive));
                    Assert.False(gsc.Check(GlobalEvents.bInterfaceReady));
                    Assert.Throws<SocketException>(() => Connect(IPAddress.Loopback, port));
                }
                finally { ServerSystem.Stop(); }
                Assert.All(Flags, f => Assert.False(gsc.Check(f)));
            }
        }

        [Fact]
        public void IPv6ServerListensAndAnswers()
        {
            int port = FreePort();
            // Only IPv6 is enabled, keeping the defaults of a 30 s interval and 4 retries.
            ServerParams pms = new ServerParams();
            pms.SetIPv6("", port);
            ServerSystem.Start(pms);
            try
            {
                using (GlobalSharedServerCtrl gsc = new GlobalSharedServerCtrl(1))
                {
                    Assert.True(Wait(() => gsc.Check(GlobalEvents.bServerListen)));
                }
                using (Socket c = Connect(IPAddress.IPv6Loopback, port))
                {
                    c.Send(Request);
                    AssertResponse(Receive(c));
                }
            }
            finally { ServerSystem.Stop(); }
        }

        [Fact]
        public void QuietIntervalChecksEveryClientAndDropsTheGone()
        {
            int port = FreePort();
            using (GlobalSharedServerCtrl gsc = new GlobalSharedServerCtrl(1))
            {
                // An interval of 1 s makes the quiet period short.
                ServerSystem.Start(IPv4Params("", port, 1));
                try
                {
                    Assert.True(Wait(() => gsc.Check(GlobalEvents.bServerListen)));
                    Socket[] clients = { Connect(IPAddress.Loopback, port), Connect(IPAddress.Loopback, port) };
                    foreach (Socket c in clients)
                    {
                        c.Send(Request);
                        AssertResponse(Receive(c));
                    }
                    // With no traffic after the replies, the server sends each client a header
                    // with ID 8086 and MsgType 0, the same form as Request; Receive allows 3 s for
                    // it.
                    foreach (Socket c in clients)
                    {
                        sHDR? check = Receive(c);
                        Assert.True(check.HasValue, "no health-check request");
                        Assert.Equal(8086, check.Value.ID);
                        Assert.Equal(0, check.Value.MsgType);
                    }
                    // The clients are still there, though they don't answer.
                    Thread.Sleep(200);
                    // Leaving that check unanswered doesn't drop a client while its socket stays
                    // open.
                    Assert.True(gsc.Check(GlobalEvents.bConnectExist));
                    foreach (Socket c in clients) { c.Close(); }
                    Assert.True(Wait(() => !gsc.Check(GlobalEvents.bConnectExist)));
                }
                finally { ServerSystem.Stop(); }
            }
        }

        [Fact]
        public void ClientsLeavingTogetherAreAllDropped()
        {
            int port = FreePort();
            using (GlobalSharedServerCtrl gsc = new GlobalSharedServerCtrl(1))
            {
                ServerSystem.Start(IPv4Params("", port));
                try
                {
                    Assert.True(Wait(() => gsc.Check(GlobalEvents.bServerListen)));
                    // Four clients, so the drop is checked for several clients leaving at once.
                    Socket[] clients = Enumerable.Range(0, 4).Select(i => Connect(IPAddress.Loopback, port)).ToArray();
                    foreach (Socket c in clients)
                    {
                        c.Send(Request);
                        AssertResponse(Receive(c));
                    }
                    Assert.True(Wait(() => gsc.Check(GlobalEvents.bConnectExist)));
                    // Reset, not FIN: the server's send to each one then fails at once.
                    foreach (Socket c in clients) { c.LingerState = new LingerOption(true, 0); }
                    // Linger switched on with a zero time makes Close send a reset.
                    foreach (Socket c in clients) { c.Close(); }
                    Assert.True(WindowTests.Pump(() => !gsc.Check(GlobalEvents.bConnectExist), 3000));
                }
                finally { ServerSystem.Stop(); }
            }
        }

        [Fact]
        public void ShutsDownAfterTheIdleTime()
        {
            // The stubs directory sits three levels above the parent of the test output directory.
            // Putting it first in PATH, joined with ':', makes its shutdown command run in place
            // of the system's. The asserts below read the file named by SHUTDOWN_STUB_LOG as one
            // line of arguments per call.
            string stubs = Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')), "..", "..", "..", "stubs");
            string log = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(stubs) + ":" + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("SHUTDOWN_STUB_LOG", log);
            int port = FreePort();
            ServerParams pms = IPv4Params("", port, 1);
            // With a 1 s interval and MaxRetry 2, the server reaches its idle shutdown within the
            // 10 s wait below.
            pms.MaxRetry = 2;
            using (GlobalSharedServerCtrl gsc = new GlobalSharedServerCtrl(1))
            {
                // Stopped during the wait after shutdown.exe, it forces the shutdown once and ends.
                ServerSystem.Start(pms);
                // Waits for the first shutdown call to be logged.
                Assert.True(WindowTests.Pump(() => File.ReadAllText(log) != "", 10000));
                // Stop runs on a task with a 5 s limit, so a Stop that hangs fails the test
                // instead of blocking it.
                Assert.True(Task.Run(() => ServerSystem.Stop()).Wait(5000));
                // Stopping during the wait gives a second call with -f added.
                Assert.Equal("-s -t 0\n-s -t 0 -f\n", File.ReadAllText(log));
                Assert.All(Flags, f => Assert.False(gsc.Check(f)));

                File.WriteAllText(log, "");
                ServerSystem.Start(pms);
                Assert.True(Wait(() => gsc.Check(GlobalEvents.bServerListen)));
                Assert.True(WindowTests.Pump(() => File.ReadAllText(log) != "", 10000));
                // Left running, only the plain call is logged, and the port no longer accepts
                // connections.
                Assert.Equal("-s -t 0\n", File.ReadAllText(log));
                Assert.Throws<SocketException>(() => Connect(IPAddress.Loopback, port));
                // After shutdown.exe the thread waits 60 s for the system to go down, then ends.
                Assert.True(WindowTests.Pump(() => !gsc.Check(GlobalEvents.bServerActive), 75000));
                // Once the thread has ended, every flag is clear.
                Assert.All(Flags, f => Assert.False(gsc.Check(f)));
            }
            File.Delete(log);
        }
    }
}
