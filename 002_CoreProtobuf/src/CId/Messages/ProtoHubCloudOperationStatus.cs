using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Outcome of a hub cloud storage operation; callers treat every status but Success as an error
    /// named after the status.
    /// </summary>
    [ProtoContract()]
    public enum ProtoHubCloudOperationStatus
    {
        Success = 1,
        /// <summary>
        /// The object was changed by someone else, or already exists.
        /// </summary>
        ProtoHubCloudOperationStatusVersionConflict = 2,
        ProtoHubCloudOperationStatusNotFound = 3,
        ProtoHubCloudOperationStatusInternalError = 4,
    }
}
