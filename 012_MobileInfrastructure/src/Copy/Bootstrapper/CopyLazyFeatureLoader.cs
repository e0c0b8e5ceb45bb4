/*
 * Connects the copy feature's once-activated value source to its bootstrapper through
 * LazyFeatureLoaderBase, which receives both and provides all the behaviour.
 */
using Core.Container;
using Mobile.Infrastructure.Features;

namespace Mobile.Infrastructure.Copy.Bootstrapper {
    [Export(typeof(ICopyFeatureLazyLoader))]
    public class CopyLazyFeatureLoader : LazyFeatureLoaderBase, ICopyFeatureLazyLoader {
        
        public CopyLazyFeatureLoader(ICopyAppOnceActivatedValueSource appOnceActivatedValueSource, ICopyFeatureBootstrapper featureBootstrapper) : base(appOnceActivatedValueSource, featureBootstrapper) {
        }
    }
}
