/*
 * Exposes an unsigned 32-bit MaximumSimilarErrorsSent value and a URL chosen per description
 * string.
 */
using System;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    public interface IObdaViaParametersProvider
    {
        UInt32 MaximumSimilarErrorsSent { get; }
        string GetUrl(string description);
    }
}
