/*
 * Adds no members to IDrawingTypeMessageHandler; TextMessageStrategy is exported under it as one
 * instance.
 */
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Text;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Text;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface ITextMessageStrategy : IDrawingTypeMessageHandler
{
}
