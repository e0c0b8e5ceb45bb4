/*
 * Tells whether the back stack holds an exact view model type or any assignable type.
 */
using System;
using System.Linq;

namespace Mobile.ViewModels.Services.Navigation;

public interface IBackStackInformationService
{
    bool ContainsExactType(Type viewModel);
    bool ContainsAnyAssignableType(params Type[] viewModelTypes);
}
