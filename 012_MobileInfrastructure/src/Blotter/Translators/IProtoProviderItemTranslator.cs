/*
 * Declares asynchronous, cancellable translation of a ProtoProviderItem into
 * ICopyStrategyEventInfo, with an ICIdTraderAccount passed in alongside it.
 */
using System.Threading.Tasks;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.CId.Account;
using Core.Protobuf.Blotter;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Blotter.Translators
{
    public interface IProtoProviderItemTranslator
    {
        Task<ICopyStrategyEventInfo> Translate(ProtoProviderItem protoProviderItem, ICIdTraderAccount cIdTraderAccount, IPublicCancellationToken cancellationToken);
    }
}
