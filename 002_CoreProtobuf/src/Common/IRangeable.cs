using System;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// A request for a time range; both bounds are stored as Unix milliseconds.
    /// </summary>
    public interface IRangeable
    {
        void SetFrom(DateTime value);

        void SetTo(DateTime value);
    }
}
