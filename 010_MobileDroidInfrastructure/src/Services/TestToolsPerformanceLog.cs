using System;
using System.Diagnostics;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Application.Instrumentation.Performance;

namespace Mobile.Droid.Infrastructure.Services
{
	/// <summary>
	/// Times an operation for the test tools: while they are on, disposing the returned scope logs
	/// the operation's name and duration (and hands it to PerformanceSampling); otherwise nothing is measured.
	/// </summary>
	public static class TestToolsPerformanceLog
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(TestToolsPerformanceLog));

		public static IDisposable Measure(string operationName)
		{
			return TestTools.AreEnabled ? new Scope(operationName) : NoScope.Instance;
		}

		private sealed class Scope : IDisposable
		{
			private readonly string _operationName;
			private readonly Stopwatch _stopwatch = Stopwatch.StartNew();
			private bool _isDisposed;

			public Scope(string operationName)
			{
				_operationName = operationName;
			}

			public void Dispose()
			{
				if (_isDisposed) return;

				_isDisposed = true;
				_stopwatch.Stop();
				_logger.Info($"Performance | {_operationName} took {_stopwatch.ElapsedMilliseconds} ms");
				PerformanceSampling.Add(_operationName, _stopwatch.Elapsed);
			}
		}

		private sealed class NoScope : IDisposable
		{
			public static readonly NoScope Instance = new NoScope();

			public void Dispose()
			{
			}
		}
	}
}
