/*
 * Gives a default stop loss pips value for a symbol context, and a default value for a modify case
 * from an optional pips value.
 */
using System;
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Services
{
	public interface IStopLossPipsDefaultValueService : IPipsDefaultValueService
	{
		decimal GetDefaultValue(ISymbolContext symbolContext);
		decimal GetDefaultValueForModify(decimal? pips);
	}
}
