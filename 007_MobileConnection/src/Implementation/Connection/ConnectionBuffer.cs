/*
 * A growable in-memory byte buffer. Appends always go to the end, and Reset empties it.
 */
using Mobile.Connection.Connection.Network;
using Mobile.Connection.Connection.Services;

namespace Mobile.Connection.Implementation.Connection;

public class ConnectionBuffer : IConnectionBuffer
{
    public const int InitialBufferCapacity = 65535;
    private readonly MemoryStream _stream;

    public ConnectionBuffer()
    {
        _stream = new MemoryStream(InitialBufferCapacity);
    }

    /// <summary>
    /// Returns the whole buffered content as a single array and leaves the buffer intact.
    /// </summary>
    public IEnumerable<byte[]> ExtractMessages()
    {
        var list = new List<byte[]>();
        var seekTo = 0;
        var info = new byte[_stream.Length];
        _stream.Seek(seekTo, SeekOrigin.Begin);
        _stream.ReadExactly(info, 0, info.Length);
        list.Add(info);
        return list;
    }

    public void Append(IBuffer buffer)
    {
        Append(buffer.Bytes, buffer.Length);
    }

    public void Reset()
    {
        _stream.SetLength(0);
    }

    public void Append(byte[] data)
    {
        Append(data, data.Length);
    }

    /// <summary>
    /// The code seeks to the end before writing because reads move the position. Capacity at least
    /// doubles: with capacity 65535 and length 65000, appending 1000 bytes needs 66000, so capacity
    /// becomes 131070.
    /// </summary>
    private void Append(byte[] data, int bytesToAppend)
    {
        _stream.Seek(0L, SeekOrigin.End);
        var length = bytesToAppend + (int)_stream.Length;

        if (length > _stream.Capacity)
        {
            _stream.Capacity = Math.Max(length, _stream.Capacity * 2);
        }

        _stream.Write(data, 0, bytesToAppend);
    }
}
