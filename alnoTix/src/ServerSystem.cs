/*
 * Keeps at most one ServerCore for the process behind static Start and Stop. Start disposes any
 * running instance before building a new one from a single-entry parameter list, and Stop disposes
 * the instance and clears it.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using telledorLib;
using System.Net.NetworkInformation;
using System.Windows.Forms;


namespace alnoTix
{
    public static class ServerSystem
    {
        static ServerCore sc = null;

        public static void Start(ServerParams pms)
        {
            if (sc != null) { sc.Dispose(); }
            sc = null;
            List<ServerParams> spm = new List<ServerParams>();
            spm.Add(pms);
            sc = new ServerCore(spm);
        }

        public static void Stop()
        {
            if (sc == null) { return; }
            sc.Dispose();
            sc = null;
        }

    }
}
