/*
 * Returns one target keyed by both alias and term, whereas the Bbsp repository takes only the
 * alias.
 */
using Mobile.Domain.ReferenceCounter;
using Mobile.Domain.Trading.Signals.Common;

namespace Mobile.Domain.Trading.Signals.TradingCentral
{
	public interface ITradingCentralTargetRepository
	{
		IRW<ITradingCentralTarget> GetSingleTarget(string symbolAlias, TargetTerm targetTerm);
	}
}
