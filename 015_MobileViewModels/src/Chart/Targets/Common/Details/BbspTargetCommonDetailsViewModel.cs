/*
 * Exposes the display fields of a BBSP target's detail view, reading the target from a context
 * where the target may change or be null. Each property is a calculated field built from this view
 * model, the property name and a calculate method. UpdateTargetData refreshes all of the fields
 * whenever the context reports a different target or an update of the current one. A missing
 * target or missing data turns into empty strings, nulls or false, depending on the field.
 */
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Bbsp;
using Mobile.ViewModels.Chart.Targets.Common.Context;

namespace Mobile.ViewModels.Chart.Targets.Common.Details
{
    [Export(typeof(IBbspTargetCommonDetailsViewModel), InstanceKind.ViewModel)]
    public class BbspTargetCommonDetailsViewModel : ViewModel, IBbspTargetCommonDetailsViewModel
    {
        private readonly ICalculatedField<string> _convictionField;
        private readonly ICalculatedField<string> _descriptionField;
        private readonly ICalculatedField<string> _descriptionUpdateField;
        private readonly IBbspHtmlCodeStyler _htmlCodeStyler;
        private readonly ICalculatedField<byte[]> _imageDataField;
        private readonly ITargetContext<IBbspTarget> _targetContext;
        private readonly ICalculatedField<string> _targetTitleField;
        private readonly ICalculatedField<bool> _wasUpdatedField;

        public BbspTargetCommonDetailsViewModel(
            ITargetContext<IBbspTarget> targetContext,
            IBbspHtmlCodeStyler htmlCodeStyler)
        {
            _targetContext = targetContext;
            _htmlCodeStyler = htmlCodeStyler;

            _wasUpdatedField = CalculatedFields.CreateCalculatedField<bool>(this, nameof(WasUpdated), CalculateWasUpdated);
            _targetTitleField = CalculatedFields.CreateCalculatedField<string>(this, nameof(TargetTitle), CalculateTargetTitle);
            _convictionField = CalculatedFields.CreateCalculatedField<string>(this, nameof(Conviction), CalculateConviction);
            _descriptionField = CalculatedFields.CreateCalculatedField<string>(this, nameof(Description), CalculateDescription);
            _descriptionUpdateField =
                CalculatedFields.CreateCalculatedField<string>(this, nameof(DescriptionUpdate), CalculateUpdateDescription);
            _imageDataField = CalculatedFields.CreateCalculatedField<byte[]>(this, nameof(ImageData), CalculateImageData);

            // Both events lead to the same full refresh, since a new target and new data on the
            // same target need the same recalculation.
            _targetContext.TargetUpdated += UpdateTargetData;
            _targetContext.TargetChanged += UpdateTargetData;
        }

        private IBbspTarget? Target => _targetContext.Target;

        public byte[]? ImageData => _imageDataField.Value;

        public string? TargetTitle => _targetTitleField.Value;

        public bool WasUpdated => _wasUpdatedField.Value;

        public string? Conviction => _convictionField.Value;

        public string? Description => _descriptionField.Value;
        
        public string? DescriptionUpdate => _descriptionUpdateField.Value;

        /// <summary>
        /// The refresh order carries no dependency, because each calculation reads Target directly
        /// rather than another field.
        /// </summary>
        private void UpdateTargetData()
        {
            _imageDataField.Refresh();
            _descriptionUpdateField.Refresh();
            _wasUpdatedField.Refresh();
            _descriptionField.Refresh();
            _targetTitleField.Refresh();
            _convictionField.Refresh();
        }

        private string CalculateDescription()
        {
            // The description goes through the HTML styler, and a null result from the styler
            // becomes an empty string.
            return _htmlCodeStyler.AddStyle(Target?.Data?.Description) ?? string.Empty;
        }

        private string CalculateConviction()
        {
            // Maps the rating to a localized word, with High shown as the Strong string. A missing
            // target, missing data or an unlisted rating gives null, and string.Format inserts
            // nothing for null, so the template still appears without a value.
            var conviction = Target?.Data?.Rating switch
            {
                BbspTargetRating.Low => MobileStrings.BbspTarget_Low,
                BbspTargetRating.Good => MobileStrings.BbspTarget_Good,
                BbspTargetRating.High => MobileStrings.Strong,
                _ => null
            };
            return string.Format(MobileStrings.BbspTarget_Conviction_0, conviction);
        }

        private string CalculateTargetTitle()
        {
            return Target?.Data?.Title ?? string.Empty;
        }


        private bool CalculateWasUpdated()
        {
            // True whenever update text exists, even an empty string; only null counts as not
            // updated.
            return Target?.Data?.DescriptionUpdate != null;
        }

        private byte[]? CalculateImageData()
        {
            return Target?.Data?.ImageData;
        }

        private string? CalculateUpdateDescription()
        {
            return Target?.Data?.DescriptionUpdate; 
        }

        public override void Dispose()
        {
            _targetContext.TargetChanged -= UpdateTargetData;
            _targetContext.TargetUpdated -= UpdateTargetData;
            base.Dispose();
        }
    }
}
