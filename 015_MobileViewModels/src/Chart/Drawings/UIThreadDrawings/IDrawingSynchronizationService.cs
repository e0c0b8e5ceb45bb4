using Core.Tools;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;
namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// Keeps a UI-thread drawing repository in step with the main-thread one while it lives.
/// </summary>
public interface IDrawingSynchronizationService : IDisposable
{
}
