using System;

namespace Core.Protobuf
{
    /// <summary>
    /// An item of a chunked list that carries the time it was created.
    /// </summary>
    public interface IStampable
    {
        DateTime GetCreationStamp();
    }
}
