/*
 * Defines a ConnectionProfile enum and a disposable connectivity contract that exposes internet
 * access, the current profiles and an event raised with a ConnectionState. Because it extends
 * IDisposable, whoever owns an instance is responsible for calling Dispose.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Network
{
    public enum ConnectionProfile
    {
        /// <summary>
        /// Zero is Unknown, so a default or unassigned ConnectionProfile reads as Unknown.
        /// </summary>
        Unknown = 0,
        Bluetooth = 1,
        Cellular = 2,
        Ethernet = 3,
        WiFi = 4,
    }

    public interface IConnectivity : IDisposable
    {
        bool HasInternetAccess { get; }
        /// <summary>
        /// A sequence rather than one value, so several profiles can be reported at once.
        /// </summary>
        IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
        event Action<ConnectionState> ConnectivityChangedInUIThread;
    }
}
