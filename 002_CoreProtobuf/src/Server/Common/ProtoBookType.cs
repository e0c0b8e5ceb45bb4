/*
 * Two book types that protobuf-net serializes as the numbers 1 and 2.
 */
using ProtoBuf;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract()]
    public enum ProtoBookType
    {
        BOOK_A = 1,
        BOOK_B = 2,
    }
}
