/*
 * Uses the same receive-and-parse scheme as the IPv4 client controller. Asynchronous receives fill
 * a FIFO, RecvDatas splits it into header-plus-body messages, and DispatchRecvMsg answers
 * health-check requests. No event is raised for a health check. Only OnClientDisconnect reports to
 * the owner, for a socket error, a zero-byte read or an exception in the callback.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using telledorLib;


namespace alnoTix
{
    class IPv6ClientCtrl : IDisposable
    {
        #region "Event"
        public event IPv6ClientDisconnect OnClientDisconnect;
        #endregion
        
        #region "Constructor"
        public IPv6ClientCtrl(Socket sock, IPv6ClientDisconnect onDisconnect)
        {
            this._sock = sock;
            // The owner's handler is added before the first receive, so no early close is lost.
            this.OnClientDisconnect += onDisconnect;
            // The controller is passed as the async state and cast back in OnRecv to reach its
            // socket.
            this._sock.BeginReceive(this.recvBuf, 0, this.recvBuf.Length, SocketFlags.None, new AsyncCallback(this.OnRecv), this);
        }
        #endregion

        #region "Property"
        public Socket socket { get { return this._sock; } }
        #endregion

        #region "Recv Message"
        private void OnRecv(IAsyncResult async)
        {
            try
            {
                SocketError errorCode;
                IPv6ClientCtrl client = (IPv6ClientCtrl)async.AsyncState;
                Socket sock = client.socket;
                // Socket errors arrive in errorCode rather than as an exception; nRet is the byte
                // count, and 0 means the peer has closed.
                int nRet = sock.EndReceive(async, out errorCode);
                if (errorCode != SocketError.Success)
                {
                    Console.WriteLine(errorCode);
                    if (this.OnClientDisconnect != null) { this.OnClientDisconnect(this, errorCode); }
                    return;
                }
                if (nRet > 0)
                {
                    this.RecvDatas(nRet);
                    // Re-armed only after this chunk is parsed, so recvBuf, msRecv and recvHDR are
                    // never used by two callbacks at once.
                    this._sock.BeginReceive(this.recvBuf, 0, this.recvBuf.Length, SocketFlags.None, new AsyncCallback(this.OnRecv), client);
                }
                else
                {
                    if (this.OnClientDisconnect != null) { this.OnClientDisconnect(this, SocketError.Disconnecting); }
                    sock.Close();
                    sock = null;
                }
            }
            catch
            {
                // This also covers a receive finishing after Dispose has closed or cleared the
                // socket, so disposing can raise a disconnect event.
                if (this.OnClientDisconnect != null) { this.OnClientDisconnect(this, SocketError.Disconnecting); }
            }
        }

        /// <summary>
        /// Buffers the chunk and loops until it runs short of a header or a body. bRecving carries
        /// a parsed header into later receives.
        /// </summary>
        private void RecvDatas(int RecvLen)
        {
            this.msRecv.Write(this.recvBuf, 0, RecvLen);
            for (; ; )
            {
                if (!this.bRecving)
                {
                    if (this.msRecv.Length < this.recvHDR.Sizeof()) { break; }
                    this.recvHDR.Deserialize(this.msRecv);
                    this.bRecving = true;
                }

                if (this.bRecving)
                {
                    if (this.recvHDR.ID != 8086)
                    {
                        this.msRecv.RemoveDatas(-1);
                        this.bRecving = false;
                        continue;
                    }
                    // Example: a header with Length 30 and 12 body bytes buffered sets Length to
                    // 18 and drops those 12 bytes. Dispatch waits until at least 18 more bytes
                    // have arrived.
                    if (this.msRecv.Length < this.recvHDR.Length)
                    {
                        this.recvHDR.Length -= (int)this.msRecv.Length;
                        this.msRecv.RemoveDatas(-1);
                        break;
                    }
                    this.bRecving = this.DispatchRecvMsg();
                }
            }
        }

        /// <summary>
        /// Only MsgCode 1 is acted on. Every message's body is then removed unread, and false is
        /// returned so the next header is parsed.
        /// </summary>
        private bool DispatchRecvMsg()
        {
            switch (this.recvHDR.MsgCode)
            {
                case 1: {
                    if (this.recvHDR.MsgType == 0)  // request
                    {
                        this.SendHealthCheck(1);    // response
                    }
                } break;
                default: { /* nothing */ } break;
            }
            this.msRecv.RemoveDatas(this.recvHDR.Length);
            return false;
        }
        #endregion
        

        #region "Send Message"
        public bool ConnectCheck()
        {
            return this.SendHealthCheck(0);
        }

        /// <summary>
        /// Sends a header with Length 0 and no body. Returns false if the socket is null or Send
        /// throws.
        /// </summary>
        private bool SendHealthCheck(int MsgType)       // 0:request, 1:response
        {
            if (this._sock == null) { return false; }
            try
            {
                sHDR hdr = new sHDR();
                hdr.ID = 8086;
                hdr.MsgCode = 1;
                hdr.MsgType = MsgType;
                hdr.Length = 0;
                using (FIFOStream ms = new FIFOStream())
                {
                    hdr.Serialize(ms);
                    this._sock.Send(ms.ToArray());
                }
                return true;
            }
            catch { /* 何も返さない */ }
            return false;
        }
        #endregion

        #region "Dispose"
        /// <summary>
        /// Any pending receive ends once the socket is closed. _sock is cleared even if Close
        /// throws.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (this._sock != null) { this._sock.Close(); }
            }
            catch { /*何もしない */ }
            this._sock = null;
        }
        #endregion


        #region "Private Filed"
        private Socket _sock;
        /// <summary>
        /// Chunk size per receive; longer messages build up across receives in msRecv.
        /// </summary>
        private byte[] recvBuf = new byte[1024];
        private FIFOStream msRecv = new FIFOStream();
        private sHDR recvHDR = new sHDR();
        /// <summary>
        /// Set between parsing a header and consuming its body.
        /// </summary>
        private bool bRecving;
        #endregion
    }
}
