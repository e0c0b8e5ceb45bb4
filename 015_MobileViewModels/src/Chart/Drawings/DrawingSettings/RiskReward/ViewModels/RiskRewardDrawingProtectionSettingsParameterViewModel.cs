/*
 * Edits the line width and dash of one side of a risk/reward drawing, chosen once by the
 * protection type. Reward maps to the drawing's Reward properties, and any other type maps to its
 * Risk properties. Two thread-safe fields hold the shown values. Their callbacks write each change
 * straight to the drawing, and a SettingsChanged event from the drawing reads both values back.
 */
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Protection;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels
{
    /// <summary>
    /// Line width and dash of the risk (stop loss) or reward (take profit) side of a risk/reward
    /// drawing; each change is written to the drawing, which raises its settings change.
    /// </summary>
    public sealed class RiskRewardDrawingProtectionSettingsParameterViewModel : ViewModel, INamedParameterViewModel
    {
        private readonly IMainThreadRiskRewardDrawing _drawing;
        private readonly IThreadSafeField<int> _lineDash;
        private readonly IThreadSafeField<int> _lineWidth;
        private readonly ProtectionType _protectionType;

        public RiskRewardDrawingProtectionSettingsParameterViewModel(ProtectionType protectionType, IMainThreadRiskRewardDrawing drawing)
        {
            _protectionType = protectionType;
            _drawing = drawing;
            // Initial values are read through the same IsReward switch that the writes use, so
            // reads and writes always address the same side.
            _lineWidth = ThreadSafeFields.CreateMutable(this, ReadLineWidth(), OnLineWidthChanged);
            _lineDash = ThreadSafeFields.CreateMutable(this, ReadLineDash(), OnLineDashChanged);
            _drawing.SettingsChanged += OnSettingsChanged;
        }

        private bool IsReward => _protectionType == ProtectionType.Reward;

        public string Name => IsReward ? MobileStrings.Reward : MobileStrings.Risk;

        public int LineWidth
        {
            get => _lineWidth.Get();
            set => _lineWidth.Set(value);
        }

        public int LineDash
        {
            get => _lineDash.Get();
            set => _lineDash.Set(value);
        }

        private int ReadLineWidth() => IsReward ? _drawing.RewardLineWidth : _drawing.RiskLineWidth;

        private int ReadLineDash() => IsReward ? _drawing.RewardLineDash : _drawing.RiskLineDash;

        private void OnLineWidthChanged(int value)
        {
            // No comparison with the drawing's current value is made before writing.
            if (IsReward)
                _drawing.RewardLineWidth = value;
            else
                _drawing.RiskLineWidth = value;
        }

        private void OnLineDashChanged(int value)
        {
            if (IsReward)
                _drawing.RewardLineDash = value;
            else
                _drawing.RiskLineDash = value;
        }

        private void OnSettingsChanged(IMainThreadDrawing _)
        {
            // Both properties are reread on any settings change, because the event does not say
            // which setting changed.
            LineWidth = ReadLineWidth();
            LineDash = ReadLineDash();
        }

        public override void Dispose()
        {
            // The handler is removed first, so a late settings change cannot reach the disposed
            // fields.
            _drawing.SettingsChanged -= OnSettingsChanged;
            _lineWidth.Dispose();
            _lineDash.Dispose();
            base.Dispose();
        }
    }
}
