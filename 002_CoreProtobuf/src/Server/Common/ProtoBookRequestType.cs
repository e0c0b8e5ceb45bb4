using ProtoBuf;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// Which books a list request covers.
    /// </summary>
    [ProtoContract()]
    public enum ProtoBookRequestType
    {
        ALL_BOOKS_REQUEST = 0,
        BOOK_A_REQUEST = 1,
        BOOK_B_REQUEST = 2,
    }
}
