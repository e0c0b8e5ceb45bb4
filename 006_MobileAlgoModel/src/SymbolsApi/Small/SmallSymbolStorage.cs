/*
 * Keeps the symbols of one provider in a name-keyed dictionary and creates new entries through the
 * factory. FindByName returns null for an unknown name, whereas GetByName throws. A null name
 * throws in the dictionary lookup.
 */
using System;
using System.Collections.Generic;

namespace Mobile.AlgoModel.SymbolsApi.Small
{
	public class SmallSymbolStorage : ISmallSymbolStorage
	{
		private readonly Dictionary<string, ISmallSymbol> _internalSymbolsByName;
		private readonly ISmallSymbolFactory _smallSymbolFactory;

		public SmallSymbolStorage(ISmallSymbolFactory smallSymbolFactory)
		{
			_internalSymbolsByName = new Dictionary<string, ISmallSymbol>();
			_smallSymbolFactory = smallSymbolFactory;
		}

		public ISmallSymbol GetByName(string symbolName)
		{
			var symbol = FindByName(symbolName);

			if (symbol == null)
			{
				throw new Exception(@"Symbol """ + symbolName + @""" not found.");
			}

			return symbol;
		}

		public ISmallSymbol FindByName(string symbolName)
		{
			return _internalSymbolsByName.TryGetValue(symbolName, out var smallSymbol) ? smallSymbol : null;
		}

		public ISmallSymbol Register(string symbolName)
		{
			var smallSymbol = _smallSymbolFactory.Create(symbolName);

			// The entry is keyed by the name the created symbol reports. Dictionary.Add throws if
			// that key already exists, so callers check first, as FindByName ?? Register and
			// RegisterList do.
			_internalSymbolsByName.Add(smallSymbol.Name, smallSymbol);

			return smallSymbol;
		}

		public void RegisterList(string[] symbolNames)
		{
			// Repeated names are safe: for ["A", "A"], the first pass registers A, and on the
			// second pass ContainsKey is true, so it is skipped.
			foreach (var symbolName in symbolNames)
			{
				if (!_internalSymbolsByName.ContainsKey(symbolName))
				{
					Register(symbolName);
				}
			}
		}

		public bool Exists(string symbolName)
		{
			return _internalSymbolsByName.ContainsKey(symbolName);
		}
	}
}
