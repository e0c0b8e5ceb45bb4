/*
 * Declares three asynchronous, cancellable chart queries: by workspace name for metadata only, by
 * workspace name for full charts, and by a sequence of ids for full charts. Each result is a
 * read-only collection, which has a count but no index access.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.Domain.Chart;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Chart
{
    public interface IChartsLoader
    {
        Task<IReadOnlyCollection<IChartMetadata>> LoadMetadataListAsync(string workspaceName, IPublicCancellationToken cancellationToken);
        Task<IReadOnlyCollection<IFullChart>> LoadFullListAsync(string workspaceName, IPublicCancellationToken cancellationToken);
        /// <summary>
        /// Keyed by ids rather than by workspace name, unlike the other two queries.
        /// </summary>
        Task<IReadOnlyCollection<IFullChart>> LoadByIdsListAsync(IEnumerable<string> ids, IPublicCancellationToken cancellationToken);
    }
}
