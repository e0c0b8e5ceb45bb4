/*
 * Translates a batch of proto followers into domain followers asynchronously under a cancellation
 * token; it also reports a ready status.
 */
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Followers;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Translators
{
    public interface IFollowerMultiTranslator : IReadyStatusProvider
    {
        Task<IEnumerable<IFollower>> ToDomainAsync(IEnumerable<ProtoJMFollower> protoFollowers, CancellationToken cancellationToken);
    }
}
