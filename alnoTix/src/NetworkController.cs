/*
 * Runs the server's listen loop on a worker thread. ConnectCtrl waits for the configured
 * interface, runs an IPv4 or IPv6 TCP server until it returns, then retries, stops, or sleeps or
 * shuts down the machine when the server reports a timeout. A list of manual-reset events indexed
 * by ServerCoreEvents is shared with the socket server: abort ends the loop, and sysevent, set on
 * an address change, makes the server return so the interface is checked again. Stop and Dispose
 * both set abort and join the thread; Stop then resets the events for a later Start, while Dispose
 * closes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using telledorLib;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Windows.Forms;


namespace alnoTix
{
    /// <summary>
    /// Base for controllers that are started with an ID and stopped; it supplies the power-off
    /// helper used when a server times out.
    /// </summary>
    abstract class NetworkCtrl
    {
        public abstract void Start(int ID);
        public abstract void Stop();

        /// <summary>
        /// 指定の方法でシャットダウン
        /// </summary>
        /// <param name="Option">100:休止状態、101:スタンバイ、12:強制シャットダウン、その他:シャットダウン</param>
        protected bool ShutdownSystem(int Option)
        {
            // Returns true only when a suspend or hibernate request did not throw. If
            // SetSuspendState throws, Option becomes 8, which is none of 100, 101 or 12, so a
            // plain shutdown follows.
            try
            {
                // スタンバイ処理
                if (Option == 100) { Application.SetSuspendState(PowerState.Hibernate, false, false); return true; }
                if (Option == 101) { Application.SetSuspendState(PowerState.Suspend, false, false); return true; }
            }
            catch { Option = 8; }
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = "shutdown.exe";
            Version vOSVersion = Environment.OSVersion.Version;
            // Major version 4 or lower, or 5.2, gets -p. Otherwise -s -t 0 shuts down at once,
            // with -f added only for Option 12.
            if (vOSVersion.Major <= 4 || (vOSVersion.Major == 5 && vOSVersion.Minor == 2))
            {
                psi.Arguments = "-p";
            }
            else
            {
                if (Option == 12)
                    psi.Arguments = "-s -t 0 -f";
                else
                    psi.Arguments = "-s -t 0";
            }

            // ウィンドウを表示しない
            psi.CreateNoWindow = true;
            // Waits for shutdown.exe itself to exit, then returns false, which ThreadFunc treats
            // as a shutdown rather than a sleep.
            using (Process p = Process.Start(psi))
            {
                p.WaitForExit();
            }
            return false;
        }
    }

    /// <summary>
    /// Runs one listen loop per parameter set. Events follow ServerCoreEvents: abort, then sysevent
    /// for an adapter change; the socket servers rely on that order.
    /// </summary>
    class ConnectCtrl : NetworkCtrl, IDisposable
    {
        // Parameter
        private ServerParams pms;
        /// <summary>
        /// One event per ServerCoreEvents value, indexed by that enum. They are created only when
        /// pms.Enabled, so a disabled controller has an empty list.
        /// </summary>
        private List<ManualResetEvent> Events = new List<ManualResetEvent>();
        private Thread thread = null;
        /// <summary>
        /// Handed to GlobalSharedServerCtrl when the thread starts.
        /// </summary>
        private int threadID = -1;

        public ConnectCtrl(ServerParams sp)
        {
            this.pms = new ServerParams(sp);

            if (!this.pms.Enabled) { return; }

            for (int cnt = 0; cnt < (int)ServerCoreEvents.EventCount; ++cnt) { this.Events.Add(new ManualResetEvent(false)); }
        }

        public void Dispose()
        {
            // A disabled controller never created events or a thread, so there is nothing to stop.
            if (this.pms == null || !this.pms.Enabled) { return; }

            try
            {
                // abort is set before Join so the thread leaves its loop; the events are closed
                // only after it ends, because it still waits on them.
                this.Events[(int)ServerCoreEvents.abort].Set();
                if (thread != null) { thread.Join(); }
                foreach (var v in this.Events) { v.Close(); }
                this.Events.Clear();
                thread = null;
            }
            catch (Exception ex) { this.OutputLog(LogLevel.Error, "DisposeError " + ex.ToString()); }
        }

        public override void Start(int ID)
        {
            // A second Start while the thread exists is ignored.
            if (thread != null) { return; }
            if (this.pms == null) { return; }
            if (!this.pms.Enabled) { return; }

            this.threadID = ID;
            this.thread = new Thread(ThreadFunc);
            thread.Start();
        }

        public override void Stop()
        {
            if (this.thread == null) { return; }

            if (this.Events.Count == (int)ServerCoreEvents.EventCount) { this.Events[(int)ServerCoreEvents.abort].Set(); }
            thread.Join();
            // Resetting after Join clears abort and any leftover sysevent, so a later Start does
            // not stop at once.
            foreach (var v in this.Events) { v.Reset(); }
            thread = null;
        }

        // LogController
        private void OutputLog(LogLevel level, string Msg) { LogCtrl.OutputLog(level, Msg); }

        /// <summary>
        /// Checks the IPv4 MAC when one is set, otherwise the IPv6 MAC, and passes when neither is
        /// set. If no enabled interface has the address and bNoWait is false, the events are polled
        /// without waiting: abort returns abort, any other signalled event is reset so it is not
        /// seen again, and falseret is returned otherwise.
        /// </summary>
        private stateCode InterfaceCheck(bool bNoWait)          // NotifyAddressChange
        {
            if (this.pms.IPv4MAC != "")
            {
                this.OutputLog(LogLevel.Trace, "IPv4 MAC Address Check");
                IPAddress Addr = NetworkLibs.isEnabledInterfaceIPv4(this.pms.IPv4MAC);
                if (Addr == null)
                {
                    if (!bNoWait)
                    {
                        this.OutputLog(LogLevel.Warn, "IPv4 MAC Address Check NG");
                        int ret = WaitHandle.WaitAny(Events.ToArray(), 0, false);
                        if (ret == (int)ServerCoreEvents.abort) { return stateCode.abort; }
                        if (ret != WaitHandle.WaitTimeout) { Events[ret].Reset(); }
                    }
                    return stateCode.falseret;
                }
                this.OutputLog(LogLevel.Trace, "IPv4 MAC Address Check OK");
                return stateCode.trueret;
            }
            else if (this.pms.IPv6MAC != "")
            {
                this.OutputLog(LogLevel.Trace, "IPv6 MAC Address Check");
                IPAddress Addr = NetworkLibs.isEnabledInterfaceIPv6(this.pms.IPv6MAC);
                if (Addr == null)
                {
                    if (!bNoWait)
                    {
                        this.OutputLog(LogLevel.Warn, "IPv6 MAC Address Check NG");
                        int ret = WaitHandle.WaitAny(Events.ToArray(), 0, false);
                        if (ret == (int)ServerCoreEvents.abort) { return stateCode.abort; }
                        if (ret != WaitHandle.WaitTimeout) { Events[ret].Reset(); }
                    }
                    return stateCode.falseret;
                }
                this.OutputLog(LogLevel.Trace, "IPv6 MAC Address Check OK");
                return stateCode.trueret;
            }
            else { return stateCode.trueret; }
        }

        /// <summary>
        /// IPv4 takes precedence when both are enabled. This exception is thrown outside the try in
        /// SocketServerCheck, so it reaches ThreadFunc's outer catch and ends the thread.
        /// </summary>
        private TCPServer InitSocketServer()
        {
            if (this.pms.EnabledIPv4)  { return new IPv4Server(); }
            if (this.pms.EnabledIPv6)  { return new IPv6Server(); }
            throw new Exception("稼働設定されていない");
        }

        /// <summary>
        /// Builds a fresh server for each loop pass and disposes it on every return. The shared
        /// event list is handed to it so abort and sysevent reach it. Any exception from Initialize
        /// or Start becomes falseret, and ThreadFunc then tries again.
        /// </summary>
        private stateCode SocketServerCheck(GlobalSharedServerCtrl gsc)     // listener->Clients->Events->timeout
        {
            using (TCPServer server = this.InitSocketServer())
            {
                try
                {
                    server.Initialize(Events);
                    this.OutputLog(LogLevel.Trace, "Socket Server Bind Start");
                    return server.Start(pms, gsc);
                }
                catch (Exception ex)
                {
                    this.OutputLog(LogLevel.Error, "Socket Server Exception " + ex.ToString());
                    return stateCode.falseret;
                }
            }
        }

        /// <summary>
        /// The loop runs until abort or a shutdown error. An adapter change, or an interface or
        /// socket failure (falseret), loops back straight away and tries again.
        /// </summary>
        private void ThreadFunc()
        {
            this.OutputLog(LogLevel.Trace, "Initialize");
            try
            {
                using (GlobalSharedServerCtrl gsc = new GlobalSharedServerCtrl(this.threadID))
                {
                    if (this.pms.IPv4MAC != "")
                    {
                        // Subscribed only when an IPv4 MAC is set, and removed when this thread
                        // ends.
                        NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);
                    }
                    // bBreak true keeps the loop going; each break sets it false first.
                    bool bBreak = true;
                    do
                    {
                        this.OutputLog(LogLevel.Trace, "Loop Start");
                        // Each pass marks the server active and clears the interface, listen and
                        // connection flags; bInterfaceReady is set again once the interface check
                        // passes.
                        gsc.Set(GlobalEvents.bServerActive);
                        gsc.Reset(GlobalEvents.bInterfaceReady);
                        gsc.Reset(GlobalEvents.bServerListen);
                        gsc.Reset(GlobalEvents.bConnectExist);

                        stateCode state = this.InterfaceCheck(false);
                        if (state == stateCode.abort) { bBreak = false; break; }
                        // No usable interface: nothing more is done this pass, and the loop runs
                        // again at once.
                        if (state == stateCode.falseret) { /* nothing */}
                        else
                        {
                            gsc.Set(GlobalEvents.bInterfaceReady);

                            this.OutputLog(LogLevel.Trace, "Socket Server Start");
                            state = this.SocketServerCheck(gsc);
                            this.OutputLog(LogLevel.Info, "Socket Server Stop " + state.ToString());
                            if (state == stateCode.abort) { this.OutputLog(LogLevel.Trace, "Socet Server Abort Start"); bBreak = false; break; }

                            // timeoutret means power the machine down with pms.ShutdownParam. A
                            // trueret result matches none of the checks here, so the loop simply
                            // starts again.
                            if (state == stateCode.timeoutret)
                            {
                                if (this.pms.ShutdownParam == 100 || this.pms.ShutdownParam == 101)
                                    this.OutputLog(LogLevel.Trace, "Suspend/Hibernate Start");
                                else
                                    this.OutputLog(LogLevel.Trace, "Shutdown Start " + this.pms.ShutdownParam.ToString());
                                try
                                {
                                    bBreak = this.ShutdownSystem(this.pms.ShutdownParam);
                                    if (bBreak)
                                    {
                                        // After a suspend or hibernate request, an abort within 10
                                        // s ends the thread. Otherwise bBreak stays true and the
                                        // loop starts the server again.
                                        if (Events[(int)ServerCoreEvents.abort].WaitOne(10000, false)) { bBreak = false; break; }
                                    }
                                    else
                                    {
                                        // After shutdown.exe, an abort seen within a 60 s wait
                                        // runs one forced shutdown. Either way bBreak is false and
                                        // the thread ends.
                                        if (Events[(int)ServerCoreEvents.abort].WaitOne(60000, false))
                                        {
                                            this.ShutdownSystem(12);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    this.OutputLog(LogLevel.Fatal, "Shutdown Error " + ex.ToString());
                                    bBreak = false; break;
                                }
                            }

                            // After an adapter change or a socket failure the loop starts again,
                            // unless abort is set.
                            if (state == stateCode.falseret) { this.OutputLog(LogLevel.Trace, "Adapter Event Hit"); this.Events[(int)ServerCoreEvents.sysevent].Reset(); bBreak = !this.Events[(int)ServerCoreEvents.abort].WaitOne(0, false); }
                        }
                    } while (bBreak);
                }
            }
            catch (Exception ex) { this.OutputLog(LogLevel.Fatal, "Dispose Exception Catch " + ex.ToString()); }
            // Sits after the catch, so the handler is removed even when the loop ended by an
            // exception.
            NetworkChange.NetworkAddressChanged -= new NetworkAddressChangedEventHandler(NetworkChange_NetworkAddressChanged);
            this.OutputLog(LogLevel.Trace, "Thread End");
        }

        /// <summary>
        /// Runs on a framework thread pool thread; setting the sysevent event makes the socket server
        /// return falseret.
        /// </summary>
        private void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
            // The result is discarded; with bNoWait true the check only logs and never touches the
            // events. sysevent stays set until ThreadFunc resets it after the server returns
            // falseret.
            this.InterfaceCheck(true);
            this.Events[(int)ServerCoreEvents.sysevent].Set();
        }
    }

}
