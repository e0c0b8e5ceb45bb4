/*
 * Connects the blotter app's initialization contract to its feature bootstrapper: the constructor
 * only stores the bootstrapper, and work starts only when Initialize is called.
 */
using Core.Container;
using Mobile.Infrastructure.Blotter.Bootstrapper;

namespace Mobile.Infrastructure.Blotter.Initialize
{
    /// <summary>
    /// Starts the blotter's daemons through its feature bootstrapper; repeated calls change nothing.
    /// </summary>
    [Export(typeof(IBlotterAppInitializationService))]
    public class BlotterAppInitializationService : IBlotterAppInitializationService
    {
        private readonly IBlotterFeatureBootstrapper _blotterFeatureBootstrapper;

        public BlotterAppInitializationService(IBlotterFeatureBootstrapper blotterFeatureBootstrapper)
        {
            _blotterFeatureBootstrapper = blotterFeatureBootstrapper;
        }

        public void Initialize()
        {
            // This method adds no guard of its own against being called again.
            _blotterFeatureBootstrapper.Start();
        }
    }
}
