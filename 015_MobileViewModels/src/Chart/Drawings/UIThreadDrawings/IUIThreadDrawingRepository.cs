/*
 * Holds the UI-thread copies of drawings and takes one message per operation to create, update or
 * delete them. The synchronization service calls these members inside the actions it passes to
 * ToUIThread.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Repositories.Collections.Dictionary;
using Mobile.Domain.TestInstrumentation;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadDrawingRepository : IDisposable
{
    /// <summary>
    /// The synchronization service finds a copy here by DrawingId to read and lower its echo
    /// counter.
    /// </summary>
    IRepositoryItems<IUIThreadDrawing> Items { get; }
    void Create(ICreateDrawingMessage message);
    void UpdateSettings(IUpdateUIThreadDrawingSettingsMessage updateUIThreadDrawingSettingsMessage);
    void UpdatePoints(IUpdateUIThreadDrawingPointsMessage updateUIThreadDrawingPointsMessage);
    void UpdateSelectedShape(UpdateUiThreadDrawingSelectedShapeMessage updateUiThreadDrawingSelectedShapeMessage);
    void Delete(IDeleteUIThreadDrawingMessage message);
}
