/*
 * Runs the TCP listener for one round of ConnectCtrl's loop. Start binds and listens on the
 * configured port, arms an async accept, and then blocks in MainLoop, which waits on five
 * manual-reset events until abort, an adapter change or the idle timeout ends the round. Accept
 * and client callbacks run on socket threads: they only add clients under the list's lock and set
 * events. MainLoop, on the calling thread, resets each event it handles and prunes clients by
 * sending health requests. Initialize must run before Start, and Dispose after Start returns;
 * Start's finally closes the listener and the clients before the stateCode goes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using telledorLib;


namespace alnoTix
{
    /// <summary>
    /// A server takes the shared abort and adapter events in Initialize, then Start blocks until it
    /// returns a stateCode.
    /// </summary>
    abstract class TCPServer : IDisposable
    {
        /// <summary>
        /// Dispose indexes entries 2 to 4 of the list built here, so Initialize has to run before
        /// Dispose as well as before Start.
        /// </summary>
        public abstract void Initialize(List<ManualResetEvent> eventList);
        public abstract stateCode Start(ServerParams pms, GlobalSharedServerCtrl gsc);
        public abstract void Dispose();
    }

    /// <summary>
    /// This IPv6 variant ignores IntervalTime and MaxRetry: it checks every 30 s and times out
    /// after 20 checks, about 10 minutes.
    /// </summary>
    class IPv6Server : TCPServer
    {
        // class Members
        private List<ManualResetEvent> events = new List<ManualResetEvent>();
        /// <summary>
        /// Accept callbacks add to this list while MainLoop's thread prunes it, so every access
        /// locks the list itself.
        /// </summary>
        private List<IPv6ClientCtrl> ipv6Clients = new List<IPv6ClientCtrl>();
        /// <summary>
        /// Set by Start before MainLoop runs; only MainLoop and MainteClientSockets use it, never
        /// the socket callbacks.
        /// </summary>
        private GlobalSharedServerCtrl gsc;

        /// <summary>
        /// The index order is used by MainLoop's sigcode values and by the callbacks: 0 abort, 1
        /// adapter, 2 connect, 3 health, 4 disconnect.
        /// </summary>
        public override void Initialize(List<ManualResetEvent> eventList)
        {
            // The abort and adapter events are shared by reference, so a Set from ConnectCtrl or
            // its address-change handler wakes this server's wait directly.
            this.events.Add(eventList[(int)ServerCoreEvents.abort]);      //abort
            this.events.Add(eventList[(int)ServerCoreEvents.sysevent]);      //adapterChange
            this.events.Add(new ManualResetEvent(false));   //connect
            this.events.Add(new ManualResetEvent(false));   //healthcheck
            this.events.Add(new ManualResetEvent(false));   //disconnect
        }

        /// <summary>
        /// Only the events this object created are closed; 0 and 1 belong to ConnectCtrl.
        /// </summary>
        public override void Dispose()
        {
            // After Clear, a late socket callback that indexes events throws, and its own catch
            // block absorbs the error.
            this.events[(int)NetworkCoreEvents.clientconnect].Close(); this.events[(int)NetworkCoreEvents.clienthealth].Close(); this.events[(int)NetworkCoreEvents.clientclose].Close(); this.events.Clear();
        }

        private stateCode MainLoop(ServerParams pms)
        {
            TimeSpan tSpan = new TimeSpan(0, 0, 30);
            int retrycnt = 0;

            while (true)
            {
                this.gsc.Set(GlobalEvents.bServerListen);
                // WaitAny returns the lowest index among signalled handles, so abort beats an
                // adapter change, and both beat client events set at the same moment.
                int sigcode = WaitHandle.WaitAny(this.events.ToArray(), tSpan, false);
                if (sigcode == WaitHandle.WaitTimeout)
                {
                    this.OutputLog(LogLevel.Trace, "Socket Server Timeout Check");

                    // bServerListen is cleared only for the maintenance pass; the top of the loop
                    // sets it again on the next round.
                    this.gsc.Reset(GlobalEvents.bServerListen);
                    retrycnt++;
                    if (retrycnt < 20)
                    {
                        this.OutputLog(LogLevel.Trace, "Maintenance");
                        // While clients are still there, the idle count starts again, so it times
                        // out only once every client is gone.
                        if (this.MainteClientSockets()) { retrycnt = 0; continue; }
                        this.gsc.Reset(GlobalEvents.bConnectExist);
                        continue;
                    }
                    return stateCode.timeoutret;
                }

                // Any signalled event counts as activity and restarts the idle count.
                retrycnt = 0;
                if (sigcode == (int)NetworkCoreEvents.abort)
                {
                    return stateCode.abort;   // アボート
                }
                else if (sigcode == (int)NetworkCoreEvents.sysevent)      // アダプタ変更イベント
                {
                    return stateCode.falseret;
                }
                else if(sigcode == (int)NetworkCoreEvents.clientconnect)      // Client接続
                {
                    this.OutputLog(LogLevel.Trace, "Client Connect");
                    // These are manual-reset events, so each one handled must be reset, or WaitAny
                    // would return it again at once; abort and the adapter event are left set here
                    // for ConnectCtrl to see.
                    this.events[(int)NetworkCoreEvents.clientconnect].Reset();
                    this.gsc.Set(GlobalEvents.bServerListen);
                    this.gsc.Set(GlobalEvents.bConnectExist);
                }
                else if(sigcode == (int)NetworkCoreEvents.clienthealth)      // Client監視
                {
                    this.OutputLog(LogLevel.Trace, "Client Health Check");
                    this.events[(int)NetworkCoreEvents.clienthealth].Reset();
                    this.gsc.Set(GlobalEvents.bServerListen);
                    this.gsc.Set(GlobalEvents.bConnectExist);
                }
                else if(sigcode == (int)NetworkCoreEvents.clientclose)      // Client切断
                {
                    this.events[(int)NetworkCoreEvents.clientclose].Reset();
                    // A close only signals. This pass sends a health request to each remaining
                    // client and drops those whose send fails, such as a client that closed its
                    // own socket after reading zero bytes.
                    if (!this.MainteClientSockets())
                    {
                        this.gsc.Reset(GlobalEvents.bConnectExist);
                        this.OutputLog(LogLevel.Trace, "Client All Disconnect");
                    }
                } 
            }
        }

        /// <summary>
        /// If binding or listening throws, it returns falseret, and the caller retries the
        /// interface check and server.
        /// </summary>
        public override stateCode Start(ServerParams pms, GlobalSharedServerCtrl GSC)
        {
            stateCode ret = stateCode.falseret;
            this.gsc = GSC;
            Socket listen = null;
            try
            {
                listen = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                listen.Bind(new IPEndPoint(IPAddress.IPv6Any, pms.IPv6Port));
                // Backlog of 5 pending connections.
                listen.Listen(5);
                listen.BeginAccept(new AsyncCallback(this.IPv6Accept), listen);
                ret = this.MainLoop(pms);
            }
            catch (Exception e) { this.OutputLog(LogLevel.Error, "Exception Catch " + e.ToString()); }
            finally
            {
                // Closing the listener makes the pending BeginAccept complete; IPv6Accept swallows
                // that exception.
                if (listen != null) { listen.Close(); }
                // Runs on every exit path, including abort and timeout, so a round's clients are
                // closed before its stateCode is returned.
                this.DisconnectClients();
            }
            return ret;
        }

        // LogController
        private void OutputLog(LogLevel level, string Msg) { LogCtrl.OutputLog(level, Msg); }

        // 外部インタフェース
        private bool MainteClientSockets()
        {
            // The lock is held across each blocking health-check send, so an accept callback
            // waiting to add a client waits for the whole pass.
            lock(this.ipv6Clients)
            {
                if(this.ipv6Clients.Count == 0) { return false;}
                for(int cnt=0 ; cnt<this.ipv6Clients.Count ; ++cnt)
                {
                    try
                    {
                        IPv6ClientCtrl v = this.ipv6Clients[cnt];
                        if(!v.ConnectCheck())
                        {
                            this.ipv6Clients.Remove(v);
                            v.Dispose();
                            // Stepping the index back after a removal stops the next client, which
                            // has shifted into this slot, from being skipped.
                            cnt--;
                            continue;
                        }
                    }
                    catch { /* Nothing */ }
                }
                // The list can become empty here only through removals in this pass, and then
                // bConnectExist is cleared at once; a list that is empty on entry returns without
                // touching the flag.
                if(this.ipv6Clients.Count == 0) { this.gsc.Reset(GlobalEvents.bConnectExist); return false; }
                return true;
            }
        }

        private void DisconnectClients()
        {
            lock(this.ipv6Clients)
            {
                // Always takes the head of the list, and the catch lets the sweep go on past a
                // client whose Dispose throws.
                while(this.ipv6Clients.Count > 0)
                {
                    try
                    {
                        IPv6ClientCtrl client = this.ipv6Clients[0];
                        this.ipv6Clients.Remove(client);
                        client.Dispose();
                        client = null;
                    }
                    catch { /* nothing */ }
                }
            }
        }

        // 内部インタフェース
        private void IPv6Accept(IAsyncResult async)     // connect -> events[2].set()
        {
            try
            {
                // Set before EndAccept, so the connect event also fires when the listener is
                // closed.
                this.events[(int)NetworkCoreEvents.clientconnect].Set();
                // AsyncState is the listener given to BeginAccept, so the same socket is re-armed
                // below.
                Socket listen = (Socket)async.AsyncState;
                // Only a disconnect handler is passed here, so IPv6 clients never set the health
                // event.
                IPv6ClientCtrl client = new IPv6ClientCtrl(listen.EndAccept(async), this.client_OnClientDisconnect);
                lock(this.ipv6Clients) { this.ipv6Clients.Add(client); }
                // Accept one connection at a time, re-arming only after this client is registered.
                listen.BeginAccept(new AsyncCallback(this.IPv6Accept), listen);
            }
            catch
            {
                // A failed accept re-arms too; once the listener is closed, BeginAccept throws.
                try { ((Socket)async.AsyncState).BeginAccept(new AsyncCallback(this.IPv6Accept), async.AsyncState); }
                catch { /* 何もしない */ }
            }
        }

        /// <summary>
        /// Runs on a socket callback thread; it only signals MainLoop, which does the cleanup.
        /// </summary>
        private void client_OnClientDisconnect(IPv6ClientCtrl sender, SocketError errorCode)
        {
            // Can also run after Dispose has closed and cleared the events, when disposing a
            // client ends its pending receive; the catch absorbs that case.
            try
            {
                this.events[(int)NetworkCoreEvents.clientclose].Set();
            }
            catch { /* 何もしない */ }
        }
    }

    /// <summary>
    /// Idle timeout is IntervalTime seconds times MaxRetry; e.g. 30 s and 20 gives about 10 minutes
    /// with no event.
    /// </summary>
    class IPv4Server : TCPServer
    {
        // class Members
        private List<ManualResetEvent> events = new List<ManualResetEvent>();
        private List<IPv4ClientCtrl> ipv4Clients = new List<IPv4ClientCtrl>();
        private GlobalSharedServerCtrl gsc;

        public override void Initialize(List<ManualResetEvent> eventList)
        {
            this.events.Add(eventList[(int)ServerCoreEvents.abort]);      //abort
            this.events.Add(eventList[(int)ServerCoreEvents.sysevent]);      //adapterChange
            this.events.Add(new ManualResetEvent(false));   //connect
            this.events.Add(new ManualResetEvent(false));   //healthcheck
            this.events.Add(new ManualResetEvent(false));   //disconnect
        }

        public override void Dispose()
        {
            this.events[(int)NetworkCoreEvents.clientconnect].Close(); this.events[(int)NetworkCoreEvents.clienthealth].Close(); this.events[(int)NetworkCoreEvents.clientclose].Close(); this.events.Clear();
        }

        private stateCode MainLoop(ServerParams pms)
        {
            // IntervalTime is in seconds. A value of 0 makes each wait return at once, so with no
            // client connected the MaxRetry timeouts pass almost immediately.
            TimeSpan tSpan = new TimeSpan(0, 0, pms.IntervalTime);
            int maxretrycnt = pms.MaxRetry;
            int retrycnt = 0;

            while (true)
            {
                this.gsc.Set(GlobalEvents.bServerListen);
                int sigcode = WaitHandle.WaitAny(this.events.ToArray(), tSpan, false);
                if (sigcode == WaitHandle.WaitTimeout)
                {
                    this.OutputLog(LogLevel.Trace, "Socket Server Timeout Check");

                    retrycnt++;
                    // A MaxRetry of 1 or less returns timeoutret on the first timeout.
                    if (retrycnt < maxretrycnt)
                    {
                        // Unlike the IPv6 loop, bServerListen stays set while this maintenance
                        // pass runs.
                        if (this.MainteClientSockets())
                        {
                            this.OutputLog(LogLevel.Info, "Maintenance Connect " + retrycnt.ToString());
                            // Any client answering a request resets the idle count, so shutdown
                            // happens only once every client is gone.
                            retrycnt = 0;
                            this.gsc.Set(GlobalEvents.bServerListen);
                            this.gsc.Set(GlobalEvents.bConnectExist);
                            continue;
                        }
                        this.OutputLog(LogLevel.Info, "Maintenance Disconnect " + retrycnt.ToString());
                        // Both flags are cleared, but the next pass sets bServerListen again
                        // before it waits.
                        this.gsc.Reset(GlobalEvents.bServerListen);
                        this.gsc.Reset(GlobalEvents.bConnectExist);
                        continue;
                    }
                    this.OutputLog(LogLevel.Info, "Socket Server Shutdown Start");
                    return stateCode.timeoutret;
                }

                retrycnt = 0;
                if (sigcode == (int)NetworkCoreEvents.abort)
                {
                    return stateCode.abort;   // アボート
                }
                else if (sigcode == (int)NetworkCoreEvents.sysevent)      // アダプタ変更イベント
                {
                    return stateCode.falseret;
                }
                else if(sigcode == (int)NetworkCoreEvents.clientconnect)      // Client接続
                {
                    this.OutputLog(LogLevel.Trace, "Client Connect");
                    this.events[(int)NetworkCoreEvents.clientconnect].Reset();
                    // A connect here sets only bServerListen; bConnectExist waits for a health
                    // message or for a maintenance pass that finds a live client.
                    this.gsc.Set(GlobalEvents.bServerListen);
                }
                else if(sigcode == (int)NetworkCoreEvents.clienthealth)      // Client監視
                {
                    this.OutputLog(LogLevel.Trace, "Client Health Check");
                    // Besides a client's own requests, the replies to ConnectCheck from a
                    // maintenance pass also land here, and each one resets retrycnt.
                    this.events[(int)NetworkCoreEvents.clienthealth].Reset();
                    this.gsc.Set(GlobalEvents.bServerListen);
                    this.gsc.Set(GlobalEvents.bConnectExist);
                }
                else if(sigcode == (int)NetworkCoreEvents.clientclose)      // Client切断
                {
                    this.events[(int)NetworkCoreEvents.clientclose].Reset();
                    if (!this.MainteClientSockets())
                    {
                        this.gsc.Reset(GlobalEvents.bConnectExist);
                        this.OutputLog(LogLevel.Trace, "Client All Disconnect");
                    }
                } 
            }
        }

        public override stateCode Start(ServerParams pms, GlobalSharedServerCtrl GSC)
        {
            stateCode ret = stateCode.falseret;
            this.gsc = GSC;
            Socket listen = null;
            try
            {
                listen = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // IPAddress.Any accepts connections on every local IPv4 address at the configured
                // port.
                listen.Bind(new IPEndPoint(IPAddress.Any, pms.IPv4Port));
                listen.Listen(5);
                listen.BeginAccept(new AsyncCallback(this.IPv4Accept), listen);
                ret = this.MainLoop(pms);
            }
            catch (Exception e) { this.OutputLog(LogLevel.Error, "Exception Catch " + e.ToString()); }
            finally
            {
                if (listen != null) { listen.Close(); }
                this.DisconnectClients();
            }
            return ret;
        }

        // LogController
        private void OutputLog(LogLevel level, string Msg) { LogCtrl.OutputLog(level, Msg); }

        // 外部インタフェース
        private bool MainteClientSockets()
        {
            lock(this.ipv4Clients)
            {
                // Same pruning as the IPv6 server, under the same lock that IPv4Accept takes to
                // add clients.
                if(this.ipv4Clients.Count == 0) { return false;}
                for(int cnt=0 ; cnt<this.ipv4Clients.Count ; ++cnt)
                {
                    try
                    {
                        IPv4ClientCtrl v = this.ipv4Clients[cnt];
                        if(!v.ConnectCheck())
                        {
                            this.ipv4Clients.Remove(v);
                            v.Dispose();
                            cnt--;
                            continue;
                        }
                    }
                    catch { /* Nothing */ }
                }
                // Unlike the IPv6 version, this does not reset bConnectExist; the callers reset
                // it.
                if(this.ipv4Clients.Count == 0) { return false; }
                return true;
            }
        }

        private void DisconnectClients()
        {
            lock(this.ipv4Clients)
            {
                while(this.ipv4Clients.Count > 0)
                {
                    try
                    {
                        IPv4ClientCtrl client = this.ipv4Clients[0];
                        this.ipv4Clients.Remove(client);
                        client.Dispose();
                        client = null;
                    }
                    catch { /* nothing */ }
                }
            }
        }

        // 内部インタフェース
        private void IPv4Accept(IAsyncResult async)     // connect -> events[2].set()
        {
            try
            {
                // Signalled before EndAccept, so MainLoop sees a connect even when the accept then
                // fails.
                this.events[(int)NetworkCoreEvents.clientconnect].Set();
                Socket listen = (Socket)async.AsyncState;
                // Both handlers are attached before the client's first receive, so its health and
                // disconnect messages reach events 3 and 4 of this server.
                IPv4ClientCtrl client = new IPv4ClientCtrl(listen.EndAccept(async), this.client_OnClientDisconnect, this.client_OnClientHealthCheck);
                lock(this.ipv4Clients) { this.ipv4Clients.Add(client); }
                listen.BeginAccept(new AsyncCallback(this.IPv4Accept), listen);
            }
            catch
            {
                try { ((Socket)async.AsyncState).BeginAccept(new AsyncCallback(this.IPv4Accept), async.AsyncState); }
                catch { /* 何もしない */ }
            }
        }

        /// <summary>
        /// Each health message from a client resets the server's idle count through event 3.
        /// </summary>
        private void client_OnClientHealthCheck(IPv4ClientCtrl sender)
        {
            try
            {
                // Runs on a client's receive thread. Like the disconnect handler, it only sets an
                // event, and its catch absorbs calls made after Dispose has cleared the list.
                this.events[(int)NetworkCoreEvents.clienthealth].Set();
            }
            catch { /* 何もしない */ }
        }

        private void client_OnClientDisconnect(IPv4ClientCtrl sender, SocketError errorCode)
        {
            try
            {
                // Several clients closing together may set this event only once before MainLoop
                // resets it; its single maintenance pass then checks all of them.
                this.events[(int)NetworkCoreEvents.clientclose].Set();
            }
            catch { /* 何もしない */ }
        }
    }
}
