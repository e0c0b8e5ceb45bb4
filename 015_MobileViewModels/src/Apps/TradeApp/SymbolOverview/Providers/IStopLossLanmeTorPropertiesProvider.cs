/*
 * Symbol properties provider contract that adds no members of its own.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Symbols.Info.Providers;

namespace Mobile
{
	public interface IStopLossLanmeTorPropertiesProvider : ISymbolPropertiesProvider
	{
	}
}
