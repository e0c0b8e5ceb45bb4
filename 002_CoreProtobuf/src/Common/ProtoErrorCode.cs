using ProtoBuf;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// Error codes every server may answer with. They travel as text (the member name) in errorCode
    /// fields; the numbers only order them.
    /// </summary>
    [ProtoContract()]
    public enum ProtoErrorCode
    {
        NO_ERRORS = 0,
        INCORRECT_CREDENTIALS = 1,
        NO_SUCH_ACCOUNT = 2,
        CLIENT_TIMEOUT = 3,
        NOT_ENOUGH_PERMISSIONS = 4,
        SERVER_BUSY = 5,
        SERVER_READ_ONLY = 6,
        NO_SUCH_SYMBOL = 7,
        INVALID_CLIENT_APP_LICENSE = 8,
        INTERNAL_SERVER_ERROR = 9,
    }
}
