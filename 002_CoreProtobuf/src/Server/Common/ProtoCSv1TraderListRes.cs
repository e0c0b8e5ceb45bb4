/*
 * Response page of traders, with an optional array of trader ids, an optional last-update
 * timestamp and a required HasMore flag. The trader list is created once and filled during
 * deserialization, while the id array stays null unless it is assigned or decoded.
 * UtcLastUpdateTimestamp uses a nullable backing field, so it is sent only when set, and logging
 * passes that presence along.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay(
    "HasMore:{HasMore};NotAvailableTraderId:{NotAvailableTraderId};PayloadType:{PayloadType};Trader:{Trader};UtcLastUpdateTimestamp:{UtcLastUpdateTimestamp}")]
public class ProtoCSv1TraderListRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
	private IExtension _extensionData;
	private ProtoCSPayloadType? _payloadType;
	private long? _utcLastUpdateTimestamp;

	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		=> Extensible.GetExtensionObject(ref _extensionData, createIfMissing);

	uint IHasPayloadType.PayloadType => checked((uint) PayloadType);

	[ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_CS_V1_TRADER_LIST_RES)]
	public ProtoCSPayloadType PayloadType
	{
		get => _payloadType ?? ProtoCSPayloadType.PROTO_CS_V1_TRADER_LIST_RES;
		set => _payloadType = value;
	}

	public bool ShouldSerializePayloadType() => _payloadType.HasValue;

	public void ResetPayloadType() => _payloadType = null;

	[ProtoMember(2, Name = @"trader")]
	public List<ProtoTrader> Trader { get; } = new();

	[ProtoMember(3, Name = @"notAvailableTraderId")]
	public long[]? NotAvailableTraderId { get; set; }

	[ProtoMember(4, Name = @"utcLastUpdateTimestamp")]
	public long UtcLastUpdateTimestamp
	{
		get => _utcLastUpdateTimestamp.GetValueOrDefault();
		set => _utcLastUpdateTimestamp = value;
	}

	/// <summary>
	/// True only after a setter call, including one that assigns 0. ResetUtcLastUpdateTimestamp
	/// makes it false again.
	/// </summary>
	public bool ShouldSerializeUtcLastUpdateTimestamp() => _utcLastUpdateTimestamp.HasValue;

	public void ResetUtcLastUpdateTimestamp() => _utcLastUpdateTimestamp = null;

	/// <summary>
	/// Required, so protobuf-net writes it even when false.
	/// </summary>
	[ProtoMember(5, Name = @"hasMore", IsRequired = true)]
	public bool HasMore { get; set; }

	void ILoggableProtoObject.Log(IProtoLogBuilder builder)
	{
		builder.Property<bool>(HasMore, "HasMore")
			.ListProperty<long>(NotAvailableTraderId, "NotAvailableTraderId", ListPropertyOptions.None)
			.ListProperty<ProtoTrader>(Trader, "Trader", ListPropertyOptions.None)
			.TimestampProperty(UtcLastUpdateTimestamp, ShouldSerializeUtcLastUpdateTimestamp(), "UtcLastUpdateTimestamp");
	}
}
