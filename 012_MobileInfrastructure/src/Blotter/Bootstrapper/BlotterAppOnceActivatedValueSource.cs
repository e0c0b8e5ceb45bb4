/*
 * Specializes the once-activated value source base for the blotter app kind and passes the current
 * app service through; the class adds no behavior of its own.
 */
using Core.Container;
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;
using Mobile.ViewModels.Apps.ValueSources;

namespace Mobile.Infrastructure.Blotter.Bootstrapper;

[Export(typeof(IBlotterAppOnceActivatedValueSource))]
public class BlotterAppOnceActivatedValueSource : AppOnceActivatedValueSourceBase, IBlotterAppOnceActivatedValueSource
{
	public BlotterAppOnceActivatedValueSource(ICurrentAppService currentAppService) : base(AppKind.Blotter, currentAppService)
	{
	}
}
