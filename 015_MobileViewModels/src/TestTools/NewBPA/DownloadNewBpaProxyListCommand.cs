/*
 * When run on the main thread, the command asks each injected best-proxy event source to download
 * its list, one after another in the order they were supplied.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Connection.NewBPA;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.TestTools.NewBPA
{
	[Export(typeof(IDownloadNewBpaProxyListCommand))]
	public class DownloadNewBpaProxyListCommand : MobileCommandBase, IDownloadNewBpaProxyListCommand
	{
		private readonly IBestProxyEventSource[] _bestProxyEventSources;

		public DownloadNewBpaProxyListCommand([NotNull] IEnumerable<IBestProxyEventSource> bestProxyEventSources)
			: base(true, false)
		{
			// ToArray fixes the set of sources at construction, so each execution iterates the
			// same array instead of re-enumerating the injected sequence.
			_bestProxyEventSources = bestProxyEventSources.ToArray();
		}

		protected override void ExecuteForMainThread()
		{
			foreach (IBestProxyEventSource bestProxyEventSource in _bestProxyEventSources)
			{
				bestProxyEventSource.RaiseDownloadList();
			}
		}
	}
}
