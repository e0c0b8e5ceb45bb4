using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Time;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Infrastructure.Extensions;
using Mobile.Infrastructure.Server.Extensions;

namespace Mobile.Infrastructure.Translators
{
    [Export(typeof (IStrategyProviderTranslator))]
    public class StrategyProviderTranslator : IStrategyProviderTranslator
    {
        public StrategyProvider ToDomain(ProtoJMStrategyProvider proto)
        {
            // Balance uses the precision carried by the message, while the fields below that are
            // named in cents go through ToMoneyFromCents and fee fields through
            // ToPercentFromServerPercent.
            var balance = proto.ToMoneyWithPrecision(proto.Balance);
            var commissionRate = proto.CommissionRate.ToMoneyFromCents();
            var depositCurrency = proto.DepositCurrency;
            // When the message does not mark deposit currency digits as present, 2 is used. The
            // value is cast back to int for the details constructor.
            uint depositCurrencyDigits = (uint)(proto.ShouldSerializeDepositCurrencyDigits() ? proto.DepositCurrencyDigits : 2);
            var description = proto.Description;
            var leverage = proto.LeverageInCents.ToMoneyFromCents();
            var live = proto.Live;
            var liveOnly = proto.LiveOnly;
            var id = proto.StrategyProviderId;
            var login = proto.TraderLogin;
            var name = proto.StrategyProviderName;
            string plantId = proto.PlantId;
            string environment = proto.Environment;
            var managementFee = proto.ManagementFee.ToPercentFromServerPercent();
            // The presence flag is passed along so the conversion can tell an absent minimum
            // investment from a zero one.
            var minInvestment = proto.ToMoneyWithPrecisionIfSpecified(proto.MinInvestment, proto.ShouldSerializeMinInvestment());
            // The USD minimum investment is null when the message does not mark it as present, and
            // is converted from cents otherwise.
            decimal? protoMinInvestmentInUsd = proto.ShouldSerializeMinInvestmentInUsd() ? (decimal?)proto.MinInvestmentInUsd.ToMoneyFromCents() : null;
            var mirroringFunds = proto.MirroringFundsInUsd.ToMoneyFromCents();
            var performanceFee = proto.PerformanceFee.ToPercentFromServerPercent();
            var registrationDate = proto.TraderRegistrationTimestamp.GetDateTimeFromMilliseconds();
            var createDate = proto.UtcCreateTimestamp.GetDateTimeFromMilliseconds();
            // Each period entry keeps its server time frame, mapped to a domain period, together
            // with its ROI percent. The list is materialized and exposed read-only.
            IReadOnlyList<PeriodTWRoi> periodRoi = proto.PeriodTWRoi.Select(protoPeriodRoi => new PeriodTWRoi(
                protoPeriodRoi.TimeFrameRoi.ToStrategyRoiPeriod(),
                protoPeriodRoi.Roi.ToPercentFromServerPercent()))
                .ToList()
                .AsReadOnly();
            var userName = proto.UserNickname;
            var plantStatus = proto.PlantStatus.ToDomain();
            var privacySettingsInit = proto.PrivacySettings.ToDomain();
            var visibility = proto.ShowOpenPositions.ToDomain();
            // The arguments are positional and several share a type, such as the decimal amounts
            // and fees. Reordering them would compile but assign the wrong values.
            var details = new StrategyProviderDetails(balance, 
                                                        commissionRate, 
                                                        depositCurrency, 
                                                        (int)depositCurrencyDigits, 
                                                        description, 
                                                        leverage,
                                                        live, 
                                                        liveOnly, 
                                                        login, 
                                                        plantId, 
                                                        environment, 
                                                        managementFee, 
                                                        minInvestment,
                                                        protoMinInvestmentInUsd,
                                                        mirroringFunds, 
                                                        performanceFee, 
                                                        registrationDate, 
                                                        createDate, 
                                                        periodRoi, 
                                                        userName,
                                                        plantStatus,
                                                        privacySettingsInit,
                                                        visibility);

            // The id, name and status are given to the provider itself rather than to the details,
            // and the server status is mapped separately.
            return new StrategyProvider(id, name, proto.Status.ToDomain(), details);
        }

        public StrategyProvider ToDeletedStrategyProvider(ProtoJMFollower protoFollower)
        {
            // Only the ID and name can be taken from the follower message, so details stay null
            // and the status is fixed to Deleted.
            return new StrategyProvider(protoFollower.StrategyProviderId, protoFollower.StrategyProviderName, StrategyProviderStatus.Deleted, null);
        }
    }
}
