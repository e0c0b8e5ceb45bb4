/*
 * Hands out byte buffers rented from the shared array pool, each wrapped so that disposing it
 * returns its array to the pool. The requested length is kept separately from the array because
 * the pool may return a longer array. After disposal the wrapper drops its array, so later access
 * to Bytes throws and a second dispose only logs.
 */
using System;
using System.Buffers;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Connection.Connection.Services;

[Export(typeof(IBufferPoolService))]
public sealed class BufferPoolService : IBufferPoolService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("BufferPoolService");

    private readonly ArrayPool<byte> _arrayPool = ArrayPool<byte>.Shared;

    public IBuffer Rent(int length)
    {
        // Bytes.Length can be larger than length, for example when 100 bytes are requested, so
        // readers must rely on Length instead.
        return new BufferFromPool(this, _arrayPool.Rent(length), length);
    }

    private class BufferFromPool : IBuffer
    {
        private readonly BufferPoolService _parent;
        private byte[]? _bytes;

        public BufferFromPool(BufferPoolService parent, byte[] bytes, int length)
        {
            _parent = parent;
            _bytes = bytes;
            Length = length;
        }

        public byte[] Bytes => _bytes ?? throw new ObjectDisposedException(nameof(BufferFromPool));

        public int Length { get; private set; }

        public void Dispose()
        {
            // A second Dispose must not return the array again, or the pool could hand the same
            // array to two renters at once.
            if (_bytes == null)
            {
                _logger.DevError("Double dispose is prohibited for BufferFromPool");
                return;
            }

            _parent._arrayPool.Return(_bytes);
            _bytes = null;
            Length = 0;
        }
    }
}
