/*
 * Simple share page with the link, share and copy commands and a terms hyperlink. It has the same
 * shape as the referral share link view model without IsVisible, and is navigatable, disposable
 * and tagged with an analytics id.
 */
using System;
using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.Hyperlink;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.PartnerProgram.SimpleShare
{
    public interface ISimpleShareViewModel : INavigatableViewModel, IAnalyticIdProvider, IDisposable
    {
        string Link { get; }
        IMobileCommand ShareCommand { get; }
        IMobileCommand CopyCommand { get; }
        IHyperlinkViewModel TermsHyperlinkViewModel { get; }
    }
}
