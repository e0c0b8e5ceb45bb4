using Core.Container;
using Core.Tools.Extensions;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadDrawingSynchronizationService
{
}
