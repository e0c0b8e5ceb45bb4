/*
 * Converts tick volume into a vertical distance for a given height. The largest volume in the
 * index range maps to 0, and a volume of 0 maps to the full height.
 */
using Mobile.Domain.DataSeries;
namespace Mobile.ViewModels.Chart.Panels.MainPanel
{
	public class VolumeTransformation
	{
		private readonly double _height;

		private readonly double _maxValue;

		public VolumeTransformation(IReadOnlyDataSeries<double> tickVolume, int startIndex, int endIndex, double height)
		{
			_height = height;
			_maxValue = CalculateMaxValue(tickVolume, startIndex, endIndex);
		}

		private static double CalculateMaxValue(IReadOnlyDataSeries<double> tickVolume, int startIndex, int endIndex)
		{
			double num = 0.0;
			// The range is inclusive at both ends. When no volume is above 0, the maximum stays 0.
			for (int num2 = startIndex; num2 <= endIndex; num2++)
			{
				if (tickVolume[num2] > num)
				{
					num = tickVolume[num2];
				}
			}
			return num;
		}

		public double GetVerticalOffsetFromBottom(double volume)
		{
			// A zero maximum returns the full height and so avoids dividing by zero.
			if (_maxValue == 0.0)
			{
				return _height;
			}
			// For example, with height 100 and maximum 50, a volume of 25 gives 50, so the method
			// returns 50.
			double num = volume / _maxValue * _height;
			return _height - num;
		}
	}
}
