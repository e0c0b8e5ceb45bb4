/*
 * Describes one translator per protobuf item type. It exposes the payload CLR type it expects, the
 * single proto item type it handles and the domain item types it can yield, and asynchronously
 * turns an item plus its already-deserialized payload into an IBlotterItem.
 */
using System;
using System.Threading.Tasks;
using Mobile.Domain.Blotter.Events;
using Core.Protobuf.Blotter;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Blotter.Translators
{
    public interface IBlotterPayloadTranslator
    { 
        Type ProtoPayloadType { get; }
        ProtoBlotterItemType ProtoItemType { get; }
        /// <summary>
        /// An array, so one proto item type can correspond to several domain item types.
        /// </summary>
        BlotterItemType[] DomainItemTypes { get; }
        Task<IBlotterItem> TranslateAsync(ProtoBlotterItem protoBlotterItem, object deserializedPayload, IPublicCancellationToken cancellationToken);
    }
}
