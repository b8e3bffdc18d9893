/*
 * Wraps one accepted TCP socket. A chain of asynchronous receives fills a FIFO buffer, RecvDatas
 * splits that buffer into header-plus-body messages, and DispatchRecvMsg answers health-check
 * requests and raises OnClientHealthCheck. Socket errors, a zero-byte read and exceptions in the
 * callback are all reported through OnClientDisconnect. The parsing state is kept in fields and
 * relies on only one receive being outstanding at a time.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using telledorLib;


namespace alnoTix
{
    class IPv4ClientCtrl : IDisposable
    {
        #region "Event"
        public event IPv4ClientDisconnect OnClientDisconnect;
        public event IPv4ClientHealthCheck OnClientHealthCheck;
        #endregion

        #region "Constructor"
        public IPv4ClientCtrl(Socket sock, IPv4ClientDisconnect onDisconnect, IPv4ClientHealthCheck onHealthCheck)
        {
            this._sock = sock;
            // The owner's handlers are added before the first receive, so no early message is lost.
            this.OnClientDisconnect += onDisconnect;
            this.OnClientHealthCheck += onHealthCheck;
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
                IPv4ClientCtrl client = (IPv4ClientCtrl)async.AsyncState;
                Socket sock = client.socket;
                // With this out-parameter overload, socket errors come back in errorCode instead
                // of being thrown; nRet is the number of bytes received.
                int nRet = sock.EndReceive(async, out errorCode);
                if(errorCode != SocketError.Success)
                {
                    Console.WriteLine(errorCode);
                    if(this.OnClientDisconnect != null) { this.OnClientDisconnect(this, errorCode); }
                    return;
                }
                if(nRet > 0)
                {
                    this.RecvDatas(nRet);
                    // The next receive starts only after RecvDatas has copied and parsed this
                    // chunk, so recvBuf is never refilled while it is in use.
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
                // Any exception is reported as Disconnecting. That includes a receive that
                // completes after Dispose has closed or cleared the socket, so Dispose can itself
                // lead to a disconnect event.
                if (this.OnClientDisconnect != null) { this.OnClientDisconnect(this, SocketError.Disconnecting); }
            }
        }

        /// <summary>
        /// Appends the new bytes, then parses as many whole messages as are buffered. A header is
        /// read once, and bRecving keeps it across receives until its body has arrived.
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
                    // A header without ID 8086 discards everything buffered, and parsing starts
                    // again from the next bytes to arrive.
                    if (this.recvHDR.ID != 8086)
                    {
                        this.msRecv.RemoveDatas(-1);
                        this.bRecving = false;
                        continue;
                    }
                    // For a partial body, Length is reduced by the bytes already here and those
                    // bytes are dropped, so Length becomes the count still to come. Example:
                    // Length 100 with 40 buffered leaves Length 60 and bRecving true, and a later
                    // receive of 60 or more bytes reaches dispatch.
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

        private bool DispatchRecvMsg()
        {
            switch (this.recvHDR.MsgCode)
            {
                case 1: {
                    if (this.recvHDR.MsgType == 0)  // request
                    {
                        this.SendHealthCheck(1);    // response
                    }
                    // Raised for both a request and a response, after any reply has been sent.
                    if(this.OnClientHealthCheck != null) { this.OnClientHealthCheck(this); }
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
        /// Sends a header-only message (Length 0) synchronously and returns false when the socket
        /// is gone or the send throws. It runs on the receive callback thread for replies and on
        /// the caller's thread for ConnectCheck.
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
        /// Closing the socket ends any pending receive, which then reaches OnRecv. Clearing _sock
        /// makes later health-check sends return false.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (this._sock != null) { this._sock.Close(); }
            }
            catch { /* 何もしない */ }
            this._sock = null;
        }
        #endregion

        #region "Private Filed"
        private Socket _sock;
        private byte[] recvBuf = new byte[1024];
        private FIFOStream msRecv = new FIFOStream();
        private sHDR recvHDR = new sHDR();
        /// <summary>
        /// True once recvHDR holds a parsed header whose body has not yet been consumed.
        /// </summary>
        private bool bRecving;
        #endregion
    }
}
