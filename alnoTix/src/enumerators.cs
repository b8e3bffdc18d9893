/*
 * Defines event codes for the network and server cores, plus a four-valued result code.
 */
namespace alnoTix {
    internal enum NetworkCoreEvents {
        abort = 0,
        sysevent = 1,
        clientconnect = 2,
        clienthealth = 3,
        clientclose = 4,
        /// <summary>
        /// EventCount equals the number of events listed before it.
        /// </summary>
        EventCount = 5
    }
    internal enum ServerCoreEvents {
        abort = 0,
        sysevent = 1,
        EventCount = 2
    }
    internal enum stateCode { 
        abort = 0,
        falseret = 1,
        timeoutret = 2,
        trueret = 3
    }
}
