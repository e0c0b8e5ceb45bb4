/*
 * Page view model for the standard color picker. It lets the user apply the selected color to a
 * color owner, cancel, or close and open the custom selection service's palette instead.
 * SetColorOwner supplies the owner. InitializeAsync stores the current color as the default and
 * builds the inner picker through the factory from the same parameters. Apply, Cancel and the
 * switch all share one closed flag, so only the first of them acts, and each one closes the page
 * through the navigation service.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.Cancellation;
using Core.Tools.System;
using Core.Tools.Threading.Dispatcher;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ColorPicker;
using Mobile.ViewModels.Controls.ColorPicker.Standard;
using Mobile.ViewModels.Dialogs.ColorPicker.Custom;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Dialogs.ColorPicker.Standard;

public class StandardColorPickerPageViewModel
    : PageViewModel<ColorPickerViewModelParameters>, IStandardColorPickerPageViewModel
{
    private readonly ICustomColorSelectionService _customColorSelectionService;
    private readonly INavigationService _navigationService;

    private readonly Func<
        ColorPickerViewModelParameters,
        IStandardColorPickerViewModel
    > _standardColorPickerViewModelFactory;

    /// <summary>
    /// May stay null. In that case Apply still closes the page but writes the color nowhere.
    /// </summary>
    private IColorOwner? _colorOwner;
    /// <summary>
    /// Taken from the parameters in InitializeAsync and null before that. The switch passes it to
    /// the custom picker.
    /// </summary>
    private Argb? _defaultColor;
    /// <summary>
    /// Set by whichever of Apply, Cancel or the switch runs first. Later calls, such as a second
    /// tap on Apply, return at once, so the page is closed and the owner is written at most once.
    /// </summary>
    private bool _isClosed;
    /// <summary>
    /// Stays null until InitializeAsync assigns the factory-built picker. Apply and Dispose use
    /// null-conditional access on it.
    /// </summary>
    private IStandardColorPickerViewModel _standardColorPickerViewModel = null!;

    public StandardColorPickerPageViewModel(
        Func<ColorPickerViewModelParameters, IStandardColorPickerViewModel> standardColorPickerViewModelFactory,
        INavigationService navigationService,
        ICustomColorSelectionService customColorSelectionService,
        IMainThreadDispatcher mainThreadDispatcher,
        INavigationCommandFactory navigationCommandFactory,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IValidationAdapterFactory validationAdapterFactory
    ) : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _standardColorPickerViewModelFactory = standardColorPickerViewModelFactory;
        _navigationService = navigationService;
        _customColorSelectionService = customColorSelectionService;

        ApplyCommand = new MobileRelayCommand(Apply);
        SwitchToStandardColorPickerCommand =
            new MobileRelayCommand(SwitchToStandardColorPicker);
        CancelCommand =
            navigationCommandFactory.Create(
                Cancel);
    }

    public override string AnalyticScreenId => "CustomColorPicker";

    public IStandardColorPickerViewModel StandardColorPickerViewModel
    {
        get => _standardColorPickerViewModel;
        // Goes through SetProperty so that bindings see the picker created during initialization.
        private set => SetProperty(ref _standardColorPickerViewModel, value);
    }

    public IMobileCommand ApplyCommand { get; }

    public IMobileCommand SwitchToStandardColorPickerCommand { get; }

    public override string Title => MobileStrings.ColorDialogService_SelectColor;

    public IMobileCommand CancelCommand { get; set; }

    public void SetColorOwner(IColorOwner? colorOwner)
    {
        _colorOwner = colorOwner;
    }

    private void Cancel()
    {
        if (_isClosed)
        {
            return;
        }

        _isClosed = true;
        _navigationService.TryDisposeAndClose(this);
    }

    /// <summary>
    /// Closes this page first, then opens the custom palette with the same owner. The stored
    /// default color is passed as both color arguments.
    /// </summary>
    private void SwitchToStandardColorPicker()
    {
        if (_isClosed)
        {
            return;
        }

        _isClosed = true;

        _navigationService.TryDisposeAndClose(this);

        _customColorSelectionService.ShowColorPalette(_colorOwner, _defaultColor, _defaultColor);
    }

    /// <summary>
    /// Runs the base initialization before recording the default color and creating the inner
    /// picker.
    /// </summary>
    protected override async Task InitializeAsync(
        ColorPickerViewModelParameters parameters,
        IPublicCancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameters, cancellationToken);

        _defaultColor = parameters.CurrentColor;

        StandardColorPickerViewModel = _standardColorPickerViewModelFactory(parameters);
    }

    private void Apply()
    {
        if (_isClosed)
        {
            return;
        }

        _isClosed = true;
        // When no color comes back, the owner is left unchanged, but the page still closes below.
        var color = StandardColorPickerViewModel?.GetSelectedColor();

        if (color != null)
        {
            // Uses the owner's thread-safe setter. A null owner drops the selection.
            _colorOwner?.SetColorThreadSafe(color.Value);
        }

        _navigationService.TryDisposeAndClose(this);
    }

    /// <summary>
    /// Disposes the inner picker and the two relay commands this class created, then the base.
    /// </summary>
    public override void Dispose()
    {
        StandardColorPickerViewModel?.Dispose();
        SwitchToStandardColorPickerCommand.Dispose();
        ApplyCommand.Dispose();
        base.Dispose();
    }
}
