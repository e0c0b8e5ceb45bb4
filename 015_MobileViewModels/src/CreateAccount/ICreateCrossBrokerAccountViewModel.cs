/*
 * Page view model for creating an account with a chosen broker. It lists brokers in a UI-thread
 * collection, tracks the selected broker and loading states, and switches between live and demo.
 * It exposes separate live and demo forms and link commands. Allowed flags come in pairs for
 * creation in general and for in-app creation, and further flags say whether each type uses a web
 * view.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.CreateAccount.Demo;
using Mobile.ViewModels.CreateAccount.Live;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CreateAccount
{    
    public interface ICreateCrossBrokerAccountViewModel : IPageViewModel, IPageViewModelShownInCurrentApp
    {
        string ProductName { get; }
        bool TitleVisible { get; }
        bool DisclaimerVisible { get; }

        UIThreadCollection<IBrokerSelectorViewModel> Brokers { get; }
        IBrokerSelectorViewModel SelectedBroker { get; set; }

        bool IsBrokerConfigurationLoading { get; }
        bool IsGuiSettingsLoading { get; }

        /// <summary>
        /// Live and demo are two separate settable flags, and nothing in this contract links one to
        /// the other.
        /// </summary>
        bool IsLiveSelected { get; set; }
        bool IsDemoSelected { get; set; }

        bool IsLiveAccountCreationAllowed { get; }
        bool IsDemoAccountCreationAllowed { get; }

        bool IsLiveAccountInAppCreationAllowed { get; }
        bool IsDemoAccountInAppCreationAllowed { get; }

        ICreateLiveAccountFormViewModel LiveFormViewModel { get; }        
        ICreateDemoAccountFormViewModel DemoFormViewModel { get; }       

        IMobileCommand CreateLiveAccountByLinkCommand { get; }
        IMobileCommand CreateDemoAccountByLinkCommand { get; }
        IMobileCommand SelectBrokerCommand { get; }

        bool IsUsingWebViewForDemoAccountCreation { get; }
        bool IsUsingWebViewForLiveAccountCreation { get; }        
    }
}
