/*
 * Looks up on social an updatable algo that matches a title, and the result may be null.
 */
using Core.Protobuf.Social;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Algo;

public interface IAlgoFinder
{
    Task<ProtoSLUpdatableAlgoInfo?> FindMatchingAlgorithmOnSocialOrReturnDefaultAsync(string algoTitle, IPublicCancellationToken cancellationToken);
}
