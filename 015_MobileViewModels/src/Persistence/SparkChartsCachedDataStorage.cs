/*
 * Caches spark chart points per symbol name inside an injected SparkChartsPerSymbolsMemento,
 * exposed through ISparkChartsCachedDataStorage. Reads copy the stored point values into a new
 * double array. Writes replace the symbol's whole points array and first create the entry when it
 * is missing.
 */
using System.Collections;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.Domain.Extensions;
using Core.Container;

namespace Mobile.ViewModels.Persistence;

[Export(typeof(ISparkChartsCachedDataStorage))]
public class SparkChartsCachedDataStorage : ISparkChartsCachedDataStorage
{
    private readonly SparkChartsPerSymbolsMemento _mementoes;
    
    public SparkChartsCachedDataStorage(SparkChartsPerSymbolsMemento mementoes)
    {
        _mementoes = mementoes;
    }

    /// <summary>
    /// Yields an empty array when the lookup finds no memento for the symbol; for example, stored
    /// points 1.5 and 2.0 come back as a new array [1.5, 2.0].
    /// </summary>
    public double[] GetSparkChartPoints(string symbolName)
    {
        return _mementoes.SparkChartsPerSymbols
            .GetValueOrDefault(symbolName)
            ?.Points
            .Select(p => p.Value)
            .ToArray() ?? Array.Empty<double>();
    }

    public void SetSparkChartPoints(string symbolName, IEnumerable<double> points)
    {
        GetOrCreateMemento(symbolName).Points = points
            .Select(p => new SparkChartPointMemento {Value = p}).ToArray();
    }

    private SparkChartDataMemento GetOrCreateMemento(string symbolName)
    {
        // The check runs without the lock, so two writers can both pass it; taking the lock and
        // using TryAdd keeps the second one from failing on a duplicate key.
        if (!_mementoes.SparkChartsPerSymbols.ContainsKey(symbolName))
            lock (((ICollection)_mementoes.SparkChartsPerSymbols).SyncRoot)
                _mementoes.SparkChartsPerSymbols.TryAdd(symbolName, new SparkChartDataMemento());

        return _mementoes.SparkChartsPerSymbols[symbolName];
    }
}
