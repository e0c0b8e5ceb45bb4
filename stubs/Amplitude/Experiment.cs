// Stand-in for the Amplitude Experiment client: the flag service cannot be reached from here, so a fetch is refused
// and the caller keeps its stored or default flags.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Amplitude.Experiment;

public interface IExperimentUser
{
    string? Context { get; }
    string? DeviceId { get; }
    string? UserId { get; }
}

public sealed class Variant
{
    public Variant(string name, string value)
    {
        Name = name;
        Value = value;
    }

    public string Name { get; }
    public string Value { get; }
}

public sealed class ExperimentClient
{
    private readonly string _deploymentKey;

    public ExperimentClient(string deploymentKey, IExperimentUser user)
    {
        _deploymentKey = deploymentKey;
        User = user;
    }

    public IExperimentUser User { get; }

    public Task<IReadOnlyList<Variant>> VariantAsync() =>
        Task.FromException<IReadOnlyList<Variant>>(new HttpRequestException(
            string.IsNullOrEmpty(_deploymentKey) ? "No deployment key" : "The experiment service is not reachable from this build"));
}
