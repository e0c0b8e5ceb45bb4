/*
 * Combines a closing deal and its opening deal offsets into one IClosingLightDeal.
 */
using Mobile.Domain.Deals;

namespace Mobile.Infrastructure.Server.Translators;

public interface IClosingDealToLightDealTranslator
{
	IClosingLightDeal ToClosingLightDeal(IDeal closingDeal, IClosingDealOffset[] openingDealOffsets);
}
