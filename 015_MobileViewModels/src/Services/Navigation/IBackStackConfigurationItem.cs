using System;

namespace Mobile.ViewModels.Services.Navigation;

/// <summary>
/// One screen of a back stack configuration: its view model type and the parameter it is
/// initialized with.
/// </summary>
public interface IBackStackConfigurationItem
{
    Type ViewModelType { get; }

    object ViewModelParameter { get; }
}
