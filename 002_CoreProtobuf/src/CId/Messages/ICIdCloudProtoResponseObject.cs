namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// A hub cloud storage response: every one carries the status of the operation.
    /// </summary>
    public interface ICIdCloudProtoResponseObject
    {
        ProtoHubCloudOperationStatus Status { get; }
    }
}
