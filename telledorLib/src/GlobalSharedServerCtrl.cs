using System;
using System.Threading;

namespace telledorLib {
    /// <summary>
    /// The server's state flags, which the window reads.
    /// </summary>
    public enum GlobalEvents {
        bServerActive = 0,
        bInterfaceReady = 1,
        bServerListen = 2,
        bConnectExist = 3,
    }

    /// <summary>
    /// The flags of server id, one named manual-reset event each, so every instance with the same
    /// id sees the same flags. Dispose clears this instance's flags and closes its handles.
    /// </summary>
    public class GlobalSharedServerCtrl : IDisposable {
        private const int FlagCount = 4;
        private EventWaitHandle[] flags = new EventWaitHandle[FlagCount];

        public GlobalSharedServerCtrl(int id) {
            for (int i = 0; i < FlagCount; ++i) {
                this.flags[i] = new EventWaitHandle(false, EventResetMode.ManualReset,
                    "Global\\telledorLib_Server" + id + "_" + ((GlobalEvents)i).ToString());
            }
        }

        public void Set(GlobalEvents e) { this.flags[(int)e].Set(); }

        public void Reset(GlobalEvents e) { this.flags[(int)e].Reset(); }

        public bool Check(GlobalEvents e) { return this.flags[(int)e].WaitOne(0, false); }

        public void Dispose() {
            foreach (EventWaitHandle h in this.flags) {
                h.Reset();
                h.Close();
            }
        }
    }
}
