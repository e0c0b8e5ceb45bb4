/*
 * Watches every drawing in the main-thread repository and, whenever one raises SettingsChanged,
 * hands its current settings to one of four last-edited parameter providers chosen by the
 * drawing's interface. The constructor subscribes to the collection's add and remove events and to
 * each drawing already present, and the add and remove handlers keep the per-drawing subscriptions
 * in step as the collection changes. Dispose undoes all of this, both for the collection and for
 * every drawing still in it.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Drawings.Fillable;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Drawings.Text;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Drawings;

[Export(typeof(ILastEditedDrawingParametersMonitor), InstanceKind.Singleton)]
public sealed class LastEditedDrawingParametersMonitor : ILastEditedDrawingParametersMonitor
{
  private readonly IMainThreadDrawingRepository _drawingRepository;
  private readonly ILastEditedDrawingParametersProvider _lastEditedDrawingParametersProvider;
  private readonly ILastEditedFillableDrawingParametersProvider _lastEditedFillableDrawingParametersProvider;
  private readonly ILastEditedRiskRewardDrawingParametersProvider _lastEditedRiskRewardDrawingParametersProvider;
  private readonly ILastEditedTextDrawingParametersProvider _lastEditedTextDrawingParametersProvider;

  public LastEditedDrawingParametersMonitor(
    IMainThreadDrawingRepository drawingRepository,
    ILastEditedDrawingParametersProvider lastEditedDrawingParametersProvider,
    ILastEditedFillableDrawingParametersProvider lastEditedFillableDrawingParametersProvider,
    ILastEditedTextDrawingParametersProvider lastEditedTextDrawingParametersProvider, 
    ILastEditedRiskRewardDrawingParametersProvider lastEditedRiskRewardDrawingParametersProvider)
  {
    _drawingRepository = drawingRepository;
    _lastEditedDrawingParametersProvider = lastEditedDrawingParametersProvider;
    _lastEditedFillableDrawingParametersProvider = lastEditedFillableDrawingParametersProvider;
    _lastEditedTextDrawingParametersProvider = lastEditedTextDrawingParametersProvider;
    _lastEditedRiskRewardDrawingParametersProvider = lastEditedRiskRewardDrawingParametersProvider;

    // The collection handlers are attached before existing items are walked, so a drawing added
    // after construction gets its subscription from OnDrawingsAdded.
    _drawingRepository.Items.ItemsAdded += OnDrawingsAdded;
    _drawingRepository.Items.ItemsRemoved += OnDrawingsRemoved;
    // Drawings already in the repository when the monitor is built never pass through
    // OnDrawingsAdded, so they are subscribed here directly.
    _drawingRepository.Items.ForEach(SubscribeToDrawingSettingsChanged);
  }

  private void OnDrawingsAdded(IReadOnlyCollection<IMainThreadDrawing> newItems) =>
    newItems.ForEach(SubscribeToDrawingSettingsChanged);

  private void OnDrawingsRemoved(IReadOnlyCollection<IMainThreadDrawing> removedItems) =>
    removedItems.ForEach(UnsubscribeFromDrawingSettingsChanged);

  private void SubscribeToDrawingSettingsChanged(IMainThreadDrawing drawing) =>
    drawing.SettingsChanged += OnDrawingSettingsChanged;

  private void UnsubscribeFromDrawingSettingsChanged(IMainThreadDrawing drawing) =>
    drawing.SettingsChanged -= OnDrawingSettingsChanged;

  /// <summary>
  /// The interface checks run in a fixed order and each match returns at once, so a drawing
  /// matching several interfaces is saved only by the first matching provider. For example, a
  /// drawing that implements both IMainThreadDrawingWithLinesAndFill and
  /// IMainThreadDrawingWithLines goes only to the fillable provider.
  /// </summary>
  private void OnDrawingSettingsChanged(IMainThreadDrawing drawing)
  {
    if (drawing is IMainThreadText textDrawing)
    {
      _lastEditedTextDrawingParametersProvider.SaveParameters(
        textDrawing.BorderArgb, 
        textDrawing.BorderOpacityPercent,
        textDrawing.TextArgb, 
        textDrawing.TextColorOpacityPercent,
        textDrawing.BackgroundArgb,
        textDrawing.BackgroundColorOpacityPercent,
        textDrawing.TextSize);
      
      return;
    }
    
    if (drawing is IMainThreadDrawingWithLinesAndFill fillableDrawing)
    {
      _lastEditedFillableDrawingParametersProvider.SaveParameters(
        drawing.DrawingType,
        fillableDrawing.Argb,
        fillableDrawing.LineWidth,
        fillableDrawing.LineDash,
        fillableDrawing.OpacityPercent,
        fillableDrawing.FillArgb,
        fillableDrawing.FillOpacityPercent);

      return;
    }

    // Line parameters are stored per DrawingType, so each drawing type remembers its own colour,
    // width, dash and opacity.
    if (drawing is IMainThreadDrawingWithLines drawingWithLines)
    {
      _lastEditedDrawingParametersProvider.SaveLineParameters(
        drawing.DrawingType,
        drawingWithLines.Argb, 
        drawingWithLines.LineWidth, 
        drawingWithLines.LineDash,
        drawingWithLines.OpacityPercent);

      return;
    }

    // A drawing that matches none of the four interfaces is ignored, and nothing is saved for it.
    if (drawing is IMainThreadRiskRewardDrawing riskRewardDrawing)
    {
      _lastEditedRiskRewardDrawingParametersProvider.SaveParameters(
        riskRewardDrawing.RiskColor,
        riskRewardDrawing.RiskLineWidth,
        riskRewardDrawing.RiskLineDash,
        riskRewardDrawing.RiskOpacityPercent,
        riskRewardDrawing.RewardColor,
        riskRewardDrawing.RewardLineWidth,
        riskRewardDrawing.RewardLineDash,
        riskRewardDrawing.RewardOpacityPercent);
    }
  }

  /// <summary>
  /// Detaches from the collection first, so no add event can subscribe a drawing after the walk
  /// below has unsubscribed the current ones.
  /// </summary>
  public void Dispose()
  {
    _drawingRepository.Items.ItemsAdded -= OnDrawingsAdded;
    _drawingRepository.Items.ItemsRemoved -= OnDrawingsRemoved;
    _drawingRepository.Items.ForEach(UnsubscribeFromDrawingSettingsChanged);
  }
}
