/*
 * Holds the settings for one server: an IPv4 and an IPv6 endpoint, each given as a MAC and a port.
 * It also holds three shutdown numbers that start at 8, 30 and 4 and can be changed freely.
 */
namespace telledorLib {
    /// <summary>
    /// One server endpoint: the IPv4 and IPv6 adapter MAC and port ("" MAC meaning every
    /// adapter), and the idle-shutdown settings.
    /// </summary>
    public class ServerParams {
        public int ShutdownParam { get; set; } = 8;
        public int IntervalTime { get; set; } = 30;
        public int MaxRetry { get; set; } = 4;

        /// <summary>
        /// Each family is turned on only through its Set method, and nothing here turns it off
        /// again, so Enabled stays false until SetIPv4 or SetIPv6 has run.
        /// </summary>
        public bool EnabledIPv4 { get; private set; }
        public bool EnabledIPv6 { get; private set; }
        public bool Enabled { get { return this.EnabledIPv4 || this.EnabledIPv6; } }

        public string IPv4MAC { get; private set; } = "";
        public string IPv6MAC { get; private set; } = "";
        public int IPv4Port { get; private set; }
        public int IPv6Port { get; private set; }

        public ServerParams() { }

        /// <summary>
        /// Copies every property, and all of them are strings, ints or bools, so changing the copy
        /// leaves src as it was.
        /// </summary>
        public ServerParams(ServerParams src) {
            this.ShutdownParam = src.ShutdownParam;
            this.IntervalTime = src.IntervalTime;
            this.MaxRetry = src.MaxRetry;
            this.EnabledIPv4 = src.EnabledIPv4;
            this.EnabledIPv6 = src.EnabledIPv6;
            this.IPv4MAC = src.IPv4MAC;
            this.IPv6MAC = src.IPv6MAC;
            this.IPv4Port = src.IPv4Port;
            this.IPv6Port = src.IPv6Port;
        }

        public void SetIPv4(string mac, int port) {
            this.IPv4MAC = mac;
            this.IPv4Port = port;
            this.EnabledIPv4 = true;
        }

        public void SetIPv6(string mac, int port) {
            this.IPv6MAC = mac;
            this.IPv6Port = port;
            this.EnabledIPv6 = true;
        }
    }
}
