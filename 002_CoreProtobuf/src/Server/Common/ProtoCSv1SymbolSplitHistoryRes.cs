/*
 * Response message returning a list of split-history entries under the split-history response
 * payload type. The payload-type field follows the same set-or-default pattern as the request, and
 * logging reports the whole list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay("PayloadType:{PayloadType};SplitHistory:{SplitHistory}")]
public class ProtoCSv1SymbolSplitHistoryRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
	private IExtension _extensionData;
	private ProtoCSPayloadType? _payloadType;

	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		=> Extensible.GetExtensionObject(ref _extensionData, createIfMissing);

	uint IHasPayloadType.PayloadType => checked((uint) PayloadType);

	[ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_CS_V1_SYMBOL_SPLIT_HISTORY_RES)]
	public ProtoCSPayloadType PayloadType
	{
		get => _payloadType ?? ProtoCSPayloadType.PROTO_CS_V1_SYMBOL_SPLIT_HISTORY_RES;
		set => _payloadType = value;
	}

	public bool ShouldSerializePayloadType() => _payloadType.HasValue;

	public void ResetPayloadType() => _payloadType = null;

	[ProtoMember(2, Name = @"splitHistory")]
	public List<ProtoCSv1SymbolSplitHistory> SplitHistory { get; } = new();

	void ILoggableProtoObject.Log(IProtoLogBuilder builder)
	{
		builder.ListProperty<ProtoCSv1SymbolSplitHistory>(SplitHistory, "SplitHistory", ListPropertyOptions.None);
	}
}
