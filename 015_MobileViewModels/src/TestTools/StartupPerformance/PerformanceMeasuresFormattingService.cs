using System.Collections.Generic;
using System.Text;
using Core.Container;
using Core.Tools.Application.Instrumentation.Performance;

namespace Mobile.ViewModels.TestTools.StartupPerformance
{
	/// <summary>
	/// Writes the chain of measures that encloses a measure: the measure itself first, then each
	/// outer measure up to its root, one line each with its time.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IPerformanceMeasuresFormattingService))]
	public class PerformanceMeasuresFormattingService : IPerformanceMeasuresFormattingService
	{
		public string FormatBacktrace(IPerformanceMeasure performanceMeasure)
		{
			var path = new List<IPerformanceMeasure>();
			if (!FindPath(performanceMeasure.RootMeasure, performanceMeasure, path))
			{
				path.Add(performanceMeasure);
			}

			var builder = new StringBuilder();
			for (var index = path.Count - 1; index >= 0; index--)
			{
				var measure = path[index];
				builder.Append(' ', (path.Count - 1 - index) * 2)
				       .AppendFormat("{0} ({1:0.#} ms)", measure.Name, measure.TotalElapsedSeconds * 1000d)
				       .AppendLine();
			}

			return builder.ToString().TrimEnd();
		}

		/// <summary>
		/// Depth-first search from the root; on success the path holds the root first and the target last.
		/// </summary>
		private static bool FindPath(IPerformanceMeasure current, IPerformanceMeasure target, List<IPerformanceMeasure> path)
		{
			if (current == null)
			{
				return false;
			}

			path.Add(current);
			if (ReferenceEquals(current, target))
			{
				return true;
			}

			foreach (var inner in current.InnerMeasures)
			{
				if (FindPath(inner, target, path))
				{
					return true;
				}
			}

			path.RemoveAt(path.Count - 1);
			return false;
		}
	}
}
