using System.Collections.Generic;
using Mobile.Connection.Connection.Services;

namespace Mobile.Connection.Connection.Network;

/// <summary>
/// Collects received bytes until they are taken out as messages.
/// </summary>
public interface IConnectionBuffer
{
    IEnumerable<byte[]> ExtractMessages();

    void Append(IBuffer buffer);

    void Append(byte[] data);

    void Reset();
}
