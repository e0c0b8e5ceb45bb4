/*
 * The startup performance screen as callers see it: a title, an analytics screen id and disposal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.ViewModels.TestTools.StartupPerformance
{
	public interface IStartupPerformanceTestToolViewModel : IDisposable
	{
		string AnalyticScreenId { get; }
		string Title { get; }
	}
}
