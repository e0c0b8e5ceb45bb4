/*
 * Check-box item for one symbol in the selector, exposing its status source and pip size.
 * ApplySymbolToContext writes its symbol into a context, and IsMySymbol compares it with another
 * symbol.
 */
using Core.Tools;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Controls.SymbolSelector
{
    public interface ISymbolSelectorItemViewModel : ICheckBoxItemViewModel, IIsEnabled, IDisposable
    {
        IThreadSafeValueSourceViewModel<ISymbolStatus> SymbolStatus { get; }
        decimal PipSize { get; }

        void ApplySymbolToContext(IContext<ISymbol> context);
        bool IsMySymbol(ISymbol otherSymbolModel);
    }
}
