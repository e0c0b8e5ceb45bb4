/*
 * Shows the start-copying warning page. The user must tick five checkboxes and wait out the
 * countdown before the sticky button becomes enabled. Each checkbox change and each countdown tick
 * re-evaluates the button's can-execute state, and ticks also refresh the button title with the
 * seconds left. The caller's TaskCompletionSource arrives through the initialization parameters.
 * It completes with Ok when the button runs, or with Other when the page is disposed without it.
 * The countdown starts in the constructor, so it is already running before initialization.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using JetBrains.Annotations;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Browser.Internal;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

using LocalizedStrings = Mobile.LocalizedStrings.MobileStrings;

[Export(InstanceKind.Transient, typeof(IStartCopyingWarningPageViewModel), typeof(StartCopyingWarningPageViewModel))]
public sealed class StartCopyingWarningPageViewModel : PageViewModel<StartCopyingWarningViewModelParameters>,
    IStartCopyingWarningPageViewModel
{
    private readonly IBrowserViewModelFactory _browserViewModelFactory;

    private readonly IThreadSafeField<bool> _checkbox1Field;

    private readonly IThreadSafeField<bool> _checkbox2Field;

    private readonly IThreadSafeField<bool> _checkbox3Field;

    private readonly IThreadSafeField<bool> _checkbox4Field;

    private readonly IThreadSafeField<bool> _checkbox5Field;

    /// <summary>
    /// Countdown owned by this page. Its Value controls both the button title and CanExecute.
    /// </summary>
    private readonly IStartCopyingCountDown _countDown;

    private readonly INavigationService _navigationService;

    private readonly ICalculatedField<string> _stickyButtonTitleField;

    private string _brokerTitle;
    private bool _isDisposed;
    /// <summary>
    /// Set on the first Execute, so repeated taps cannot complete the task or close the page twice.
    /// </summary>
    private bool _isExecuted;

    private string _strategyName;

    public StartCopyingWarningPageViewModel(
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        Func<IStartCopyingCountDown> startCopyingCountDownFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        INavigationService navigationService,
        IBrowserViewModelFactory browserViewModelFactory,
        IValidationAdapterFactory validationAdapterFactory
    ) : base(mainThreadDispatcher, privateCancellationTokenFactory, EmptyValidator.Instance, validationAdapterFactory, ValidationMode.OnPropertyChanged)
    {
        _navigationService = navigationService;
        _browserViewModelFactory = browserViewModelFactory;
        // Each checkbox field calls RefreshCommandCanExecute when it changes, so the sticky
        // button's enabled state follows all five boxes.
        _checkbox1Field = ThreadSafeFields.CreateMutable<bool>(this, RefreshCommandCanExecute);
        _checkbox2Field = ThreadSafeFields.CreateMutable<bool>(this, RefreshCommandCanExecute);
        _checkbox3Field = ThreadSafeFields.CreateMutable<bool>(this, RefreshCommandCanExecute);
        _checkbox4Field = ThreadSafeFields.CreateMutable<bool>(this, RefreshCommandCanExecute);
        _checkbox5Field = ThreadSafeFields.CreateMutable<bool>(this, RefreshCommandCanExecute);

        _countDown = startCopyingCountDownFactory();
        _countDown.Updated += OnCountDownUpdated;
        // The returned task is not awaited. Progress reaches this page only through Updated.
        _countDown.StartAsync();

        _stickyButtonTitleField = CalculatedFields.CreateCalculatedField(this, nameof(StickyButtonTitle), CalculateStickyButtonTitle);

        StickyButtonCommand = mobileRelayCommandFactory.Create(Execute, CanExecute, true);
        ToggleCheckbox1 = mobileRelayCommandFactory.Create(() =>
        {
            Checkbox1 = !Checkbox1;
        });
        ToggleCheckbox2 = mobileRelayCommandFactory.Create(() =>
        {
            Checkbox2 = !Checkbox2;
        });
        ToggleCheckbox3 = mobileRelayCommandFactory.Create(() =>
        {
            Checkbox3 = !Checkbox3;
        });
        ToggleCheckbox4 = mobileRelayCommandFactory.Create(() =>
        {
            Checkbox4 = !Checkbox4;
        });
        ToggleCheckbox5 = mobileRelayCommandFactory.Create(() =>
        {
            Checkbox5 = !Checkbox5;
        });
        ShowEulaCommand = mobileRelayCommandFactory.Create(ShowEula);
    }

    /// <summary>
    /// Supplied by the caller in InitializeAsync and cleared after completion, so each page
    /// completes it at most once.
    /// </summary>
    private TaskCompletionSource<StartCopyingWarningResult> TaskCompletionSource { get; set; }

    public IMobileCommand StickyButtonCommand { get; }
    public IMobileCommand ShowEulaCommand { get; }

    public bool Checkbox1 { get => _checkbox1Field.Get(); set => _checkbox1Field.Set(value); }

    public bool Checkbox2 { get => _checkbox2Field.Get(); set => _checkbox2Field.Set(value); }

    public bool Checkbox3 { get => _checkbox3Field.Get(); set => _checkbox3Field.Set(value); }

    public bool Checkbox4 { get => _checkbox4Field.Get(); set => _checkbox4Field.Set(value); }

    public bool Checkbox5 { get => _checkbox5Field.Get(); set => _checkbox5Field.Set(value); }

    public IMobileCommand ToggleCheckbox1 { get; }

    public IMobileCommand ToggleCheckbox2 { get; }

    public IMobileCommand ToggleCheckbox3 { get; }

    public IMobileCommand ToggleCheckbox4 { get; }

    public IMobileCommand ToggleCheckbox5 { get; }

    public string BrokerTitle { get => _brokerTitle; private set => SetProperty(ref _brokerTitle, value); }

    public string StrategyName { get => _strategyName; private set => SetProperty(ref _strategyName, value); }

    public string StickyButtonTitle => _stickyButtonTitleField.Value;
    public override string Title => LocalizedStrings.StartCopying;

    public override string AnalyticScreenId => "StartCopyingWarning";

    /// <summary>
    /// Pushes an in-app browser page for a fixed EULA address, with a localized title.
    /// </summary>
    private void ShowEula()
    {
        var viewModel = _browserViewModelFactory.Create("https://www.vendor.example/eula.mobile", LocalizedStrings.CtraderEula);
        _navigationService.Push(viewModel);
    }

    private void Execute()
    {
        if (_isExecuted)
            return;

        _isExecuted = true;
        // Ok is set before closing because TrySetResult succeeds only once. If closing disposes
        // the page, the Other result in Dispose no longer takes effect.
        TaskCompletionSource?.TrySetResult(StartCopyingWarningResult.Ok);
        _navigationService.TryDisposeAndClose(this);
        TaskCompletionSource = null;
    }

    private bool CanExecute()
    {
        // Enabled only when all five boxes are ticked and the countdown has reached 0. For
        // example, four ticks at Value 0 gives false, and so do five ticks at Value 3.
        return Checkbox1 && Checkbox2 && Checkbox3 && Checkbox4 && Checkbox5 && _countDown.Value == 0;
    }

    private void RefreshCommandCanExecute() => StickyButtonCommand.RaiseCanExecuteChanged();

    private string CalculateStickyButtonTitle()
    {
        // At 0 the title is the plain localized start text. Otherwise, with 7 seconds left for
        // example, it is the start text followed by the number 7 and the localized seconds word in
        // parentheses.
        if (_countDown.Value == 0)
            return LocalizedStrings.StartCopying;
        return $"{LocalizedStrings.StartCopying} ({_countDown.Value} {LocalizedStrings.Sec})";
    }

    /// <summary>
    /// Each tick refreshes the title and re-evaluates the button, which enables the button once the
    /// count reaches 0.
    /// </summary>
    private void OnCountDownUpdated()
    {
        _stickyButtonTitleField.Refresh();
        RefreshCommandCanExecute();
    }

    protected override async Task InitializeAsync(StartCopyingWarningViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameters, cancellationToken);
        BrokerTitle = parameters.BrokerTitle;
        StrategyName = parameters.StrategyName;
        // Execute and Dispose use null-conditional calls, so a page without a completion source
        // still closes normally.
        TaskCompletionSource = parameters.Task;
    }

    /// <summary>
    /// Later calls return at once. The countdown handler is removed before the countdown is
    /// disposed. A caller that is still waiting gets Other, unless Execute already completed the
    /// task with Ok.
    /// </summary>
    public override void Dispose()
    {
        if (_isDisposed)
            return;
        _isDisposed = true;

        _countDown.Updated -= OnCountDownUpdated;

        _checkbox1Field.Dispose();
        _checkbox2Field.Dispose();
        _checkbox3Field.Dispose();
        _checkbox4Field.Dispose();
        _checkbox5Field.Dispose();
        _countDown.Dispose();
        StickyButtonCommand.Dispose();

        TaskCompletionSource?.TrySetResult(StartCopyingWarningResult.Other);
        TaskCompletionSource = null;
        ToggleCheckbox1.Dispose();
        ToggleCheckbox2.Dispose();
        ToggleCheckbox3.Dispose();
        ToggleCheckbox4.Dispose();
        ToggleCheckbox5.Dispose();
        ShowEulaCommand.Dispose();
        base.Dispose();
    }
}
