/*
 * Translates a batch of server follower messages into domain followers, each paired with its
 * strategy provider. The distinct provider IDs are fetched concurrently from the filtered
 * repository, and the whole call yields null if any fetch fails. An ID the repository answers with
 * no provider gets a Deleted placeholder built from a follower that references it. As a result,
 * every follower finds an entry in the lookup when the single translator builds it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.TryResult;

namespace Mobile.Infrastructure.Translators
{
    [Export(typeof (IFollowerMultiTranslator))]
    public class FollowerMultiTranslator : ReadyStatusWrapper, IFollowerMultiTranslator
    {
        private readonly IFilteredStrategyProviderRepository _filteredStrategyProviderRepository;

        private readonly IFollowerSingleTranslator _followerSingleTranslator;
        private readonly IStrategyProviderTranslator _strategyProviderTranslator;

        public FollowerMultiTranslator(IFollowerSingleTranslator followerSingleTranslator,
            ICopyAccountsRepository copyAccountsRepository,
            IFilteredStrategyProviderRepository filteredStrategyProviderRepository,
            IStrategyProviderTranslator strategyProviderTranslator)
            : base(copyAccountsRepository, filteredStrategyProviderRepository)
        {
            _followerSingleTranslator = followerSingleTranslator;
            _filteredStrategyProviderRepository = filteredStrategyProviderRepository;
            _strategyProviderTranslator = strategyProviderTranslator;
        }

        public async Task<IEnumerable<IFollower>> ToDomainAsync(IEnumerable<ProtoJMFollower> protoFollowers, CancellationToken cancellationToken)
        {
            // The input is materialized once so the sequence is not enumerated again by both steps
            // below.
            ProtoJMFollower[] protoFollowersToTranslate = protoFollowers.ToArray();

            var strategyProviders = await GetStrategyProviders(protoFollowersToTranslate, cancellationToken);
            // A failed provider lookup yields null for the whole batch, not an empty or partial
            // list, so callers must check for null.
            if (!strategyProviders.IsSuccess)
                return null;

            return TranslateFollowers(protoFollowersToTranslate, strategyProviders.Value);
        }

        private IEnumerable<IFollower> TranslateFollowers(IEnumerable<ProtoJMFollower> protoFollowers, IReadOnlyDictionary<long, IStrategyProvider> strategyProviderById)
        {
            var followers = new List<IFollower>();
            foreach (ProtoJMFollower protoF in protoFollowers)
            {
                // The indexer does not miss here, because GetStrategyProviders adds an entry, real
                // or placeholder, for every distinct ID in this batch.
                IStrategyProvider strategyProvider = strategyProviderById[protoF.StrategyProviderId];
                var follower = _followerSingleTranslator.ToDomain(protoF, strategyProvider);
                followers.Add(follower);
            }
            return followers.AsEnumerable();
        }

        private async Task<TryResult<Dictionary<long, IStrategyProvider>>> GetStrategyProviders(IEnumerable<ProtoJMFollower> protoFollowers, CancellationToken cancellationToken)
        {
            ProtoJMFollower[] protoJMFollowers = protoFollowers.ToArray();
            // Each provider is fetched once however many followers share it. For example,
            // followers with provider IDs 5, 5 and 7 trigger two lookups.
            long[] uniqueStrategyProviderIds = protoJMFollowers.Select(f => f.StrategyProviderId).Distinct().ToArray();
            // All lookups start before any is awaited. WhenAll returns the results in the order of
            // the IDs.
            TryResult<IStrategyProvider>[] strategyProviderRepositoryResponses = await Task.WhenAll(uniqueStrategyProviderIds.Select(id => _filteredStrategyProviderRepository.GetStrategyProviderOrNullAsync(id, cancellationToken)).ToArray());

            // A single unsuccessful lookup discards all the others.
            if (strategyProviderRepositoryResponses.Any(r => !r.IsSuccess))
                return TryResult.Fail<Dictionary<long, IStrategyProvider>>();

            // Successful lookups that returned no provider are left out here and filled in by the
            // loop below.
            Dictionary<long, IStrategyProvider> strategyProviderById = strategyProviderRepositoryResponses.Where(r => r.Value != null)
                                                                                                          .ToDictionary(r => r.Value.Id,
                                                                                                                        r => r.Value);

            // These are the IDs that were requested but have no entry. For example, if 5 and 7
            // were requested and only 5 came back, then 7 gets a Deleted provider built from the
            // first follower with provider ID 7.
            foreach (long strategyProviderId in uniqueStrategyProviderIds.Except(strategyProviderById.Keys))
            {
                ProtoJMFollower protoFollower = protoJMFollowers.First(follower => follower.StrategyProviderId == strategyProviderId);
                StrategyProvider deletedStrategyProvider = _strategyProviderTranslator.ToDeletedStrategyProvider(protoFollower);
                strategyProviderById.Add(strategyProviderId, deletedStrategyProvider);
            }

            return strategyProviderById.ToTryResult();
        }
    }
}
