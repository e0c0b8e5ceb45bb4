/*
 * Adds no members to IDrawingTypeMessageHandler; RiskRewardMessageStrategy is exported under it as
 * one instance.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.RiskReward;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IRiskRewardMessageStrategy : IDrawingTypeMessageHandler
{
}
