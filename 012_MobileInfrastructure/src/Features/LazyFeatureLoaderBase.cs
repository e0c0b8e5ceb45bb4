using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Features
{
    /// <summary>
    /// Starts a feature the first time its app has been activated: when the once-activated value
    /// source turns true (at construction or later), the feature bootstrapper is started, once.
    /// </summary>
    public abstract class LazyFeatureLoaderBase
    {
        private readonly IValueSource<bool> _appOnceActivatedValueSource;
        private readonly IFeatureBootstrapper _featureBootstrapper;
        private bool _started;

        protected LazyFeatureLoaderBase(IValueSource<bool> appOnceActivatedValueSource, IFeatureBootstrapper featureBootstrapper)
        {
            _appOnceActivatedValueSource = appOnceActivatedValueSource;
            _featureBootstrapper = featureBootstrapper;

            if (!TryStart())
            {
                _appOnceActivatedValueSource.Invalidated += OnAppOnceActivatedInvalidated;
            }
        }

        private void OnAppOnceActivatedInvalidated()
        {
            if (TryStart())
            {
                _appOnceActivatedValueSource.Invalidated -= OnAppOnceActivatedInvalidated;
            }
        }

        private bool TryStart()
        {
            if (_started)
            {
                return true;
            }

            if (!_appOnceActivatedValueSource.Value)
            {
                return false;
            }

            _started = true;
            _featureBootstrapper.Start();
            return true;
        }
    }
}
