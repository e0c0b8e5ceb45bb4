/*
 * Implements the untyped handler members by reducing them to four typed build-and-apply pairs that
 * a subclass writes. Creation and settings flow one way: from the main-thread drawing, to a
 * message, to the UI-thread copy. Points flow both ways, with a separate message type for each
 * direction. Each public member only casts its arguments and calls its pair's override.
 */
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

/// <summary>
/// Casts the untyped messages and drawings to the types of one drawing kind and hands them to the
/// typed members a strategy overrides. A message or drawing of another kind throws
/// InvalidCastException.
/// </summary>
public abstract class DrawingTypeMessageHandlerBase<TUIThreadDrawing, TMainThreadDrawing, TCreateMessage, TUpdateUIThreadSettingsMessage,
    TUpdateMainThreadPointsMessage, TUpdateUIThreadPointsMessage> : IDrawingTypeMessageHandler
    where TUIThreadDrawing : IUIThreadDrawing
    where TMainThreadDrawing : IMainThreadDrawing
    where TCreateMessage : ICreateDrawingMessage
    where TUpdateUIThreadSettingsMessage : IUpdateUIThreadDrawingSettingsMessage
    where TUpdateMainThreadPointsMessage : IUpdateMainThreadDrawingPointsMessage
    where TUpdateUIThreadPointsMessage : IUpdateUIThreadDrawingPointsMessage
{
    /// <summary>
    /// Build side, run against the main-thread drawing; a drawing of another kind fails the cast
    /// before any message is built.
    /// </summary>
    public ICreateDrawingMessage NewCreateDrawingMessage(IMainThreadDrawing drawing) =>
        CreateMessageToCreateUIThreadDrawing((TMainThreadDrawing)drawing);

    public IUpdateUIThreadDrawingSettingsMessage NewUpdateUIThreadDrawingSettingsMessage(IMainThreadDrawing drawing) =>
        CreateUpdateUIThreadDrawingSettingsMessage((TMainThreadDrawing)drawing);

    public IUpdateUIThreadDrawingPointsMessage NewUpdateUIThreadDrawingPointsMessage(IMainThreadDrawing drawing) =>
        CreateUpdateUIThreadDrawingPointsMessage((TMainThreadDrawing)drawing);

    /// <summary>
    /// Reverse direction: builds a points message from the UI-thread copy, which the next member
    /// applies to the main-thread drawing.
    /// </summary>
    public IUpdateMainThreadDrawingPointsMessage NewUpdateMainThreadDrawingPointsMessage(IUIThreadDrawing drawing) =>
        CreateUpdateMainThreadDrawingPointsMessage((TUIThreadDrawing)drawing);

    public void UpdateMainThreadDrawingPoints(IMainThreadDrawing drawing, IUpdateMainThreadDrawingPointsMessage message) =>
        UpdateMainThreadDrawingPoints((TMainThreadDrawing)drawing, (TUpdateMainThreadPointsMessage)message);

    /// <summary>
    /// Apply side for UI-thread copies. Both casts happen before the override runs, so a mismatch
    /// leaves the drawing unchanged.
    /// </summary>
    public IUIThreadDrawing Create(ICreateDrawingMessage message) =>
        CreateUIThreadDrawing((TCreateMessage)message);

    public void UpdateSettings(IUIThreadDrawing drawing, IUpdateUIThreadDrawingSettingsMessage message) =>
        UpdateUIThreadDrawingSettings((TUIThreadDrawing)drawing, (TUpdateUIThreadSettingsMessage)message);

    public void UpdatePoints(IUIThreadDrawing drawing, IUpdateUIThreadDrawingPointsMessage message) =>
        UpdateUIThreadDrawingPoints((TUIThreadDrawing)drawing, (TUpdateUIThreadPointsMessage)message);

    /// <summary>
    /// Creation pair: build a create message from the main drawing, then turn it into the UI-thread
    /// drawing.
    /// </summary>
    protected abstract TCreateMessage CreateMessageToCreateUIThreadDrawing(TMainThreadDrawing drawing);

    protected abstract TUIThreadDrawing CreateUIThreadDrawing(TCreateMessage message);

    /// <summary>
    /// Settings pair, main to UI only.
    /// </summary>
    protected abstract TUpdateUIThreadSettingsMessage CreateUpdateUIThreadDrawingSettingsMessage(TMainThreadDrawing drawing);

    protected abstract void UpdateUIThreadDrawingSettings(TUIThreadDrawing drawing, TUpdateUIThreadSettingsMessage message);

    /// <summary>
    /// Points pair, main to UI.
    /// </summary>
    protected abstract TUpdateUIThreadPointsMessage CreateUpdateUIThreadDrawingPointsMessage(TMainThreadDrawing drawing);

    protected abstract void UpdateUIThreadDrawingPoints(TUIThreadDrawing drawing, TUpdateUIThreadPointsMessage message);

    /// <summary>
    /// Points pair, UI to main.
    /// </summary>
    protected abstract TUpdateMainThreadPointsMessage CreateUpdateMainThreadDrawingPointsMessage(TUIThreadDrawing drawing);

    protected abstract void UpdateMainThreadDrawingPoints(TMainThreadDrawing drawing, TUpdateMainThreadPointsMessage message);
}
