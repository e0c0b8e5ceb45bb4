/*
 * Holds the default level set for Fibonacci arcs, which is persisted through the mapper. Each new
 * memento copies the static table into fresh DrawingLevelMemento objects, so edits to one
 * memento's levels never reach the table or any other memento. The map registers Levels as a
 * collection with both a getter and a setter, so the whole array can be read and assigned.
 */
using System.Linq;
using Core.Mapper.Configuration;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.ChartObjects;
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Drawings.FibonacciArc.Levels;

public class FibonacciArcLevelCollectionMemento : ILevelCollectionMemento, IRootMemento
{
	public FibonacciArcLevelCollectionMemento()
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
	/// Eighteen ratios from 0.114 to 4.618 in ascending order, of which only 0.382, 0.5 and 0.618
	/// start displayed. The field is static, so it is built before the first constructor runs.
	/// </summary>
	private static readonly DefaultDrawingLevel[] _defaultLevels =
	[
		new DefaultDrawingLevel(0.114, false),
		new DefaultDrawingLevel(0.236, false),
		new DefaultDrawingLevel(0.382, true),
		new DefaultDrawingLevel(0.500, true),
		new DefaultDrawingLevel(0.618, true),
		new DefaultDrawingLevel(0.707, false),
		new DefaultDrawingLevel(0.764, false),
		new DefaultDrawingLevel(0.786, false),
		new DefaultDrawingLevel(1.000, false),
		new DefaultDrawingLevel(1.070, false),
		new DefaultDrawingLevel(1.236, false),
		new DefaultDrawingLevel(1.500, false),
		new DefaultDrawingLevel(1.618, false),
		new DefaultDrawingLevel(1.764, false),
		new DefaultDrawingLevel(2.618, false),
		new DefaultDrawingLevel(3.618, false),
		new DefaultDrawingLevel(4.236, false),
		new DefaultDrawingLevel(4.618, false),
	];
}

public class FibonacciArcLevelCollectionMementoMap : ClassMap<FibonacciArcLevelCollectionMemento>
{
	public FibonacciArcLevelCollectionMementoMap()
	{
		MapAsCollection(nameof(FibonacciArcLevelCollectionMemento.Levels),
			static m => m.Levels,
			static (m, value) => m.Levels = value);
	}
}
