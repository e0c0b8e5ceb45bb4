/*
 * Keeps a first-launch flag in memory: it starts true, so IsFirstLaunch reports a first launch
 * until SetFirstLaunchState assigns a value, and every assignment is logged.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Infrastructure.Application;

[Export(typeof(IFirstLaunchService))]
public class FirstLaunchService : IFirstLaunchService
{
	private readonly ILogger _logger = LoggerFactory.GetClassLogger("FirstLaunchService");
	public bool IsFirstLaunch => _isFirstLaunch;

	private bool _isFirstLaunch = true;
    
	public void SetFirstLaunchState(bool isFirstLaunch)
	{
		_isFirstLaunch = isFirstLaunch;
		_logger.Info($"FirstLaunch state set to: {_isFirstLaunch}");
	}
}
