/*
 * Holds a persistable snapshot of one drawing level and tells the mapper how to read and write
 * each of its properties. A new memento gets a fresh random InstanceId, a LineWidth of 1 and a new
 * ColorMemento, and every other field starts at its default.
 */
using System;

using Core.Mapper.Configuration;

using Mobile.Domain.Persistence;
using Mobile.Domain.ChartObjects;

namespace Mobile.Domain.Drawings.Levels
{
	public class DrawingLevelMemento
	{
		public Guid InstanceId { get; set; } = Guid.NewGuid();

		public DrawingLevelMemento()
		{
			LineWidth = 1;
			Color = new ColorMemento();
		}

		public bool IsDisplayed { get; set; }
		public double Percentage { get; set; }
		public int LineDash { get; set; }
		public int LineWidth { get; set; }
		public ColorMemento Color { get; set; }
	}

	public class DrawingLevelMementoMap : ClassMap<DrawingLevelMemento>
	{
		public DrawingLevelMementoMap()
		{
			Map(nameof(DrawingLevelMemento.IsDisplayed), got => got.IsDisplayed, (got, value) => got.IsDisplayed = value);
			Map(nameof(DrawingLevelMemento.Percentage), got => got.Percentage, (got, value) => got.Percentage = value);
			// InstanceId is mapped with a setter, so a loaded memento takes its stored id in place
			// of the one generated at construction.
			Map(nameof(DrawingLevelMemento.InstanceId), got => got.InstanceId, (got, value) => got.InstanceId = value);
			Map(nameof(DrawingLevelMemento.LineDash), got => got.LineDash, (got, value) => got.LineDash = value);
			Map(nameof(DrawingLevelMemento.LineWidth), got => got.LineWidth, (got, value) => got.LineWidth = value);

			// Color is an object, so it goes through MapAsReference while the five scalar
			// properties use Map.
			MapAsReference(nameof(DrawingLevelMemento.Color), got => got.Color, (got, value) => got.Color = value);
		}
	}
}
