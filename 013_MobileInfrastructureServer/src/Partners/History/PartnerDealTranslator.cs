/*
 * Converts one introducing-broker deal message into a PartnerDeal, resolving the symbol name
 * through the lazy symbol repository and fixing the sign of each monetary field.
 */
using System;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Domain.Partner;
using Mobile.Domain.Repositories;

namespace Mobile.Infrastructure.Server.Partners.History
{
    [Export(typeof(IPartnerDealTranslator))]
    public class PartnerDealTranslator : IPartnerDealTranslator
    {
        private readonly ILazyLightSymbolRepository _symbolRepository;

        public PartnerDealTranslator(ILazyLightSymbolRepository symbolRepository)
        {
            _symbolRepository = symbolRepository;
        }

        public PartnerDeal ToDomain(ProtoIntroducingBrokerDeal protoObject)
        {
            var id = protoObject.DealId;
            // Falls back to the text of GetId() when the symbol is not found or has a null name,
            // so the name is never null from that path.
            var symbolName = _symbolRepository.GetSymbolById(protoObject.SymbolId)?.Name ?? protoObject.GetId().ToString();
            var transactionTime = UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoObject.ExecutionTimestamp);
            var volume = protoObject.FilledVolume.ToMoneyFromCents();
            var isCommissionPaid = protoObject.IbCommissionsPaid;
            // Commission, pocket commission and pocket markup are forced non-negative with
            // Math.Abs whatever sign the server sends.
            var commission = Math.Abs(protoObject.ToMoneyWithPrecision(protoObject.IntroducingBrokerCommission));
            var pocketCommission = Math.Abs(protoObject.ToMoneyWithPrecision(protoObject.PocketCommission));
            var pocketMarkup = Math.Abs(protoObject.ToMoneyWithPrecision(protoObject.PocketMarkup));
            // The rebate is forced non-positive: a proto value converting to 5.00 or to -5.00 both
            // give -5.00.
            var rebate = -Math.Abs(protoObject.ToMoneyWithPrecision(protoObject.Rebate));
            return new PartnerDeal(protoObject.Login, id, symbolName, transactionTime, volume, isCommissionPaid, commission, pocketCommission, pocketMarkup, rebate);
        }
    }
}
