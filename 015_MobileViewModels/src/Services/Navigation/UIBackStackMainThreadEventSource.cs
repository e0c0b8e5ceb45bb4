/*
 * Main-thread event raised after the UI back stack changes, with listeners kept in a hash set.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.ViewModels.Services.Navigation;

[Export(typeof(IUIBackStackMainThreadEventSource))]
public class UIBackStackMainThreadEventSource : IUIBackStackMainThreadEventSource
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(UIBackStackMainThreadEventSource));

	/// <summary>
	/// Being a set, a delegate added twice is stored once, and a single removal unsubscribes it.
	/// </summary>
	private readonly HashSet<Action> _listeners = new();

	public event Action AfterUIBackStackChanged
	{
		add => _listeners.Add(value);
		remove => _listeners.Remove(value);
	}

	public void RaiseAfterUIBackStackChanged()
	{
		ThreadAssert.IsMain();
		
		_logger.Info("Raise AfterUIBackStackChanged");
		
		// Iterates a copy, so handlers can subscribe or unsubscribe while the event is raised. The
		// order of calls follows the set and is not defined.
		foreach (var eventHandler in _listeners.ToArray())
		{
			eventHandler.Raise();
		}
	}
}
