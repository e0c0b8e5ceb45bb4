/*
 * Search request for light profiles. It carries optional filters (user ids, a nickname, subscriber
 * and subscription ids), paging by Limit and Skip, an avatar size and a recent-stats flag. Each
 * optional field keeps a nullable backing field plus ShouldSerialize and Reset methods, so an
 * unset field is not written and reads as its fallback. The fields marked IsRequired are always
 * written. Log reports each optional scalar together with whether it is set.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;
using Core.Protobuf.Common;
using System;

namespace Core.Protobuf.Social;

[ProtoContract()]
[DebuggerDisplay("AvatarSize:{AvatarSize};Limit:{Limit};NickName:{NickName};PayloadType:{PayloadType};RecentTradingStatsOnly:{RecentTradingStatsOnly};Skip:{Skip};SortBy:{SortBy};SubscribedByUserId:{SubscribedByUserId};SubscribedToUserId:{SubscribedToUserId};UserId:{UserId}")]
public class ProtoSLLightProfileSearchReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
  private IExtension __pbn__extensionData;

  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

  [ProtoMember(1, Name = @"payloadType")]
  [global::System.ComponentModel.DefaultValue(ProtoSocialPayloadType.PROTO_SL_LIGHT_PROFILE_SEARCH_REQ)]
  public ProtoSocialPayloadType PayloadType
  {
    get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_LIGHT_PROFILE_SEARCH_REQ;
    set => __pbn__PayloadType = value;
  }
  /// <summary>
  /// protobuf-net calls this to decide whether to write the field, so the getter's fallback goes on
  /// the wire only after an explicit assignment.
  /// </summary>
  public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
  public void ResetPayloadType() => __pbn__PayloadType = null;
  private ProtoSocialPayloadType? __pbn__PayloadType;

  [ProtoMember(2, Name = @"userId")]
  public long[] UserId { get; set; }

  [ProtoMember(3, Name = @"nickName")]
  [global::System.ComponentModel.DefaultValue("")]
  public string NickName
  {
    // An unset nickname reads as "", but ShouldSerializeNickName still tells it apart from an
    // explicitly set empty string.
    get => __pbn__NickName ?? "";
    set => __pbn__NickName = value;
  }
  public bool ShouldSerializeNickName() => __pbn__NickName != null;
  public void ResetNickName() => __pbn__NickName = null;
  private string __pbn__NickName;

  [ProtoMember(4, Name = @"subscribedToUserId")]
  public long SubscribedToUserId
  {
    // Unset reads as 0, which can be told from an explicit 0 only through
    // ShouldSerializeSubscribedToUserId.
    get => __pbn__SubscribedToUserId ?? default;
    set => __pbn__SubscribedToUserId = value;
  }
  public bool ShouldSerializeSubscribedToUserId() => __pbn__SubscribedToUserId != null;
  public void ResetSubscribedToUserId() => __pbn__SubscribedToUserId = null;
  private long? __pbn__SubscribedToUserId;

  [ProtoMember(5, Name = @"subscribedByUserId")]
  public long SubscribedByUserId
  {
    get => __pbn__SubscribedByUserId ?? default;
    set => __pbn__SubscribedByUserId = value;
  }
  public bool ShouldSerializeSubscribedByUserId() => __pbn__SubscribedByUserId != null;
  public void ResetSubscribedByUserId() => __pbn__SubscribedByUserId = null;
  private long? __pbn__SubscribedByUserId;

  [ProtoMember(6, IsRequired = true, Name = @"avatarSize")]
  public ProtoSLPictureSize AvatarSize { get; set; } = ProtoSLPictureSize.BIG;

  [ProtoMember(7, IsRequired = true, Name = @"limit")]
  public long Limit { get; set; }

  [ProtoMember(8, IsRequired = true, Name = @"skip")]
  public long Skip { get; set; }

  [ProtoMember(9, IsRequired = true, Name = @"recentTradingStatsOnly")]
  public bool RecentTradingStatsOnly { get; set; }

  [ProtoMember(10, Name = @"sortBy")]
  [global::System.ComponentModel.DefaultValue(ProtoSLProfileSort.PIPS)]
  [Obsolete]
  public ProtoSLProfileSort SortBy
  {
    get => __pbn__SortBy ?? ProtoSLProfileSort.PIPS;
    set => __pbn__SortBy = value;
  }
  public bool ShouldSerializeSortBy() => __pbn__SortBy != null;
  public void ResetSortBy() => __pbn__SortBy = null;
  private ProtoSLProfileSort? __pbn__SortBy;
  /// <summary>
  /// Only NickName goes through SecureProperty. Fields with a nullable backing pass their
  /// ShouldSerialize flag, while the required fields are logged as plain values.
  /// </summary>
  void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
    builder
      .Property(AvatarSize, nameof(AvatarSize))
      .Property(Limit, nameof(Limit))
      .SecureProperty(NickName, ShouldSerializeNickName(), nameof(NickName))
      .Property(RecentTradingStatsOnly, nameof(RecentTradingStatsOnly))
      .Property(Skip, nameof(Skip))
      .Property(SortBy, ShouldSerializeSortBy(), nameof(SortBy))
      .Property(SubscribedByUserId, ShouldSerializeSubscribedByUserId(), nameof(SubscribedByUserId))
      .Property(SubscribedToUserId, ShouldSerializeSubscribedToUserId(), nameof(SubscribedToUserId))
      .ListProperty(UserId, nameof(UserId));
  /// <summary>
  /// Exposes the enum as its numeric value for code that only sees IHasPayloadType.
  /// </summary>
  uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
