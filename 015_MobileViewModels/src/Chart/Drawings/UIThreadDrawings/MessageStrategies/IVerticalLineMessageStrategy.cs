/*
 * Adds no members to IDrawingTypeMessageHandler; it gives the vertical-line message strategy a
 * type of its own.
 */
using Core.Tools.Threading.Asserts;
using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.VerticalLine;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.VerticalLine;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IVerticalLineMessageStrategy : IDrawingTypeMessageHandler
{
}
