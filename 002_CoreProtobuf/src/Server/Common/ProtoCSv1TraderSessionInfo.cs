/*
 * Describes one trader session as a protobuf-net message: a required id, creation timestamp and
 * login, plus five optional strings for the application type, broker name, IP address, MAC address
 * and machine id. Each optional string keeps a nullable backing field, so reading it never returns
 * null while the serializer can still tell whether it was set. The log method passes that set flag
 * for each optional string.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[System.Diagnostics.DebuggerDisplay("ApplicationType:{ApplicationType};BrokerName:{BrokerName};CreateTimestamp:{CreateTimestamp};Id:{Id};IpAddress:{IpAddress};Login:{Login};MacAddress:{MacAddress};MachineId:{MachineId}")]
public class ProtoCSv1TraderSessionInfo : ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject
{
    private ProtoBuf.IExtension __pbn__extensionData;
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// The three leading fields are required and are written even when they hold 0.
    /// </summary>
    [ProtoMember(1, Name = @"id", IsRequired = true)]
    public long Id { get; set; }

    /// <summary>
    /// Stored as a raw long; it is formatted as a timestamp only when logged.
    /// </summary>
    [ProtoMember(2, Name = @"createTimestamp", IsRequired = true)]
    public long CreateTimestamp { get; set; }

    [ProtoMember(3, Name = @"login", IsRequired = true)]
    public long Login { get; set; }

    /// <summary>
    /// An unset value reads as "", but only an assigned value is written, so an empty string set on
    /// purpose still goes on the wire and an unset one does not.
    /// </summary>
    private string? __pbn__ApplicationType;
    [ProtoMember(4, IsRequired = false, Name = @"applicationType", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string ApplicationType
    {
        get => __pbn__ApplicationType ?? "";
        set => __pbn__ApplicationType = value;
    }
    /// <summary>
    /// protobuf-net checks this before writing field 4; ResetApplicationType returns the field to
    /// unset, so it is skipped again.
    /// </summary>
    public bool ShouldSerializeApplicationType() => __pbn__ApplicationType != null;
    public void ResetApplicationType() => __pbn__ApplicationType = default(string?);

    private string? __pbn__BrokerName;
    [ProtoMember(5, IsRequired = false, Name = @"brokerName", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string BrokerName
    {
        // Same set-versus-unset handling as ApplicationType, here for field 5.
        get => __pbn__BrokerName ?? "";
        set => __pbn__BrokerName = value;
    }
    public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
    public void ResetBrokerName() => __pbn__BrokerName = default(string?);

    private string? __pbn__IpAddress;
    [ProtoMember(6, IsRequired = false, Name = @"ipAddress", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string IpAddress
    {
        // Reads as "" while unset; it is written only after assignment, field 6.
        get => __pbn__IpAddress ?? "";
        set => __pbn__IpAddress = value;
    }
    public bool ShouldSerializeIpAddress() => __pbn__IpAddress != null;
    public void ResetIpAddress() => __pbn__IpAddress = default(string?);

    private string? __pbn__MacAddress;
    [ProtoMember(7, IsRequired = false, Name = @"macAddress", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string MacAddress
    {
        // Same nullable-backed pattern for field 7; Reset clears it so it is not written.
        get => __pbn__MacAddress ?? "";
        set => __pbn__MacAddress = value;
    }
    public bool ShouldSerializeMacAddress() => __pbn__MacAddress != null;
    public void ResetMacAddress() => __pbn__MacAddress = default(string?);

    private string? __pbn__MachineId;
    [ProtoMember(8, IsRequired = false, Name = @"machineId", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string MachineId
    {
        // Field 8 follows the same rule: it is empty on read while unset and kept off the wire.
        get => __pbn__MachineId ?? "";
        set => __pbn__MachineId = value;
    }
    public bool ShouldSerializeMachineId() => __pbn__MachineId != null;
    public void ResetMachineId() => __pbn__MachineId = default(string?);

    /// <summary>
    /// Entries go in name order, not field order; each optional string passes its set flag, and
    /// CreateTimestamp goes through TimestampProperty.
    /// </summary>
    void Core.Protobuf.Common.ILoggableProtoObject.Log( IProtoLogBuilder builder )
        => builder.Property( ApplicationType, ShouldSerializeApplicationType(), nameof(ApplicationType) )
                  .Property( BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName) )
                  .TimestampProperty( CreateTimestamp, nameof(CreateTimestamp) )
                  .Property( Id, nameof(Id) )
                  .Property( IpAddress, ShouldSerializeIpAddress(), nameof(IpAddress) )
                  .Property( Login, nameof(Login) )
                  .Property( MacAddress, ShouldSerializeMacAddress(), nameof(MacAddress) )
                  .Property( MachineId, ShouldSerializeMachineId(), nameof(MachineId) );
}
