/*
 * Collects the slowest performance samples while sampling is switched on. OnSampled keeps a list
 * in descending order of duration under the same lock that Refresh takes. Refresh, called
 * periodically, rebuilds the Samples text only when the _isChanged flag says the list has changed,
 * so it avoids formatting the list on every tick.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Application.Instrumentation.Performance;
using Mobile.ViewModels.Base;

namespace Mobile.Droid.ViewModels.TestTools.Performance.Sampling
{
	/// <summary>
	/// Keeps the <see cref="MaxSamples"/> slowest samples of <see cref="PerformanceSampling"/> while
	/// sampling is on; <see cref="Refresh"/> publishes them, slowest first, one per line.
	/// </summary>
	public sealed class SamplingViewModel : ViewModel, ISamplingViewModel
	{
		public const int MaxSamples = 10;

		private readonly object _sync = new object();
		private readonly List<PerformanceSample> _slowest = new List<PerformanceSample>();
		private bool _isChanged;
		private bool _isSampling;
		private string _samples = string.Empty;

		public bool IsSampling
		{
			get => _isSampling;
			set
			{
				if (!SetProperty(ref _isSampling, value))
				{
					return;
				}

				if (value)
				{
					lock (_sync)
					{
						// Clearing on switch-on starts a fresh list, and marking it changed makes
						// the next Refresh blank the text.
						_slowest.Clear();
						_isChanged = true;
					}

					PerformanceSampling.Sampled += OnSampled;
					PerformanceSampling.IsEnabled = true;
				}
				else
				{
					PerformanceSampling.Sampled -= OnSampled;
					PerformanceSampling.IsEnabled = false;
				}
			}
		}

		public string Samples
		{
			get => _samples;
			private set => SetProperty(ref _samples, value);
		}

		public void Refresh()
		{
			lock (_sync)
			{
				if (!_isChanged)
				{
					return;
				}

				_isChanged = false;
				Samples = string.Join("\n", _slowest.Select(s => $"{s.Duration.TotalMilliseconds:0.#} ms  {s.Name}"));
			}
		}

		private void OnSampled(PerformanceSample sample)
		{
			lock (_sync)
			{
				// A full list drops any sample no slower than its last entry, so a tie with the
				// slowest kept sample is ignored.
				if (_slowest.Count == MaxSamples && sample.Duration <= _slowest[^1].Duration)
				{
					return;
				}

				// The new sample goes before the first strictly faster entry, so equal durations
				// keep their arrival order. For example, durations 9, 5, 3 and a new 5 give 9, 5,
				// 5, 3.
				var index = _slowest.FindIndex(s => s.Duration < sample.Duration);
				_slowest.Insert(index < 0 ? _slowest.Count : index, sample);
				if (_slowest.Count > MaxSamples)
				{
					_slowest.RemoveAt(MaxSamples);
				}

				_isChanged = true;
			}
		}

		public override void Dispose()
		{
			IsSampling = false;
			base.Dispose();
		}
	}
}
