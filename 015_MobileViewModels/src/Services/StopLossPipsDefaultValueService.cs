/*
 * Gives stop-loss pips defaults as the negative of the shared spread-based value.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Services
{
	[Export(InstanceKind.SingleInstancePerApp, typeof(IStopLossPipsDefaultValueService))]
	public class StopLossPipsDefaultValueService : PipsDefaultValueServiceBase, IStopLossPipsDefaultValueService
	{
		public decimal GetDefaultValue(ISymbolContext symbolContext)
		{
			return -GetAbsDefaultValue(symbolContext);
		}

		public decimal GetDefaultValueForModify(decimal? pips)
		{
			// Null pips counts as 0. The value minus 10 goes through RoundDownToNextTen, and
			// Math.Min keeps the result at -10 or lower.
			decimal result = ((pips ?? 0M) - 10).RoundDownToNextTen();
			return Math.Min(-10, result);
		}
	}
}
