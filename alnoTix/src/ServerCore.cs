/*
 * Creates and starts one ConnectCtrl per ServerParams entry, then on disposal stops every
 * controller before removing and disposing each one.
 */
using System;
using System.Collections.Generic;
using telledorLib;
namespace alnoTix {
    internal class ServerCore : IDisposable {

        List<ConnectCtrl> ctrls = new List<ConnectCtrl>();

        public ServerCore(List<ServerParams> pms) {
            int id = 1;
            foreach(var i in pms) {
                ConnectCtrl c = new ConnectCtrl(i);
                // Ids start at 1 and follow list order, so the third entry gets id 3.
                c.Start(id);
                ctrls.Add(c);
                id++;
            }
        }

        public void Dispose() {
            foreach(var i in ctrls) {
                i.Stop();
            }
            while(ctrls.Count > 0) {
                var i = ctrls[0];
                ctrls.Remove(i);
                i.Dispose();
            }
        }
    }
}
