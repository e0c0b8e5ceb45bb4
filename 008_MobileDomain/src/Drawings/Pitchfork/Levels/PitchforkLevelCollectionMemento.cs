/*
 * Base memento for a pitchfork's set of levels, seeded from a shared table of seventeen default
 * ratios. Each instance builds its own fresh array of DrawingLevelMemento from that table. Editing
 * one collection therefore changes neither the table nor any other instance.
 */
using System.Linq;

using Mobile.Domain.Persistence;
using Mobile.Domain.ChartObjects;
using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.Pitchfork.Levels
{
    public abstract class PitchforkLevelCollectionMemento : IRootMemento, ILevelCollectionMemento
    {
        /// <summary>
        /// Only the ratio 1 is displayed by default. The other sixteen exist but stay hidden until
        /// switched on.
        /// </summary>
        private static readonly DefaultDrawingLevel[] _defaultLevels =
        {
            new DefaultDrawingLevel(0.114, false),
            new DefaultDrawingLevel(0.236, false),
            new DefaultDrawingLevel(0.382, false),
            new DefaultDrawingLevel(0.5, false),
            new DefaultDrawingLevel(0.618, false),
            new DefaultDrawingLevel(0.707, false),
            new DefaultDrawingLevel(0.764, false),
            new DefaultDrawingLevel(0.886, false),
            new DefaultDrawingLevel(1, true),
            new DefaultDrawingLevel(1.128, false),
            new DefaultDrawingLevel(1.236, false),
            new DefaultDrawingLevel(1.27, false),
            new DefaultDrawingLevel(1.382, false),
            new DefaultDrawingLevel(1.5, false),
            new DefaultDrawingLevel(1.618, false),
            new DefaultDrawingLevel(1.764, false),
            new DefaultDrawingLevel(2.618, false)
        };

        protected PitchforkLevelCollectionMemento()
        {
            // Each default entry becomes a memento with Percentage and IsDisplayed set. The rest
            // keep the memento's own defaults: a new InstanceId, LineWidth 1, LineDash 0 and a new
            // ColorMemento. For example, entry (1, true) yields Percentage 1 with IsDisplayed
            // true.
            Levels = _defaultLevels
            .Select(level => new DrawingLevelMemento
            {
                Percentage = level.Value,
                IsDisplayed = level.IsEnabled
            })
            .ToArray();
        }

        /// <summary>
        /// Declared nullable so it can be assigned null. The subclasses' maps read it with the
        /// null-forgiving operator.
        /// </summary>
        public DrawingLevelMemento[]? Levels { get; set; }
    }
}
