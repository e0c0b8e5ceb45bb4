/*
 * Gives a default pips value for a symbol context, and a default value for a modify case from an
 * optional current pips value.
 */
using System;
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Services
{
	public interface ILanmeTorPipsDefaultValueService : IPipsDefaultValueService
	{
		decimal GetDefaultValue(ISymbolContext symbolContext);
		decimal GetDefaultValueForModify(decimal? pips);
	}
}
