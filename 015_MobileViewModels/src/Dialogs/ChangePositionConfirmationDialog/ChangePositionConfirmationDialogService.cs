/*
 * Builds a confirmation message about a position from a caller-supplied format and shows it in a
 * dialog with Confirm and Cancel buttons. The result is true only when the dialog answers with
 * true. Being a singleton, the service holds nothing but its two injected services, and each call
 * works on its own arguments.
 */
using System.Globalization;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Trading.Positions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Dialogs.ChangePositionConfirmationDialog
{
    [Export(InstanceKind.Singleton, typeof(IChangePositionConfirmationDialogService))]
    public class ChangePositionConfirmationDialogService : IChangePositionConfirmationDialogService
    {
        private readonly IDialogService _dialogService;
        private readonly ITradeSideLocalizationService _tradeSideLocalizationService;

        public ChangePositionConfirmationDialogService(IDialogService dialogService,
            ITradeSideLocalizationService tradeSideLocalizationService)
        {
            _dialogService = dialogService;
            _tradeSideLocalizationService = tradeSideLocalizationService;
        }

        public async Task<bool> ShowDialogAsync(IPosition position, string title, string messageFormat)
        {
            // The format receives {0} the localized trade side, {1} the formatted size, {2} the
            // symbol name and {3} the position id. A format that uses fewer placeholders ignores
            // the rest, while one that refers to {4} throws FormatException.
            var message = string.Format(messageFormat,
                _tradeSideLocalizationService.ToLocalizedString(position.TradeSide),
                FormatSize(position),
                position.SymbolName,
                position.Id);

            var result = await _dialogService.ShowConfirmationAsync(title, message, MobileStrings.Confirm, MobileStrings.Cancel);
            // Any outcome other than a success carrying true, such as Cancel, is returned as
            // false.
            return result.SucceededWith(true);
        }

        /// <summary>
        /// The size as the position holds it: a stake amount, or the volume in units.
        /// </summary>
        private static string FormatSize(IPosition position)
        {
            // The pattern gives group separators, at least one integer digit and at most two
            // rounded decimals. In en-US, 1234.567 becomes "1,234.57" and 0.5 becomes "0.5".
            return position.Size.Value.ToString("#,0.##", CultureInfo.CurrentCulture);
        }
    }
}
