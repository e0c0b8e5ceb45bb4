/*
 * Store and delete action codes. No member is 0, so default(ProtoCHPreferenceUpdateAction) is
 * neither.
 */
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public enum ProtoCHPreferenceUpdateAction
    {
        STORE_PREFERENCE = 1,
        DELETE_PREFERENCE = 2,
    }
}
