/*
 * Demo account form, which adds a deposit view model to the common account form.
 */
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CreateAccount.Demo
{    
    public interface ICreateDemoAccountFormViewModel : ICreateAccountFormViewModel
    {        
        IDepositViewModel DepositViewModel { get; }
    }
}
