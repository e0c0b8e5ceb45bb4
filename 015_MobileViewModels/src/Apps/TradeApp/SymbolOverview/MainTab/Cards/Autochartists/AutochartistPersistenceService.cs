using Mobile.Domain.Persistence;
using Mobile.Domain.TrendBars;
using Core.Container;
using Core.Mapper.Configuration;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Autochartists;

/// <summary>Implements <see cref="IAutochartistPersistenceService"/>. Uses the memento to store and restore the Autochartists state.</summary>
[Export(typeof(IAutochartistPersistenceService))]
public class AutochartistPersistenceService : IAutochartistPersistenceService {
	private readonly AutochartistPersistenceServiceMemento _memento;

	/// <summary>Initializes a new instance of the <see cref="AutochartistPersistenceService"/>.</summary>
	/// <param name="memento">An instance of the <see cref="AutochartistPersistenceServiceMemento"/>.</param>
	public AutochartistPersistenceService(AutochartistPersistenceServiceMemento memento) {
		_memento = memento;
	}

	/// <inheritdoc />
	public TimeFrame? GetDefaultTimeFrameFor(string symbolName) {
		// Returns null when no time frame has been saved for the symbol. The default string
		// comparer matches keys ordinally and case-sensitively.
		return _memento.TimeFramesPerSymbol.TryGetValue(symbolName, out var timeFrameMemento) ? timeFrameMemento.TimeFrame : null;
	}

	/// <inheritdoc />
	public void SetDefaultTimeFrame(string symbolName, TimeFrame timeFrame) {
		// The indexer overwrites any earlier entry, so each symbol name keeps only the last saved
		// time frame.
		_memento.TimeFramesPerSymbol[symbolName] = new TimeFrameMemento { TimeFrame = timeFrame };
	}
}

/// <summary>Instances of this class represent the state of <see cref="AutochartistPersistenceService"/>.</summary>
public class AutochartistPersistenceServiceMemento : IRootMemento {
	/// <summary>Initializes a new instance of the <see cref="AutochartistPersistenceServiceMemento"/> class.</summary>
	public AutochartistPersistenceServiceMemento() {
		// A new memento starts empty, so every lookup returns null until something is saved.
		TimeFramesPerSymbol = new Dictionary<string, TimeFrameMemento>();
	}

	/// <summary>Gets or sets the cache containing the saved <see cref="TimeFrame"/> values for each symbol.</summary>
	public Dictionary<string, TimeFrameMemento> TimeFramesPerSymbol { get; set; }
}

/// <summary><see cref="AutochartistPersistenceServiceMemento"/> map.</summary>
public class AutochartistPersistenceServiceMementoMap : ClassMap<AutochartistPersistenceServiceMemento> {
	/// <summary>Initializes a new instance of the <see cref="AutochartistPersistenceServiceMementoMap"/> class.</summary>
	public AutochartistPersistenceServiceMementoMap() {
		// The setter lets the mapper replace the whole dictionary when the state is restored.
		MapAsDictionary(nameof(AutochartistPersistenceServiceMemento.TimeFramesPerSymbol), memento => memento.TimeFramesPerSymbol, (memento, value) => memento.TimeFramesPerSymbol = value);
	}
}
