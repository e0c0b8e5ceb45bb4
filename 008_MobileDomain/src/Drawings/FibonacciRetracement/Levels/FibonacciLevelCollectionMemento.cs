/*
 * Supplies the default level set for a Fibonacci retracement as a persistable memento. Each new
 * instance copies a fixed table of 18 levels into fresh level mementos, and stored data can later
 * replace them through the settable Levels.
 */
using System.Linq;

using Mobile.Domain.ChartObjects;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Drawings.FibonacciRetracement.Levels;

public class FibonacciLevelCollectionMemento : IRootMemento, ILevelCollectionMemento
{
	/// <summary>
	/// Only 0, 0.382, 0.5, 0.618 and 1 start displayed.
	/// </summary>
	private static readonly DefaultDrawingLevel[] _defaultLevels =
	[
		new(0, true),
		new(0.114, false),
		new(0.236, false),
		new(0.382, true),
		new(0.5, true),
		new(0.618, true),
		new(0.707, false),
		new(0.764, false),
		new(0.886, false),
		new(1, true),
		new(1.128, false),
		new(1.236, false),
		new(1.27, false),
		new(1.382, false),
		new(1.5, false),
		new(1.618, false),
		new(1.764, false),
		new(2.618, false),
	];

	public FibonacciLevelCollectionMemento()
	{
		Levels = _defaultLevels.Select(
				level => new DrawingLevelMemento { Percentage = level.Value, IsDisplayed = level.IsEnabled })
			.ToArray();
	}

	public DrawingLevelMemento[] Levels { get; set; }
}
