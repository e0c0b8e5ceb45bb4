/*
 * Converts one introduced-trader message into an IntroducedTrader, turning millisecond timestamps
 * into DateTime and money fields into decimal amounts.
 */
using System;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Connection.Translators;
using Mobile.Domain.Partner;

namespace Mobile.Infrastructure.Server.Partners.IntroducedTraders
{
	[Export(typeof(IIntroducedTraderTranslator))]
	public class IntroducedTraderTranslator : IIntroducedTraderTranslator
	{
		public IntroducedTrader ToDomain(ProtoIntroducedTrader protoObject)
		{
			DateTime? dateTime;

			// When the message reports this field as not to be serialized, the last login stays
			// null instead of converting the field's default value into a date.
			if(!protoObject.ShouldSerializeLastLoginDate())
			{
				dateTime = null;
			}
			else
			{
				dateTime = UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoObject.LastLoginDate);
			}
            
			var registrationTime = UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoObject.CreationDate);
			// The checked cast throws OverflowException for a login above int.MaxValue, for
			// example 3000000000, rather than wrapping to a negative number.
			return new IntroducedTrader(checked((int)protoObject.Login), protoObject.TraderId, registrationTime, dateTime, protoObject.ToMoneyWithPrecision(protoObject.Balance), protoObject.DepositCurrency, protoObject.RebateRate, protoObject.IntroducingBroker, protoObject.Name, protoObject.Email, protoObject.Phone, protoObject.MonthlyVolumeInUsd.ToMoneyFromCents(), protoObject.GroupMonthlyVolumeInUsd.ToMoneyFromCents(), protoObject.RankId, protoObject.ToMoneyWithPrecision(protoObject.IbBonus));
		}
	}
}
