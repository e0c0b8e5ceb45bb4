/*
 * Implements a drawing prototype that is not backed by drawing JSON. The symbol name, instance id
 * and magnet type come from the constructor, and the lock state and selected shape are kept in the
 * object itself. It raises the same change events as a real drawing, so the same subscribers can
 * handle both.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.Selection;

namespace Mobile.Domain.Drawings;

public abstract class MainThreadDrawingPrototypeBase(string symbolName, string instanceId, MagnetType magnetType) :
  IMainThreadDrawing,
  IMainThreadDrawingPrototype
{
  public void SetSelectedShapeFromMainThread(Selection.SelectedShape selectedShape)
  {
    if (SelectedShape == selectedShape)
    {
      return;
    }

    SelectedShape = selectedShape;
    // Like the other main-thread setter, this raises only on a real change, while the UI-thread
    // setter always raises.
    SelectedShapeChangedFromMainThread.Raise(this);
  }

  public void SetSelectedShapeFromUiThread(Selection.SelectedShape selectedShape)
  {
    SelectedShape = selectedShape;
    SelectedShapeUpdatedFromUiThread.Raise(this);
  }

  public abstract DrawingType DrawingType { get; }

  public Selection.SelectedShape SelectedShape { get; private set; } = Selection.SelectedShape.Nothing;

  public string InstanceId { get; } = instanceId;

  /// <summary>
  /// A prototype never has an original drawing, so this is always null and NullifyOriginalDrawingId
  /// below does nothing.
  /// </summary>
  public string OriginalDrawingId => null;

  public void NullifyOriginalDrawingId()
  {
  }

  public string SymbolName { get; } = symbolName;

  public event Action<IMainThreadDrawing> PointsUpdatedFromMainThread;
  public event Action<IMainThreadDrawing> PointsUpdatedFromUiThread;
  public event Action<IMainThreadDrawing> SettingsChanged;
  public event Action<IMainThreadDrawing> SelectedShapeChangedFromMainThread;
  public event Action<IMainThreadDrawing> SelectedShapeUpdatedFromUiThread;

  public void RaisePointsUpdatedFromUIThread() =>
    PointsUpdatedFromUiThread.Raise(this);

  public void RaisePointsUpdatedFromMainThread() =>
    PointsUpdatedFromMainThread.Raise(this);

  public void RaiseSettingsChanged() =>
    SettingsChanged.Raise(this);

  private MagnetType _magnetType = magnetType;

  /// <summary>
  /// Both this setter and IsLocked raise SettingsChanged on every assignment, including one that
  /// does not change the value.
  /// </summary>
  public MagnetType MagnetType
  {
    get => _magnetType;
    set
    {
      _magnetType = value;
      RaiseSettingsChanged();
    }
  }

  private bool _isLocked;

  public bool IsLocked
  {
    get => _isLocked;
    set
    {
      _isLocked = value;
      RaiseSettingsChanged();
    }
  }
}
