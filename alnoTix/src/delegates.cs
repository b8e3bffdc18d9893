/*
 * Callback signatures for client controllers; disconnects also carry a SocketError, and health
 * checks pass only the sender.
 */
using System.Net.Sockets;

namespace alnoTix {
    internal delegate void IPv4ClientDisconnect(IPv4ClientCtrl sender, SocketError errorCode);
    internal delegate void IPv4ClientHealthCheck(IPv4ClientCtrl sender);
    internal delegate void IPv6ClientDisconnect(IPv6ClientCtrl sender, SocketError errorCode);
}
