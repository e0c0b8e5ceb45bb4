/*
 * Wires the blotter's once-activated value source and feature bootstrapper into the lazy feature
 * loader base, which holds all the logic.
 */
using Core.Container;
using Mobile.Infrastructure.Features;

namespace Mobile.Infrastructure.Blotter.Bootstrapper;

[Export(typeof(IBlotterLazyFeatureLoader))]
public class BlotterLazyFeatureLoader : LazyFeatureLoaderBase, IBlotterLazyFeatureLoader
{
	public BlotterLazyFeatureLoader(
		IBlotterAppOnceActivatedValueSource appOnceActivatedValueSource,
		IBlotterFeatureBootstrapper featureBootstrapper)
		: base(appOnceActivatedValueSource, featureBootstrapper)
	{
	}
}
