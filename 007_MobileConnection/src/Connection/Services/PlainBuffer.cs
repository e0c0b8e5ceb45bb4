/*
 * Byte buffer over a caller-supplied array; the array is not copied. Dispose drops the reference,
 * and any later Bytes or Length access throws ObjectDisposedException.
 */
using System;
using Core.Tools.Extensions;
using JetBrains.Annotations;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Connection.Connection.Services
{
    public class PlainBuffer : IBuffer
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PlainBuffer));
        private byte[] _bytes;

        public PlainBuffer([NotNull] byte[] bytes)
        {
            _bytes = bytes;
        }

        [NotNull]
        public byte[] Bytes => _bytes ?? throw new ObjectDisposedException(nameof(PlainBuffer));

        public int Length => Bytes.Length;

        public void Dispose()
        {
            // A second Dispose logs a dev error and returns instead of throwing.
            if (_bytes == null)
            {
                _logger.DevError("Double dispose is prohibited for PlainBuffer");
                return;
            }

            _bytes = null;
        }
    }
}
