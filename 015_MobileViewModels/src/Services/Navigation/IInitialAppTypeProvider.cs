/*
 * Gives the type of the app to show first.
 */
using System;

namespace Mobile.ViewModels.Services.Navigation;

public interface IInitialAppTypeProvider
{
    Type AppType { get; }
}
