/*
 * Wraps a chart level JSON object as an IDrawingLevel and reads and writes its fields directly, so
 * every edit lands in that same JSON object. Each setter compares the new value with the stored
 * one first and raises LevelUpdated only when the value actually changes.
 */
using System;

using Core.Tools.System;
using Mobile.Domain.Chart.JsonObjects;

using Mobile.Domain.Extensions;
using Core.Tools.Extensions;

namespace Mobile.Domain.Drawings.Levels
{
	public class DrawingLevel : IDrawingLevel
	{
		private readonly DrawingLevelJson _json;

		public DrawingLevel(DrawingLevelJson json)
		{
			_json = json;
		}

		public bool IsDisplayed
		{
			get => _json.Active;
			set
			{
				if (_json.Active == value)
				{
					return;
				}
				_json.Active = value;
				RaiseLevelUpdated();
			}
		}

		public double Percentage
		{
			// When ToNullableDouble yields null, the level reads as 0 percent.
			get => _json.Value.ToNullableDouble() ?? 0;
			set
			{
				// The comparison runs on the converted value, so a double that converts to the
				// already stored number raises no event.
				var newValue = value.ToDecimal();
				if(_json.Value == newValue)
				{
					return;
				}
				_json.Value = newValue;
				RaiseLevelUpdated();
			}
		}

		public int LineDash
		{
			get => (int)_json.Stroke;
			set
			{
				if ((int) _json.Stroke == value)
				{
					return;
				}
				// Any int is cast to StrokeType as is.
				_json.Stroke = (StrokeType)value;
				RaiseLevelUpdated();
			}
		}

		public int LineWidth
		{
			get => _json.Width ?? 0;
			set
			{
				// A null Width reads as 0, but setting 0 still compares null with 0, stores 0 and
				// raises the event.
				if (_json.Width == value)
				{
					return;
				}
				_json.Width = value;
				RaiseLevelUpdated();
			}
		}

		public Argb Argb
		{
			// A null Color reads as Argb.From(255, 0, 0, 0) without writing it back. Setting that
			// same value on a null Color therefore still stores it and raises the event.
			get => _json.Color ?? Argb.From(255, 0, 0, 0);
			set
			{
				if (_json.Color == value)
				{
					return;
				}
				_json.Color = value;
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
