using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// How the user signed in or up: with a password, or through an external provider.
    /// </summary>
    [ProtoContract()]
    public enum ProtoCHSignupType
    {
        REGULAR = 0,
        FACEBOOK = 1,
        GOOGLE = 2,
        APPLE = 3,
        OAUTH = 4,
    }
}
