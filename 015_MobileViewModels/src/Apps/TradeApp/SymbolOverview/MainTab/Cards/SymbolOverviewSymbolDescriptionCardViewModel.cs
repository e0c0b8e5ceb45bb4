/*
 * Loads the description and logo of the context's symbol from the repository and exposes them to
 * the view. Every symbol change starts a new load that cancels the previous one and first clears
 * what was shown. A load applies its result only if it is still the latest. When the repository is
 * not ready the load is skipped, and the IsReadyChanged handler retries once it becomes ready.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Context;
using Mobile.Domain.SymbolDescription;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

/// <summary>
/// The description (HTML) and logo of the context's symbol, loaded when the card is made and again when the symbol
/// changes. Hidden until a description with text has come in; the logo shows only when there is one.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(ISymbolOverviewSymbolDescriptionCardViewModel))]
public sealed class SymbolOverviewSymbolDescriptionCardViewModel : ViewModel, ISymbolOverviewSymbolDescriptionCardViewModel
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SymbolOverviewSymbolDescriptionCardViewModel));

    private readonly ISymbolContext _symbolContext;
    private readonly ISymbolDescriptionRepository _symbolDescriptionRepository;
    private CancellationTokenSource _loading;
    private ISymbolDescription _description;

    public SymbolOverviewSymbolDescriptionCardViewModel(ISymbolContext symbolContext,
        ISymbolDescriptionRepository symbolDescriptionRepository)
    {
        _symbolContext = symbolContext;
        _symbolDescriptionRepository = symbolDescriptionRepository;
        _symbolContext.ValueChanged += Load;
        _symbolDescriptionRepository.IsReadyChanged += OnRepositoryIsReadyChanged;
        Load();
    }

    public bool IsVisible => !string.IsNullOrEmpty(DescriptionHtml);

    public string DescriptionHtml => _description?.DescriptionHtml;

    public byte[] ImageByteArray => _description?.ImageByteArray;

    public bool IsImageVisible => ImageByteArray is { Length: > 0 };

    private void OnRepositoryIsReadyChanged()
    {
        // Retries only while nothing has been loaded, so a later readiness change does not reload
        // an existing description.
        if (_symbolDescriptionRepository.IsReady && _description == null)
        {
            Load();
        }
    }

    private async void Load()
    {
        _loading?.Cancel();
        // The local copy lets the code after the await check its own source, even after a newer
        // load has replaced the field.
        var loading = _loading = new CancellationTokenSource();
        var symbol = _symbolContext.Value;
        // Cleared before the symbol check, so a switch to no symbol also hides the card.
        SetDescription(null);
        if (symbol == null || !_symbolDescriptionRepository.IsReady)
        {
            return;
        }

        try
        {
            var description = await _symbolDescriptionRepository.GetAsync(symbol.Id, loading.Token);
            // A result that arrives after a newer load started, or after Dispose, is dropped.
            if (!loading.IsCancellationRequested)
            {
                SetDescription(description);
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception exception)
        {
            // Any other failure is logged, and the card stays hidden because the description was
            // cleared above. The method is async void, so nothing may escape it.
            _logger.Error(exception, "Loading a symbol description failed");
        }
    }

    private void SetDescription(ISymbolDescription description)
    {
        _description = description;
        RaisePropertyChanged(nameof(DescriptionHtml));
        RaisePropertyChanged(nameof(ImageByteArray));
        RaisePropertyChanged(nameof(IsVisible));
        RaisePropertyChanged(nameof(IsImageVisible));
    }

    public override void Dispose()
    {
        _symbolContext.ValueChanged -= Load;
        _symbolDescriptionRepository.IsReadyChanged -= OnRepositoryIsReadyChanged;
        _loading?.Cancel();
        base.Dispose();
    }
}
