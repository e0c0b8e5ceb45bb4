/*
 * Serves feature flags from the memento and refreshes them once in the background when the
 * repository is built. The constructor wraps LoadFlags in a singular async operation and starts it
 * at once. Until that load finishes, or if it fails, lookups see whatever the memento already
 * holds. Dispose releases the operation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Domain.Analytic.Amplitude;
using Mobile.Domain.Async;
using Mobile.Infrastructure.Pushes.Token.Holder;

namespace Mobile.Infrastructure.Analytic.Amplitude
{
    [Export(typeof(IAmplitudeFlagsRepository))]
    public class AmplitudeFlagsRepository : IAmplitudeFlagsRepository, IDisposable
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AmplitudeFlagsRepository));

        private readonly IAmplitudeFlagsLoader _amplitudeFlagsLoader;
        private readonly AmplitudeFlagsMemento _amplitudeFlagsMemento;
        private readonly IPushTokenPersistenceService _pushTokenPersistenceService;
        private readonly ISingularAsyncOperation _singularAsyncOperation;

        public AmplitudeFlagsRepository(IAmplitudeFlagsLoader amplitudeFlagsLoader,
            IPushTokenPersistenceService pushTokenPersistenceService, AmplitudeFlagsMemento amplitudeFlagsMemento, ISingularAsyncOperationFactory singularAsyncOperationFactory)
        {
            _amplitudeFlagsLoader = amplitudeFlagsLoader;
            _pushTokenPersistenceService = pushTokenPersistenceService;
            _amplitudeFlagsMemento = amplitudeFlagsMemento;
            _singularAsyncOperation = singularAsyncOperationFactory.Create(nameof(AmplitudeFlagsRepository), LoadFlags);
            // Starting here means callers never trigger a load themselves; the first flag reads
            // may happen before this load has replaced the stored values.
            _singularAsyncOperation.Start();
        }

        public string? GetFlag(string flag, string defaultValue)
        {
            // Returns defaultValue only when the key is absent; a stored value is returned as it
            // is.
            return _amplitudeFlagsMemento.Flags.GetValueOrDefault(flag, defaultValue);
        }

        public bool IsFlagOn(string flag, bool defaultValue = true)
        {
            if (_amplitudeFlagsMemento.Flags.TryGetValue(flag, out var flagValue))
            {
                // Only the exact, case-sensitive string "on" counts as enabled, so "off", "On" or
                // an empty value all give false. A missing flag gives defaultValue, which is true
                // unless the caller passes otherwise.
                return flagValue == "on";
            }

            return defaultValue;
        }

        private async Task LoadFlags(IPublicCancellationToken cancellationToken)
        {
            try
            {
                var context = (string?)null;
                // The push token is sent as the device id, while the context and user id are
                // always null.
                var amplitudeFlags = await _amplitudeFlagsLoader.LoadFlagsAsync(context, _pushTokenPersistenceService.Token, null);

                // The whole dictionary is swapped, so flags missing from the new result disappear
                // from lookups.
                _amplitudeFlagsMemento.Flags = amplitudeFlags;
            }
            catch (Exception e)
            {
                // On failure the previous flags stay in place and only a warning is logged.
                _logger.Warn(e, "Failed to load amplitude flags");
            }
        }

        public void Dispose()
        {
            _singularAsyncOperation.Dispose();
        }
    }
}
