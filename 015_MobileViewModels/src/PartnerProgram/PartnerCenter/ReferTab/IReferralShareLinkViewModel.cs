/*
 * Referral link with share and copy commands, a visibility flag and a hyperlink view model for the
 * terms. It is disposable.
 */
using System;
using Core.Binding.Core;
using Mobile.ViewModels.Controls.Hyperlink;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab
{
    public interface IReferralShareLinkViewModel : IDisposable
    {
        string Link { get; }
        IMobileCommand ShareCommand { get; }
        IMobileCommand CopyCommand { get; }
        bool IsVisible { get; }
        IHyperlinkViewModel TermsHyperlinkViewModel { get; }
    }
}
