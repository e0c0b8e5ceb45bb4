/*
 * Presents the session service's prefix, session names and countdown as three calculated fields,
 * recomputed together on each StateChanged event. It also holds a credit element view model for
 * iOS and disposes it along with itself.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.BalanceLine.MarketSessions;

namespace Mobile.ViewModels.Controls.BalanceLine;

/// <summary>
/// Shows the active trading sessions ("Trading sessions: Tokyo, London"), or "market is inactive"
/// and the time until the next session opens.
/// </summary>
[Export(InstanceKind.NewObject, As = typeof(ITradingSessionsPageViewModel))]
public class TradingSessionsPageViewModel : ViewModel, ITradingSessionsPageViewModel
{
    private readonly IMarketSessionInfoService _marketSessionInfoService;
    private readonly ICalculatedField<string> _timeField;
    private readonly ICalculatedField<string> _tradingSessionsField;
    private readonly ICalculatedField<string> _tradingSessionsPrefixField;

    public TradingSessionsPageViewModel(
        IMarketSessionInfoService marketSessionInfoService,
        ICreditPageElementViewModel creditPageElementViewModel)
    {
        // Must be constructed on the main thread; the assertion fails otherwise.
        ThreadAssert.IsMain();

        _marketSessionInfoService = marketSessionInfoService;
        CreditPageElementViewModelForIOS = creditPageElementViewModel;
        _tradingSessionsPrefixField = this.CreateCalculatedField(
            nameof(TradingSessionsPrefix), _marketSessionInfoService.GetCurrentMarketSessionPrefix);
        _tradingSessionsField = this.CreateCalculatedField(
            nameof(TradingSessions), _marketSessionInfoService.GetCurrentMarketSessionName);
        _timeField = this.CreateCalculatedField(nameof(Time), CalculateTime);
        // Subscribed after the fields exist, so Refresh never meets an unset field.
        _marketSessionInfoService.StateChanged += Refresh;
    }

    public string TradingSessionsPrefix => _tradingSessionsPrefixField.Value;
    public string TradingSessions => _tradingSessionsField.Value;
    public string Time => _timeField.Value;
    public ICreditPageElementViewModel CreditPageElementViewModelForIOS { get; }

    /// <summary>
    /// The wait until the next session as hours:minutes:seconds; empty while a session is open or
    /// the wait is unknown.
    /// </summary>
    private string CalculateTime()
    {
        var startsIn = _marketSessionInfoService.MarketStartsIn;
        // A zero or negative wait is treated as unknown, so 00:00:00 is never shown.
        if (_marketSessionInfoService.IsMarketActive || startsIn <= TimeSpan.Zero)
        {
            return string.Empty;
        }

        // Hours are total hours, not wrapped at a day: 27 h 5 min 3 s gives 27:05:03, and 45 s
        // gives 00:00:45.
        return $"{(int)startsIn.TotalHours:00}:{startsIn.Minutes:00}:{startsIn.Seconds:00}";
    }

    /// <summary>
    /// All three fields are refreshed each time, since the event does not say which value moved.
    /// </summary>
    private void Refresh()
    {
        _tradingSessionsPrefixField.Refresh();
        _tradingSessionsField.Refresh();
        _timeField.Refresh();
    }

    public override void Dispose()
    {
        _marketSessionInfoService.StateChanged -= Refresh;
        // The injected credit element is owned by this page and disposed with it.
        CreditPageElementViewModelForIOS.Dispose();
        base.Dispose();
    }
}
