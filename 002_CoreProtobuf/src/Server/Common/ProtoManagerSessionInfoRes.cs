/*
 * Response holding a list of session info entries and a required HasMore flag, under the manager
 * session info response payload type. The list is created with the object and filled in place by
 * protobuf-net, so callers add to it rather than assign it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay("HasMore:{HasMore};PayloadType:{PayloadType};SessionInfo:{SessionInfo}")]
public class ProtoManagerSessionInfoRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
	private IExtension _extensionData;
	private ProtoCSPayloadType? _payloadType;

	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		=> Extensible.GetExtensionObject(ref _extensionData, createIfMissing);

	uint IHasPayloadType.PayloadType => checked((uint) PayloadType);

	[ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_SESSION_INFO_RES)]
	public ProtoCSPayloadType PayloadType
	{
		// When unset, the getter reports the response constant, yet nothing is written for it on
		// the wire.
		get => _payloadType ?? ProtoCSPayloadType.PROTO_MANAGER_SESSION_INFO_RES;
		set => _payloadType = value;
	}

	public bool ShouldSerializePayloadType() => _payloadType.HasValue;

	public void ResetPayloadType() => _payloadType = null;

	[ProtoMember(2, Name = @"sessionInfo")]
	public List<ProtoCSv1TraderSessionInfo> SessionInfo { get; } = new();

	/// <summary>
	/// IsRequired means false is serialized too, so a decoded message carries the flag explicitly.
	/// </summary>
	[ProtoMember(3, Name = @"hasMore", IsRequired = true)]
	public bool HasMore { get; set; }

	void ILoggableProtoObject.Log(IProtoLogBuilder builder)
	{
		builder.Property<bool>(HasMore, "HasMore")
			.ListProperty<ProtoCSv1TraderSessionInfo>(SessionInfo, "SessionInfo", ListPropertyOptions.None);
	}
}
