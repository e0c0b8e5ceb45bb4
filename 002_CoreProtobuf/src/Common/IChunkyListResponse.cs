using System.Collections.Generic;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// One page of a list that the server sends in chunks; HasMore tells whether another page follows.
    /// </summary>
    public interface IChunkyListResponse<T>
    {
        bool HasMore { get; }

        IList<T> GetItems();
    }
}
