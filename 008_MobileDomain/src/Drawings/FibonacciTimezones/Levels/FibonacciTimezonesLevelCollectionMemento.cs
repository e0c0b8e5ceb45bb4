/*
 * Defines the default levels for Fibonacci timezones as a persistable memento, along with its
 * mapping. The constructor copies a fixed 18-entry table into fresh level mementos, and the class
 * map reads and writes Levels as a collection.
 */
using System.Linq;

using Core.Mapper.Configuration;

using Mobile.Domain.ChartObjects;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Drawings.FibonacciTimezones.Levels;

public class FibonacciTimezonesLevelCollectionMemento : IRootMemento, ILevelCollectionMemento
{
	/// <summary>
	/// Same values as the retracement defaults, but here every level starts displayed.
	/// </summary>
	private static readonly DefaultDrawingLevel[] _defaultLevels =
	[
		  new(0, true)
		, new(0.114, true)
		, new(0.236, true)
		, new(0.382, true)
		, new(0.5, true)
		, new(0.618, true)
		, new(0.707, true)
		, new(0.764, true)
		, new(0.886, true)
		, new(1, true)
		, new(1.128, true)
		, new(1.236, true)
		, new(1.27, true)
		, new(1.382, true)
		, new(1.5, true)
		, new(1.618, true)
		, new(1.764, true)
		, new(2.618, true)
	];

	public FibonacciTimezonesLevelCollectionMemento()
	{
		Levels = _defaultLevels.Select(level => new DrawingLevelMemento
		{
			Percentage = level.Value,
			IsDisplayed = level.IsEnabled
		}).ToArray();
	}

	public DrawingLevelMemento[] Levels { get; set; }
}

public class FibonacciTimezonesLevelCollectionMementoMap : ClassMap<FibonacciTimezonesLevelCollectionMemento>
{
	public FibonacciTimezonesLevelCollectionMementoMap()
	{
		// The "Levels" key and the getter/setter pair let stored data replace the defaults built
		// in the constructor.
		MapAsCollection(
			"Levels", m => m.Levels,
			(m, value) => m.Levels = value
		);
	}
}
