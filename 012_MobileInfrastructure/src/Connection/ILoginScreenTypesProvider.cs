/*
 * Exposes two read-only System.Type values, one for the login view model and one for the sign-up
 * view model.
 */
using System;

namespace Mobile.Infrastructure.Connection
{
    public interface ILoginScreenTypesProvider
    {
        Type LoginViewModelType { get; }
        Type SignUpViewModelType { get; }
    }
}
