using System.Threading.Tasks;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.FindSymbol;

/// <summary>
/// Input for the find-symbol page. The page completes Result with the tapped symbol, or with null
/// when it is closed without a choice.
/// </summary>
public sealed class FindSymbolTreeViewModelParameters
{
	public TaskCompletionSource<ILightSymbol?> Result { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);
}
