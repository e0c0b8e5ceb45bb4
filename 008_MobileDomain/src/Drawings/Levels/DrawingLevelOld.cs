/*
 * Adapts a DrawingLevelMemento to IDrawingLevel by reading and writing the memento's own
 * properties in place. Each setter returns early when the new value equals the current one, and
 * otherwise stores the value and then raises LevelUpdated.
 */
using System;

using Core.Tools.System;
using Core.Tools.Extensions;

using Mobile.Domain.Extensions;

namespace Mobile.Domain.Drawings.Levels
{
	public class DrawingLevelOld : IDrawingLevel
	{
		private readonly DrawingLevelMemento _memento;

		/// <summary>
		/// The memento is held by reference, so changes made here show in it and in anyone else
		/// holding it.
		/// </summary>
		public DrawingLevelOld(DrawingLevelMemento memento)
		{
			_memento = memento;
		}

		public bool IsDisplayed
		{
			get => _memento.IsDisplayed;
			set
			{
				if (_memento.IsDisplayed == value)
				{
					return;
				}
				_memento.IsDisplayed = value;
				RaiseLevelUpdated();
			}
		}

		public double Percentage
		{
			get => _memento.Percentage;
			set
			{
				if (_memento.Percentage == value)
				{
					return;
				}
				_memento.Percentage = value;
				RaiseLevelUpdated();
			}
		}

		public int LineDash
		{
			get => _memento.LineDash;
			set
			{
				if (_memento.LineDash == value)
				{
					return;
				}
				_memento.LineDash = value;
				RaiseLevelUpdated();
			}
		}

		public int LineWidth
		{
			get => _memento.LineWidth;
			set
			{
				if (_memento.LineWidth == value)
				{
					return;
				}
				_memento.LineWidth = value;
				RaiseLevelUpdated();
			}
		}

		public Argb Argb
		{
			// The memento keeps its colour as a ColorMemento, so both reading and comparing go
			// through ToArgb. The setter replaces the Color reference with the result of
			// ToColorMemento.
			get => _memento.Color.ToArgb();
			set
			{
				if (_memento.Color.ToArgb() == value)
				{
					return;
				}
				_memento.Color = value.ToColorMemento();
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
