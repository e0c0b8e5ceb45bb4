/*
 * Tracks the top screen reported by the top-view-model service and exposes that screen's action
 * button, with its caption and command, for binding. It subscribes to PropertyChanged of the
 * current owner only, and moves the subscription whenever the top changes. It re-raises all its
 * properties on a switch or when the owner's button property changes. Nothing is cached: each
 * property is recomputed from the owner on every read.
 */
using System.ComponentModel;
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ActionButton.Floating;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Controls.ActionButton;

/// <summary>
/// The main page's floating action button: the one of the screen (or its selected tab) on top, when that screen
/// owns one; none otherwise. Its caption and command are the button's.
/// </summary>
[Export(InstanceKind.Transient, typeof(IGlobalActionButtonWrapperViewModel))]
public class GlobalActionButtonWrapperViewModel : ViewModel, IGlobalActionButtonWrapperViewModel
{
    private readonly ITopViewModelService _topViewModelService;
    // A floating-button owner, or a tab or page that owns an action button (IActionButtonOwner).
    private INotifyPropertyChanged _owner;

    public GlobalActionButtonWrapperViewModel(ITopViewModelService topViewModelService)
    {
        _topViewModelService = topViewModelService;
        _topViewModelService.TabOrNavigatableViewModelChanged += OnTopViewModelChanged;
        OnTopViewModelChanged(null, _topViewModelService.TabOrNavigatableViewModelExceptOverlays);
    }

    /// <summary>
    /// A floating owner is matched first, so an owner implementing both interfaces supplies its
    /// floating button.
    /// </summary>
    public IActionButtonViewModel ActionButtonViewModel => _owner switch
    {
        IFloatingActionButtonOwner floating => floating.FloatingActionButtonViewModel,
        IActionButtonOwner owner => owner.ActionButtonViewModel,
        _ => null,
    };

    public string Caption => ActionButtonViewModel?.GetCaption();

    public IMobileCommand Command => ActionButtonViewModel?.Command;

    private void OnTopViewModelChanged(object previous, object current)
    {
        if (_owner != null)
        {
            _owner.PropertyChanged -= OnOwnerPropertyChanged;
        }

        // The cast through INotifyPropertyChanged lets either owner kind be stored and subscribed;
        // any other screen leaves the field null.
        _owner = current as IFloatingActionButtonOwner ?? (INotifyPropertyChanged)(current as IActionButtonOwner);
        if (_owner != null)
        {
            _owner.PropertyChanged += OnOwnerPropertyChanged;
        }

        RaiseAllPropertiesChanged();
    }

    private void OnOwnerPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // A null or empty property name means every property changed, so it is treated like a
        // button replacement.
        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(IFloatingActionButtonOwner.FloatingActionButtonViewModel)
            || e.PropertyName == nameof(IActionButtonOwner.ActionButtonViewModel))
        {
            RaiseAllPropertiesChanged();
        }
    }

    public override void Dispose()
    {
        _topViewModelService.TabOrNavigatableViewModelChanged -= OnTopViewModelChanged;
        if (_owner != null)
        {
            _owner.PropertyChanged -= OnOwnerPropertyChanged;
        }

        base.Dispose();
    }
}
