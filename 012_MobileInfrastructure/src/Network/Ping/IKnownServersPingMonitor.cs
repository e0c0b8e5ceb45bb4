/*
 * Declares ForceRefresh plus two queries: a nullable KnownServersPingResult and an Exception
 * reference.
 */
using System;

namespace Mobile.Infrastructure.Network.Ping
{
    public interface IKnownServersPingMonitor
    {
        void ForceRefresh();
        KnownServersPingResult? TryGetLastResults();
        Exception TryGetLastException();
    }
}
