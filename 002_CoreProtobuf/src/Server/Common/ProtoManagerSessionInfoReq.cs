/*
 * Request covering a span between two required timestamps, both always serialized, sent under the
 * manager session info request payload type. Only the payload type is optional, and it is emitted
 * just when assigned.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay("FromTimestamp:{FromTimestamp};PayloadType:{PayloadType};ToTimestamp:{ToTimestamp}")]
public class ProtoManagerSessionInfoReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
	private IExtension _extensionData;
	private ProtoCSPayloadType? _payloadType;

	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		=> Extensible.GetExtensionObject(ref _extensionData, createIfMissing);

	/// <summary>
	/// Checked cast: a negative enum value throws OverflowException.
	/// </summary>
	uint IHasPayloadType.PayloadType => checked((uint) PayloadType);

	[ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_SESSION_INFO_REQ)]
	public ProtoCSPayloadType PayloadType
	{
		get => _payloadType ?? ProtoCSPayloadType.PROTO_MANAGER_SESSION_INFO_REQ;
		set => _payloadType = value;
	}

	public bool ShouldSerializePayloadType() => _payloadType.HasValue;

	public void ResetPayloadType() => _payloadType = null;

	[ProtoMember(2, Name = @"fromTimestamp", IsRequired = true)]
	public long FromTimestamp { get; set; }

	[ProtoMember(3, Name = @"toTimestamp", IsRequired = true)]
	public long ToTimestamp { get; set; }

	void ILoggableProtoObject.Log(IProtoLogBuilder builder)
	{
		// Both values go through TimestampProperty rather than Property, unlike plain long fields
		// such as SymbolId.
		builder.TimestampProperty(FromTimestamp, "FromTimestamp")
			.TimestampProperty(ToTimestamp, "ToTimestamp");
	}
}
