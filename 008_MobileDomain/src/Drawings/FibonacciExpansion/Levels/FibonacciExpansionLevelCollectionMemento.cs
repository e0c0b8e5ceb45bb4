/*
 * Holds the default level set for Fibonacci expansions, persisted through the mapper in the same
 * way as the arc levels. Each new memento copies the static table into fresh DrawingLevelMemento
 * objects, and the map exposes Levels as a collection with a getter and a setter.
 */
using System.Linq;
using Core.Mapper.Configuration;
using Mobile.Domain.ChartObjects;
using Mobile.Domain.Persistence;
using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciExpansion.Levels;

public sealed class FibonacciExpansionLevelCollectionMemento : IRootMemento, ILevelCollectionMemento
{
	public FibonacciExpansionLevelCollectionMemento()
	{
		Levels = _defaultLevels.Select(static level => new DrawingLevelMemento
						{
							Percentage = level.Value,
							IsDisplayed = level.IsEnabled,
						})
						.ToArray();
	}

	public DrawingLevelMemento[] Levels { get; set; }

	/// <summary>
	/// Eighteen ratios in three ascending groups: below 1, from 1 to 1.764, and from 2 up. Nine of
	/// them start displayed: 0, 0.618, 1, 1.236, 1.382, 1.5, 1.618, 1.764 and 2.618. Unlike the arc
	/// set, this one includes 0 and ends at 3.
	/// </summary>
	private static readonly DefaultDrawingLevel[] _defaultLevels =
	[
		new DefaultDrawingLevel(0, true),
		new DefaultDrawingLevel(0.114, false),
		new DefaultDrawingLevel(0.380, false),
		new DefaultDrawingLevel(0.5, false),
		new DefaultDrawingLevel(0.618, true),
		new DefaultDrawingLevel(0.707, false),

		new DefaultDrawingLevel(1, true),
		new DefaultDrawingLevel(1.128, false),
		new DefaultDrawingLevel(1.236, true),
		new DefaultDrawingLevel(1.270, false),
		new DefaultDrawingLevel(1.382, true),
		new DefaultDrawingLevel(1.500, true),
		new DefaultDrawingLevel(1.618, true),
		new DefaultDrawingLevel(1.764, true),

		new DefaultDrawingLevel(2.000, false),
		new DefaultDrawingLevel(2.500, false),
		new DefaultDrawingLevel(2.618, true),
		new DefaultDrawingLevel(3.000, false),
	];
}

public sealed class FibonacciExpansionLevelCollectionMementoMap : ClassMap<FibonacciExpansionLevelCollectionMemento>
{
	public FibonacciExpansionLevelCollectionMementoMap()
	{
		MapAsCollection(nameof(FibonacciExpansionLevelCollectionMemento.Levels),
			static m => m.Levels,
			static (m, value) => m.Levels = value);
	}
}
