using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadDrawingRepository : IDisposable
{
    IRepositoryItems<IUIThreadDrawing> Items { get; }
    void Create(ICreateDrawingMessage message);
    void UpdateSettings(IUpdateUIThreadDrawingSettingsMessage updateUIThreadDrawingSettingsMessage);
    void Delete(IDeleteUIThreadDrawingMessage message);
}
