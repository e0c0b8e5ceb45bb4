/*
 * Default pips magnitude: the spread (null counts as 0) plus 10, passed through Math.Ceiling and
 * then RoundUpToNextTen.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Services
{
	public abstract class PipsDefaultValueServiceBase
	{
		public decimal GetAbsDefaultValue(ISymbolContext symbolContext)
		{
			return Math.Ceiling((symbolContext.Value.Spread ?? 0) + 10).RoundUpToNextTen();
		}
	}
}
