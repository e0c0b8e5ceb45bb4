/*
 * Adds no members to IDrawingTypeMessageHandler; EquidistantPriceChannelMessageStrategy is
 * exported under it as a single instance.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.EquidistantChannel;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.EquidistantPriceChannel;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IEquidistantPriceChannelMessageStrategy : IDrawingTypeMessageHandler
{
}
