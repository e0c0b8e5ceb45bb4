/*
 * Disposable create-account form view model contract that adds a Summary string.
 */
using System;

namespace Mobile.ViewModels.CreateAccount.Live
{
    public interface ICreateLiveAccountFormViewModel : IDisposable, ICreateAccountFormViewModel
    {
        string Summary { get; }
    }
}
