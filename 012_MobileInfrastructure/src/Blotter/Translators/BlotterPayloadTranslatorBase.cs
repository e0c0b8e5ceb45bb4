/*
 * Defines the contract for blotter payload translators and a generic base that provides the
 * untyped entry point. The base casts the payload object to TProtoPayload and forwards it to the
 * typed override. It reports TProtoPayload as ProtoPayloadType, so a deserializer and a translator
 * can agree on the type.
 */
using Core.Protobuf.Blotter;
using Core.Tools.Cancellation;
using Mobile.Domain.Blotter.Events;
using System;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Blotter.Translators
{
  public interface IBlotterPayloadTranslator
  {
    ProtoBlotterItemType ProtoItemType { get; }

    BlotterItemType[] DomainItemTypes { get; }

    Type ProtoPayloadType { get; }

    Task<IBlotterItem> TranslateAsync(ProtoBlotterItem protoBlotterItem, object deserializedPayload, IPublicCancellationToken cancellationToken);
  }

  public abstract class BlotterPayloadTranslatorBase<TProtoPayload>: IBlotterPayloadTranslator
  {
    public abstract ProtoBlotterItemType ProtoItemType { get; }

    public abstract BlotterItemType[] DomainItemTypes { get; }

    protected abstract Task<IBlotterItem> TranslateAsync(ProtoBlotterItem protoBlotterItem, TProtoPayload protoPayload, IPublicCancellationToken cancellationToken);

    public async Task<IBlotterItem> TranslateAsync(ProtoBlotterItem protoBlotterItem, object deserializedPayload, IPublicCancellationToken cancellationToken)
    {
      // A payload of any other type throws InvalidCastException here. The caller must pass an
      // object of ProtoPayloadType.
      return await TranslateAsync(protoBlotterItem, (TProtoPayload)deserializedPayload, cancellationToken);
    }

    /// <summary>
    /// Computed once per instance from the generic argument; it is never set elsewhere.
    /// </summary>
    public Type ProtoPayloadType { get; } = typeof(TProtoPayload);
  }
}
