using System;

namespace Mobile.ViewModels.CreateAccount.Live
{
    public interface ICreateLiveAccountFormViewModel : IDisposable
    {
        string Summary { get; }
    }
}
