/*
 * Holds a detached copy of a drawing level's five values in its own fields. The copy is taken
 * either from another IDrawingLevel or from a DrawingLevelMemento. Later edits change only these
 * fields and are never written back to the source. As in the other level classes, each setter
 * raises LevelUpdated only when the value differs.
 */
using System;

using Core.Tools.System;
using Core.Tools.Extensions;

using Mobile.Domain.Extensions;

namespace Mobile.Domain.Drawings.Levels
{
	public class DrawingLevelPrototype : IDrawingLevel
	{
		private Argb _argb;
		private bool _isDisplayed;
		private int _lineDash;
		private int _lineWidth;
		private double _percentage;

		/// <summary>
		/// Each property is read once through the interface. A DrawingLevel source therefore
		/// contributes its fallbacks, such as 0 percent, width 0 or the default colour, in place of
		/// missing JSON values.
		/// </summary>
		public DrawingLevelPrototype(IDrawingLevel drawingLevel)
		{
			_argb = drawingLevel.Argb;
			_isDisplayed = drawingLevel.IsDisplayed;
			_lineDash = drawingLevel.LineDash;
			_lineWidth = drawingLevel.LineWidth;
			_percentage = drawingLevel.Percentage;
		}
		
		public DrawingLevelPrototype(DrawingLevelMemento drawingLevelMemento)
		{
			// Color is converted with ToArgb, the same way DrawingLevelOld reads it from a
			// memento.
			_argb = drawingLevelMemento.Color.ToArgb();
			_isDisplayed = drawingLevelMemento.IsDisplayed;
			_lineDash = drawingLevelMemento.LineDash;
			_lineWidth = drawingLevelMemento.LineWidth;
			_percentage = drawingLevelMemento.Percentage;
		}

		public bool IsDisplayed
		{
			get => _isDisplayed;
			set
			{
				if (_isDisplayed == value)
				{
					return;
				}
				_isDisplayed = value;
				RaiseLevelUpdated();
			}
		}

		public double Percentage
		{
			get => _percentage;
			set
			{
				// This is an exact double comparison. With a stored 0.3, setting 0.1 + 0.2
				// (0.30000000000000004) counts as a change and raises the event.
				if (_percentage == value)
				{
					return;
				}
				_percentage = value;
				RaiseLevelUpdated();
			}
		}

		public int LineDash
		{
			get => _lineDash;
			set
			{
				if (_lineDash == value)
				{
					return;
				}
				_lineDash = value;
				RaiseLevelUpdated();
			}
		}

		public int LineWidth
		{
			get => _lineWidth;
			set
			{
				if (_lineWidth == value)
				{
					return;
				}
				_lineWidth = value;
				RaiseLevelUpdated();
			}
		}

		public Argb Argb
		{
			get => _argb;
			set
			{
				if (_argb == value)
				{
					return;
				}
				_argb = value;
				RaiseLevelUpdated();
			}
		}

		public event Action<IDrawingLevel>? LevelUpdated;

		private void RaiseLevelUpdated()
		{
			LevelUpdated.Raise(this);
		}
	}
}
