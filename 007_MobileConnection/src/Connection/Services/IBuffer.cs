using System;

namespace Mobile.Connection.Connection.Services
{
    /// <summary>
    /// Bytes of one message. Bytes may be longer than Length; only the first Length bytes count.
    /// Dispose gives the array back to where it came from.
    /// </summary>
    public interface IBuffer : IDisposable
    {
        byte[] Bytes { get; }

        int Length { get; }
    }
}
