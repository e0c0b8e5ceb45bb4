/*
 * Describes the page that lists sponsor products. It exposes a title and an analytic screen id,
 * plus a UI-thread collection of product view models that the page binds to.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Invite.SponsorProducts;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Invite.InviteLink
{
    public interface ISponsorProductsViewModel : INotifyPropertyChanged, IDisposable
    {
        string AnalyticScreenId { get; }
        string Title { get; }
        IUIThreadCollection<ISponsorProductViewModel> Products { get; }
    }
}
