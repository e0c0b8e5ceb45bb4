/*
 * Holds a plotted line's type, plot type and current parameters. Type and PlotType are set once at
 * construction. Update is the only way to change LineParameters.
 */
using System;
using Mobile.AlgoModel.Indicators;
using Mobile.Domain.Chart;
using Core.Tools.Extensions;

namespace Mobile.AlgoModel
{
	public class UIThreadLine : IUIThreadLine, ILineTypeHolder
	{
		public PlotType PlotType { get; }

		public UIThreadLine(string type, LineParameters lineParameters, PlotType plotType)
		{
			Type = type;
			LineParameters = lineParameters;
			PlotType = plotType;
		}

		public event Action Updated;

		public LineParameters LineParameters { get; private set; }

		public string Type { get; }
		
		public void Update(LineParameters lineParameters)
		{
			// The new parameters are assigned before Updated is raised, so listeners that read
			// LineParameters see the new value.
			LineParameters = lineParameters;
			Updated.Raise();
		}
	}
}
