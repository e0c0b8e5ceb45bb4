/*
 * Builds the texts and enabled state of the modify tab's sticky button from four inputs: a
 * ModifyActionType chosen by the caller, the open position, the desired size and the desired side.
 * Every size goes through the size formatter with the symbol, and every side goes through the
 * trade-side localization service, so the strings follow the symbol's size format and the app's
 * language. LeaveSize is the no-change case: it gives the NoAmendments text and a disabled button,
 * while every other action gives a described change and a side-coloured button.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Modification;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Orders.Modify.Position
{
    /// <summary>
    /// Texts and state of the modify tab's button for the action that the desired size and side make: the button
    /// names what the action does, its subtitle the position it leaves, the message the change from the position's
    /// side and size. Nothing to change disables the button.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IModifyPositionStateProvider))]
    public sealed class ModifyPositionStateProvider : IModifyPositionStateProvider
    {
        private readonly ISizeFormatter _sizeFormatter;
        private readonly ITradeSideLocalizationService _tradeSideLocalizationService;

        public ModifyPositionStateProvider(ISizeFormatter sizeFormatter, ITradeSideLocalizationService tradeSideLocalizationService)
        {
            _sizeFormatter = sizeFormatter;
            _tradeSideLocalizationService = tradeSideLocalizationService;
        }

        public string GetModifyMessage(ModifyActionType modifyActionType, IPosition position, Size desiredSize, TradeSide direction, ISymbol symbol)
        {
            // LeaveSize returns early, so no side or size is formatted when nothing changes; every
            // other action gets the same from-to sentence.
            if (modifyActionType == ModifyActionType.LeaveSize)
                return MobileStrings.NoAmendments;

            // Placeholders 0 and 1 are the position's current side and size, and 2 and 3 are the
            // desired ones; for example, a Buy of 10 changed to a Sell of 4 fills them as Buy, 10,
            // Sell, 4.
            return string.Format(MobileStrings.ToModifyPositionFrom_0_1_to_2_3,
                _tradeSideLocalizationService.ToLocalizedString(position.TradeSide), _sizeFormatter.Format(position.Size, symbol),
                _tradeSideLocalizationService.ToLocalizedString(direction), _sizeFormatter.Format(desiredSize, symbol));
        }

        public string GetStickyButtonTitle(ModifyActionType modifyActionType, IPosition position, Size desiredSize, TradeSide desiredTradeSide, ISymbol symbol)
        {
            switch (modifyActionType)
            {
                case ModifyActionType.Close:
                    // Close names the whole current size, and Trim removes any leading or trailing
                    // white space the formatted label ends up with.
                    return string.Format(MobileStrings.CloseLabel_0, _sizeFormatter.Format(position.Size, symbol)).Trim();
                case ModifyActionType.PartialClose:
                    // PartialClose shows the part being closed against the whole: with a position
                    // of 10 and a desired size of 4, the first value is 10 - 4 = 6, so it reads
                    // close 6 of 10.
                    return string.Format(MobileStrings.ModifyPositionsViewModel_CloseLabelClose_0_of_1,
                        _sizeFormatter.Format(position.Size - desiredSize, symbol), _sizeFormatter.Format(position.Size, symbol));
                case ModifyActionType.IncreaseSize:
                    // IncreaseSize shows only the added amount, so going from 10 to 15 formats 15
                    // - 10 = 5.
                    return string.Format(MobileStrings.ModifyPositionsViewModel_Add_0_to_Position, _sizeFormatter.Format(desiredSize - position.Size, symbol));
                case ModifyActionType.Reverse:
                    // Reverse names the new side and the full desired size, not the difference
                    // from the current size.
                    return string.Format(MobileStrings.ModifyPositionsViewModel_Change_Direction_to_0_1,
                        _tradeSideLocalizationService.ToLocalizedString(desiredTradeSide), _sizeFormatter.Format(desiredSize, symbol));
                default:
                    // LeaveSize, and any value not listed above, falls back to the no-change text.
                    return MobileStrings.NoAmendments;
            }
        }

        public string GetStickyButtonSubtitle(ModifyActionType modifyActionType, IPosition position, Size desiredSize, TradeSide desiredTradeSide, ISymbol symbol)
        {
            // The subtitle always describes the position left after the action, whatever the
            // action is: the desired side and size, the symbol's name and the position id. It is
            // built even for LeaveSize.
            return string.Format(MobileStrings.ReversePosition_0_1_of_2_PID_3,
                _tradeSideLocalizationService.ToLocalizedString(desiredTradeSide), _sizeFormatter.Format(desiredSize, symbol), symbol.Name, position.Id);
        }

        public StickyButtonState GetStickyButtonState(TradeSide desiredTradeSide)
        {
            // Any side other than Buy counts as sell.
            return desiredTradeSide == TradeSide.Buy ? StickyButtonState.EnabledBuy : StickyButtonState.EnabledSell;
        }

        public StickyButtonState GetStickyButtonState(ModifyActionType modifyActionType, TradeSide desiredTradeSide)
        {
            // The button is disabled only for LeaveSize; for every other action its state follows
            // the desired side.
            return modifyActionType == ModifyActionType.LeaveSize ? StickyButtonState.Disabled : GetStickyButtonState(desiredTradeSide);
        }
    }
}
