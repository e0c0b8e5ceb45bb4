/*
 * Plant status codes. 0 is the unknown value and is also the enum's default.
 */
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public enum ProtoCHPlantStatus
    {
        PLANT_STATUS_UNKNOWN = 0,
        PLANT_STATUS_FULL = 1,
        PLANT_STATUS_READ_ONLY = 2,
        PLANT_STATUS_DISABLED = 3,
    }
}
