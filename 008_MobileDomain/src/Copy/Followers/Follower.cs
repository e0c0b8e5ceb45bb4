/*
 * Mutable model of a copy-trading follower. Identity fields are fixed at construction, while
 * status, collateral flag, stop-loss threshold, statement flag and parent account parameters
 * change later. Each of the three mutators calls ThreadAssert.IsMain, assigns state and then
 * raises Updated so subscribers can re-read the properties.
 */
using System;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Equality;

namespace Mobile.Domain.Copy.Followers;

public class Follower : IFollower, INotifyUpdated
{
    public Follower(long id,
        string plantId,
        long traderLogin,
        string environment,
        bool isCollateralOver, 
        decimal? equityStopLossThreshold, 
        FollowerStatus followerStatus,
        DateTime startCopyingUtcDateTime,
        bool sendOwnStatement,
        IStrategyProvider strategyProvider)
    {
        ThreadAssert.IsMain();
        
        Id = id;
        PlantId = plantId;
        TraderLogin= traderLogin;
        Environment = environment;
        EquityStopLossThreshold = equityStopLossThreshold;
        IsCollateralOver = isCollateralOver;
        FollowerStatus = followerStatus;
        StartCopyingUtcDateTime = startCopyingUtcDateTime;
        StrategyProvider = strategyProvider;
        SendOwnStatement = sendOwnStatement;
    }

    public event Action Updated;
    /// <summary>
    /// Null until SetParentAccountParameters is called; Update leaves it unchanged.
    /// </summary>
    public ParentAccountParameters? ParentAccountParameters { get; private set; }
    public long Id { get; }
    public string PlantId { get; }
    public long TraderLogin { get; }
    public string Environment { get; }
    public bool IsCollateralOver { get; private set; }
    public decimal? EquityStopLossThreshold { get; private set; }
    public FollowerStatus FollowerStatus { get; private set; }
    public DateTime StartCopyingUtcDateTime { get; }
    public IStrategyProvider StrategyProvider { get; }
    public bool SendOwnStatement { get; private set; }

    /// <summary>
    /// Copies only the four changeable fields from another follower snapshot; Id, PlantId,
    /// TraderLogin, Environment, StartCopyingUtcDateTime, StrategyProvider and
    /// ParentAccountParameters keep their current values. Updated is raised even when none of the
    /// copied values differ.
    /// </summary>
    public void Update(IFollower follower)
    {
        ThreadAssert.IsMain();
        
        IsCollateralOver = follower.IsCollateralOver;
        FollowerStatus = follower.FollowerStatus;
        EquityStopLossThreshold = follower.EquityStopLossThreshold;
        SendOwnStatement = follower.SendOwnStatement;

        Updated.Raise();
    }

    public void SetParentAccountParameters(ParentAccountParameters parameters)
    {
        ThreadAssert.IsMain();
        
        ParentAccountParameters = parameters;

        Updated.Raise();
    }
    
    /// <summary>
    /// Changes only the threshold; passing null stores null.
    /// </summary>
    public void UpdateEquityStopLossThreshold(decimal? equityStopLossThreshold)
    {
        ThreadAssert.IsMain();
        
        EquityStopLossThreshold = equityStopLossThreshold;

        Updated.Raise();
    }
}
