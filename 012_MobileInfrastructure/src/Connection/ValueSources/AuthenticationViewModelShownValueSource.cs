/*
 * Reports whether an authentication screen is the top navigable view model, with overlays left
 * out.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.CId.Lcg;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Connection.ValueSources {
  [Export (InstanceKind.Singleton, typeof (IAuthenticationViewModelShownValueSource))]
  public class AuthenticationViewModelShownValueSource : ValueSource<bool>, IAuthenticationViewModelShownValueSource {
    readonly ITopViewModelService _topViewModelService;

    protected override bool CalculateValue () {
      Type? viewModelType = _topViewModelService.TypeOfNavigatableViewModelExceptOverlays;

      // With no top view model type the result is false. Otherwise the type must be assignable to
      // IAuthenticationViewModelBase or ILcgResetPasswordViewModel, so the password reset screen
      // also counts.
      return viewModelType != null
          && IsAuthenticationScreenViewModel (viewModelType);
    }

    static bool IsAuthenticationScreenViewModel (Type viewModelType) {
      return viewModelType.IsAssignableTo<IAuthenticationViewModelBase> ()
          || viewModelType.IsAssignableTo<ILcgResetPasswordViewModel> ();
    }
  }
}
