/*
 * Request message carrying one symbol id, serialized with protobuf-net. The payload type falls
 * back to the split-history request constant and is written only when it was explicitly assigned.
 * The extension object keeps fields this contract does not declare, so they survive a round trip.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay("PayloadType:{PayloadType};SymbolId:{SymbolId}")]
public class ProtoCSv1SymbolSplitHistoryReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
	private IExtension _extensionData;
	private ProtoCSPayloadType? _payloadType;

	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		=> Extensible.GetExtensionObject(ref _extensionData, createIfMissing);

	/// <summary>
	/// A checked cast, so an enum value below zero throws OverflowException instead of wrapping.
	/// </summary>
	uint IHasPayloadType.PayloadType => checked((uint) PayloadType);

	[ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_CS_V1_SYMBOL_SPLIT_HISTORY_REQ)]
	public ProtoCSPayloadType PayloadType
	{
		get => _payloadType ?? ProtoCSPayloadType.PROTO_CS_V1_SYMBOL_SPLIT_HISTORY_REQ;
		set => _payloadType = value;
	}

	public bool ShouldSerializePayloadType() => _payloadType.HasValue;

	public void ResetPayloadType() => _payloadType = null;

	[ProtoMember(2, Name = @"symbolId", IsRequired = true)]
	public long SymbolId { get; set; }

	void ILoggableProtoObject.Log(IProtoLogBuilder builder)
	{
		builder.Property<long>(SymbolId, "SymbolId");
	}
}
