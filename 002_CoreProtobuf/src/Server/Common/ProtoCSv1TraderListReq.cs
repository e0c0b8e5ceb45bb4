/*
 * Request for a trader list starting at a required timestamp, with three optional filters. Each
 * optional field keeps a nullable backing value, so a reader sees zero or false when it is unset.
 * protobuf-net consults the matching ShouldSerialize method and emits a field only when a value
 * was assigned. The Reset methods clear a field back to absent.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay(
    "FromTimestamp:{FromTimestamp};GroupId:{GroupId};HideIbParameters:{HideIbParameters};OnlySubAccounts:{OnlySubAccounts};PayloadType:{PayloadType}")]
public class ProtoCSv1TraderListReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
	private IExtension _extensionData;
	private ProtoCSPayloadType? _payloadType;
	/// <summary>
	/// Null means absent. Assigning 0 still counts as present and is sent, unlike leaving the field
	/// unset.
	/// </summary>
	private long? _groupId;
	private bool? _hideIbParameters;
	private bool? _onlySubAccounts;

	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		=> Extensible.GetExtensionObject(ref _extensionData, createIfMissing);

	uint IHasPayloadType.PayloadType => checked((uint) PayloadType);

	[ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_CS_V1_TRADER_LIST_REQ)]
	public ProtoCSPayloadType PayloadType
	{
		get => _payloadType ?? ProtoCSPayloadType.PROTO_CS_V1_TRADER_LIST_REQ;
		set => _payloadType = value;
	}

	public bool ShouldSerializePayloadType() => _payloadType.HasValue;

	public void ResetPayloadType() => _payloadType = null;

	/// <summary>
	/// IsRequired makes protobuf-net write this field even when it is zero.
	/// </summary>
	[ProtoMember(2, Name = @"fromTimestamp", IsRequired = true)]
	public long FromTimestamp { get; set; }

	[ProtoMember(3, Name = @"groupId")]
	public long GroupId
	{
		get => _groupId.GetValueOrDefault();
		set => _groupId = value;
	}

	public bool ShouldSerializeGroupId() => _groupId.HasValue;

	public void ResetGroupId() => _groupId = null;

	[ProtoMember(4, Name = @"hideIbParameters")]
	public bool HideIbParameters
	{
		get => _hideIbParameters.GetValueOrDefault();
		set => _hideIbParameters = value;
	}

	public bool ShouldSerializeHideIbParameters() => _hideIbParameters.HasValue;

	public void ResetHideIbParameters() => _hideIbParameters = null;

	[ProtoMember(5, Name = @"onlySubAccounts")]
	public bool OnlySubAccounts
	{
		get => _onlySubAccounts.GetValueOrDefault();
		set => _onlySubAccounts = value;
	}

	public bool ShouldSerializeOnlySubAccounts() => _onlySubAccounts.HasValue;

	public void ResetOnlySubAccounts() => _onlySubAccounts = null;

	void ILoggableProtoObject.Log(IProtoLogBuilder builder)
	{
		// Optional properties pass their ShouldSerialize result so the log can tell an unset field
		// from one set to its default, while FromTimestamp is passed without a presence flag.
		builder.TimestampProperty(FromTimestamp, "FromTimestamp")
			.Property<long>(GroupId, ShouldSerializeGroupId(), "GroupId")
			.Property<bool>(HideIbParameters, ShouldSerializeHideIbParameters(), "HideIbParameters")
			.Property<bool>(OnlySubAccounts, ShouldSerializeOnlySubAccounts(), "OnlySubAccounts");
	}
}
