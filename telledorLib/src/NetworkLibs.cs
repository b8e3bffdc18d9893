using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace telledorLib {
    /// <summary>
    /// One network adapter as the window lists it; an address is "" when the adapter has none.
    /// </summary>
    public class InterfaceParam {
        public string InterfaceName { get; private set; }
        public string MACAddress { get; private set; }
        public string IPAddressV4 { get; private set; } = "";
        public string IPAddressV6 { get; private set; } = "";
        public bool SupportIPv4 { get; private set; }
        public bool SupportIPv6 { get; private set; }
        private bool up;

        internal InterfaceParam(NetworkInterface nic) {
            this.InterfaceName = nic.Name;
            this.MACAddress = nic.GetPhysicalAddress().ToString();
            this.SupportIPv4 = nic.Supports(NetworkInterfaceComponent.IPv4);
            this.SupportIPv6 = nic.Supports(NetworkInterfaceComponent.IPv6);
            this.up = nic.OperationalStatus == OperationalStatus.Up;
            foreach (UnicastIPAddressInformation ua in nic.GetIPProperties().UnicastAddresses) {
                if (ua.Address.AddressFamily == AddressFamily.InterNetwork && this.IPAddressV4 == "") {
                    this.IPAddressV4 = ua.Address.ToString();
                }
                if (ua.Address.AddressFamily == AddressFamily.InterNetworkV6 && this.IPAddressV6 == "") {
                    this.IPAddressV6 = ua.Address.ToString();
                }
            }
        }

        /// <summary>
        /// The adapter is up and holds an address.
        /// </summary>
        public bool EnabledIPs() {
            return this.up && (this.IPAddressV4 != "" || this.IPAddressV6 != "");
        }
    }

    public static class NetworkLibs {
        /// <summary>
        /// The machine's adapters, loopback left out.
        /// </summary>
        public static List<InterfaceParam> GetNetworkInterfaceList() {
            List<InterfaceParam> list = new List<InterfaceParam>();
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces()) {
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback) { continue; }
                list.Add(new InterfaceParam(nic));
            }
            return list;
        }

        /// <summary>
        /// The IPv4 address of the adapter with this MAC while it is up, else null.
        /// </summary>
        public static IPAddress isEnabledInterfaceIPv4(string mac) {
            return EnabledAddress(mac, p => p.IPAddressV4);
        }

        /// <summary>
        /// The IPv6 address of the adapter with this MAC while it is up, else null.
        /// </summary>
        public static IPAddress isEnabledInterfaceIPv6(string mac) {
            return EnabledAddress(mac, p => p.IPAddressV6);
        }

        private static IPAddress EnabledAddress(string mac, Func<InterfaceParam, string> address) {
            foreach (InterfaceParam p in GetNetworkInterfaceList()) {
                if (p.MACAddress == mac && p.EnabledIPs() && address(p) != "") {
                    return IPAddress.Parse(address(p));
                }
            }
            return null;
        }
    }
}
