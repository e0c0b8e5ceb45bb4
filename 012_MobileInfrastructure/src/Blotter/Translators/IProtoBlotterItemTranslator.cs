/*
 * Declares asynchronous, cancellable translation of ProtoBlotterItem into IBlotterItem, in a
 * single-item overload and an array overload.
 */
using System.Threading.Tasks;
using Mobile.Domain.Blotter.Events;
using Core.Protobuf.Blotter;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Blotter.Translators
{
    public interface IProtoBlotterItemTranslator
    {
        Task<IBlotterItem> TranslateAsync(ProtoBlotterItem protoItem, IPublicCancellationToken cancellationToken);
        /// <summary>
        /// The array overload returns one task for the whole batch, not one task per item.
        /// </summary>
        Task<IBlotterItem[]> TranslateAsync(ProtoBlotterItem[] protoItems, IPublicCancellationToken cancellationToken);
    }
}
