/*
 * Provides the shared identity, selection, locking and change events for drawings. The outer base
 * keeps the original-drawing id and the selected shape and raises events on request. The generic
 * subclass reads the instance id, symbol, type and lock state straight from the wrapped drawing
 * JSON and writes the lock state back to it. Raising SettingsChanged is how other code, such as
 * the last-edited parameters monitor, learns that a drawing's settings changed.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Drawings;

public abstract class MainThreadDrawingBase(string originalDrawingId) : IMainThreadDrawing
{
  public abstract string InstanceId { get; }

  public string OriginalDrawingId { get; private set; } = originalDrawingId;

  /// <summary>
  /// After this call OriginalDrawingId stays null, because its setter is private and this is its
  /// only writer.
  /// </summary>
  public void NullifyOriginalDrawingId() =>
    OriginalDrawingId = null;

  public abstract string SymbolName { get; }

  public event Action<IMainThreadDrawing> PointsUpdatedFromMainThread;
  public event Action<IMainThreadDrawing> SettingsChanged;
  public event Action<IMainThreadDrawing> SelectedShapeChangedFromMainThread;
  public event Action<IMainThreadDrawing> SelectedShapeUpdatedFromUiThread;
  public event Action<IMainThreadDrawing> PointsUpdatedFromUiThread;

  /// <summary>
  /// Raises the main-thread event only when the shape actually changes, whereas the UI-thread
  /// setter below always raises its event.
  /// </summary>
  public void SetSelectedShapeFromMainThread(Domain.Drawings.Selection.SelectedShape selectedShape)
  {
    if (SelectedShape == selectedShape)
    {
      return;
    }

    SelectedShape = selectedShape;
    RaiseSelectedShapeChangedFromMainThread();
  }

  public void SetSelectedShapeFromUiThread(Domain.Drawings.Selection.SelectedShape selectedShape)
  {
    SelectedShape = selectedShape;
    SelectedShapeUpdatedFromUiThread.Raise(this);
  }

  public Domain.Drawings.Selection.SelectedShape SelectedShape { get; private set; } = Domain.Drawings.Selection.SelectedShape.Nothing;

  public void RaisePointsUpdatedFromUIThread() =>
    PointsUpdatedFromUiThread.Raise(this);

  public void RaisePointsUpdatedFromMainThread() =>
    PointsUpdatedFromMainThread.Raise(this);

  public void RaiseSettingsChanged() =>
    SettingsChanged.Raise(this);

  private void RaiseSelectedShapeChangedFromMainThread() =>
    SelectedShapeChangedFromMainThread.Raise(this);

  public abstract Mobile.Domain.Drawings.Magnet.MagnetType MagnetType { get; set; }
  public abstract DrawingType DrawingType { get; }
  public abstract bool IsLocked { get; set; }
}

/// <summary>
/// Data and Parameters go through NotNull on every access, so the JSON must have both sections
/// before any of these members are read.
/// </summary>
public abstract class MainThreadDrawingBase<TJson, TParametersJson>(TJson drawingJson, string originalDrawingId)
  : MainThreadDrawingBase(originalDrawingId)
  where TJson : DrawingBaseJson<TParametersJson>
  where TParametersJson : class
{
  protected TJson DrawingJson { get; } = drawingJson;

  private DrawingDataJson Data => DrawingJson.Data.NotNull();

  protected TParametersJson Parameters => DrawingJson.Parameters.NotNull();

  public override string InstanceId => Data.DrawingId.NotNull();

  public override string SymbolName => Data.SymbolName;

  public override DrawingType DrawingType => DrawingJson.TypeName;

  /// <summary>
  /// Setting the lock writes into the JSON data and then raises SettingsChanged, even when the
  /// value is the same as before.
  /// </summary>
  public override bool IsLocked
  {
    get => Data.Locked;
    set
    {
      Data.Locked = value;
      RaiseSettingsChanged();
    }
  }
}
