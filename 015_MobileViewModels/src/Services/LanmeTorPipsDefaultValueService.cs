/*
 * Gives positive pips defaults; a new default reuses the spread-based base value unchanged.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Services
{
	[Export(InstanceKind.SingleInstancePerApp, typeof(ILanmeTorPipsDefaultValueService))]
	public class LanmeTorPipsDefaultValueService : PipsDefaultValueServiceBase, ILanmeTorPipsDefaultValueService
	{
		public decimal GetDefaultValue(ISymbolContext symbolContext)
		{
			return GetAbsDefaultValue(symbolContext);
		}

		/// <summary>
		/// Null pips counts as 0. The value plus 10 goes through RoundUpToNextTen, and Math.Max
		/// keeps the result at 10 or more.
		/// </summary>
		public decimal GetDefaultValueForModify(decimal? pips)
		{
			decimal result = ((pips ?? 0M) + 10).RoundUpToNextTen();
			return Math.Max(10, result);
		}
	}
}
