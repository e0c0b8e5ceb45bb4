/*
 * Fetches experiment flag variants for one user from the Amplitude Experiment client and flattens
 * them into a name-to-value dictionary. A new client is built on every call from the build
 * configuration's API key, and any exception from VariantAsync reaches the caller.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Amplitude.Experiment;
using Core.Container;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Infrastructure.Analytic.Amplitude
{
    [Export(typeof(IAmplitudeFlagsLoader))]
    public class AmplitudeFlagsLoader : IAmplitudeFlagsLoader
    {
        private readonly IBuildConfiguration _buildConfiguration;

        public AmplitudeFlagsLoader(IBuildConfiguration buildConfiguration)
        {
            _buildConfiguration = buildConfiguration;
        }

        public async Task<Dictionary<string, string>> LoadFlagsAsync(string? context, string? deviceId, string? userId)
        {
            var experimentClient = new ExperimentClient(_buildConfiguration.AmplitudeApiKey, new ExperimentUser(context, deviceId, userId));
            var variants = await experimentClient.VariantAsync();
            var dictionary = new Dictionary<string, string>();
            foreach (var variant in variants)
            {
                // TryAdd keeps the first value when two variants share a name, so a duplicate name
                // cannot throw.
                dictionary.TryAdd(variant.Name, variant.Value);
            }

            return dictionary;
        }

        /// <summary>
        /// Positional record whose Context, DeviceId and UserId properties satisfy IExperimentUser;
        /// any of them may be null.
        /// </summary>
        private record ExperimentUser(string? Context, string? DeviceId, string? UserId) : IExperimentUser;
    }
}
