/*
 * Starts the blotter feature by resolving its error daemon and filter auto-update daemon from lazy
 * references when Start is called, so they are created then rather than at construction. The
 * resolved instances are kept in fields.
 */
using System;
using Core.Container;
using Mobile.Domain.Blotter.Filter.Update;
using Mobile.Infrastructure.Features;
using Mobile.ViewModels.Apps.Blotter;

namespace Mobile.Infrastructure.Blotter.Bootstrapper
{
	[Export(typeof(IBlotterFeatureBootstrapper))]
	public class BlotterFeatureBootstrapper :IBlotterFeatureBootstrapper
	{
		private readonly Lazy<IBlotterErrorDaemon> _blotterErrorDaemonLazy;
		private readonly Lazy<IBlotterFilterAutoUpdateDaemon> _blotterFilterAutoUpdateDaemonLazy;
		private IBlotterErrorDaemon? _blotterErrorDaemon;
		private IBlotterFilterAutoUpdateDaemon? _blotterFilterAutoUpdateDaemon;

		public BlotterFeatureBootstrapper(
			Lazy<IBlotterErrorDaemon> blotterErrorDaemonLazy,
			Lazy<IBlotterFilterAutoUpdateDaemon> blotterFilterAutoUpdateDaemonLazy)
		{
			_blotterErrorDaemonLazy = blotterErrorDaemonLazy;
			_blotterFilterAutoUpdateDaemonLazy = blotterFilterAutoUpdateDaemonLazy;
		}

		public void Start()
		{
			// Each Lazy creates its value once, so repeated Start calls reuse the same daemons.
			_blotterErrorDaemon = _blotterErrorDaemonLazy.Value;
			_blotterFilterAutoUpdateDaemon = _blotterFilterAutoUpdateDaemonLazy.Value;
		}
	}
}
