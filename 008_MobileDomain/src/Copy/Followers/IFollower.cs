/*
 * A copy follower: id, plant, trader login and environment, status and start time, followed
 * strategy provider, collateral flag and nullable equity stop-loss. Its parent account parameters
 * are nullable and have their own setter.
 */
using System;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Equality;

namespace Mobile.Domain.Copy.Followers
{
    public interface IFollower : INotifyUpdated
    {
        long Id { get; }
        string PlantId { get; }
        long TraderLogin { get; }
        string Environment { get; }
        
        bool IsCollateralOver { get; }
        decimal? EquityStopLossThreshold { get; }

        FollowerStatus FollowerStatus { get; }
        DateTime StartCopyingUtcDateTime { get; }
        IStrategyProvider StrategyProvider { get; }
        ParentAccountParameters? ParentAccountParameters { get; }
        bool SendOwnStatement { get; }
        
        
        /// <summary>
        /// Takes another follower so that this instance can be updated from it.
        /// </summary>
        void Update(IFollower follower);
        void SetParentAccountParameters(ParentAccountParameters parameters);
    }
}
