/*
 * Builds a copy-strategy-started blotter item from a server provider payload. The trader account
 * for the payload's login is fetched first, because the provider item translator needs it
 * alongside the payload to produce the event info. The item then carries the server item id, the
 * millisecond timestamp converted to a DateTime, and the proto item type's name as its type text.
 */
using System.Threading.Tasks;
using Core.Protobuf.Blotter;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Repositories.Account;
using Core.Tools.Time;
using Core.Tools.Cancellation;
using Mobile.Infrastructure.Blotter.Translators.Extensions;

namespace Mobile.Infrastructure.Blotter.Translators.Copy {
    public sealed class BlotterCopyStrategyProviderStartedEventTranslator : BlotterPayloadTranslatorBase<ProtoProviderItem> {
        /// <summary>
        /// Fixed one-to-one mapping: this proto type translates only into the matching single
        /// domain type.
        /// </summary>
        public override ProtoBlotterItemType ProtoItemType { get; } = ProtoBlotterItemType.CopyStrategyProviderStarted;
        public override BlotterItemType[] DomainItemTypes { get; } = new[] { BlotterItemType.CopyStrategyProviderStarted };

        private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;
        private readonly IProtoProviderItemTranslator _protoProviderItemTranslator;

        public BlotterCopyStrategyProviderStartedEventTranslator(ILoginableLinkedAccountRepository cloudCredentialsRepository,
            IProtoProviderItemTranslator protoProviderItemTranslator) {
            _loginableLinkedAccountRepository = cloudCredentialsRepository;
            _protoProviderItemTranslator = protoProviderItemTranslator;
        }

        protected override async Task<IBlotterItem> TranslateAsync(ProtoBlotterItem protoBlotterItem, ProtoProviderItem protoPayload,
            IPublicCancellationToken cancellationToken) {
            // The account is awaited before translation starts, so the provider translator always
            // receives the lookup's result, whatever it holds.
            var traderAccount = await _loginableLinkedAccountRepository.GetTraderAccountAsync(protoPayload.TraderLogin, cancellationToken);
            var eventInfo = await _protoProviderItemTranslator.Translate(protoPayload, traderAccount, cancellationToken);
            return new CopyStrategyStartedBlotterItem(protoBlotterItem.ItemId, protoBlotterItem.UtcItemTimestamp.GetDateTimeFromMilliseconds(),
                protoBlotterItem.ItemType.ToString(), eventInfo);
        }
    }
}
