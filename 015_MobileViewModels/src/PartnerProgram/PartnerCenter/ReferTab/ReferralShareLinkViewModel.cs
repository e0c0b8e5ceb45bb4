/*
 * Keeps the referral link in a calculated field fed by the link value source, and refreshes that
 * field whenever the source reports that it was invalidated. A change of link raises IsVisible and
 * re-evaluates both commands, whose can-execute is IsVisible, so an empty link hides the section
 * and blocks sharing and copying. Copying puts the link on the clipboard and shows a success
 * popup. Dispose unsubscribes from the source before it releases the commands, the hyperlink and
 * the field.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Localization;
using Mobile.Domain.PopupNotifications;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Hyperlink;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab;

/// <summary>
/// The partner's referral link on the refer tab, with share and copy commands. Hidden, and both
/// commands disabled, while the link is not generated yet.
/// </summary>
[Export(typeof(IReferralShareLinkViewModel))]
public sealed class ReferralShareLinkViewModel : ViewModel, IReferralShareLinkViewModel
{
	private readonly ICopyTextToClipboardService _clipboardService;
	private readonly IPartnerCenterLinkGenerationValueSource _linkValueSource;
	private readonly ICalculatedField<string> _linkField;
	private readonly ISingleStatePopupNotificationFactory _singleStatePopupNotificationFactory;

	public ReferralShareLinkViewModel(
		IPartnerCenterLinkGenerationValueSource linkValueSource,
		IShareLinkService shareLinkService,
		ICopyTextToClipboardService clipboardService,
		IHyperlinkViewModelFactory hyperlinkViewModelFactory,
		IBuildConfiguration buildConfiguration,
		ILinkLocalizationService linkLocalizationService,
		ISingleStatePopupNotificationFactory singleStatePopupNotificationFactory,
		IMobileRelayCommandFactory mobileRelayCommandFactory)
	{
		_linkValueSource = linkValueSource;
		_clipboardService = clipboardService;
		_singleStatePopupNotificationFactory = singleStatePopupNotificationFactory;

		// A null value from the source becomes an empty string, so Link is never null and
		// IsVisible only has to test for empty.
		_linkField = CalculatedFields.CreateCalculatedField(this, nameof(Link), () => _linkValueSource.Value ?? string.Empty, OnLinkChanged);

		// Share reads Link when it executes, not when the command is created, so it always sends
		// the latest link.
		ShareCommand = mobileRelayCommandFactory.Create(() => shareLinkService.Share(Link), () => IsVisible);
		CopyCommand = mobileRelayCommandFactory.Create(CopyLink, () => IsVisible);

		// The terms link comes from the build configuration and is formatted with the current
		// language.
		TermsHyperlinkViewModel = hyperlinkViewModelFactory.Create(MobileStrings.TermsAndConditions,
			linkLocalizationService.FormatLinkWithLanguage(buildConfiguration.TermsOfServiceLink));

		// After subscribing, the field is refreshed once so that Link holds the current value from
		// the start.
		_linkValueSource.Invalidated += _linkField.Refresh;
		_linkField.Refresh();
	}

	public string Link => _linkField.Value;

	public bool IsVisible => !string.IsNullOrEmpty(Link);

	public IMobileCommand ShareCommand { get; }

	public IMobileCommand CopyCommand { get; }

	public IHyperlinkViewModel TermsHyperlinkViewModel { get; }

	/// <summary>
	/// Visibility and both commands follow the link.
	/// </summary>
	private void OnLinkChanged()
	{
		RaisePropertyChanged(nameof(IsVisible));
		// The null-conditional calls cover a change raised while the commands are not yet
		// assigned, because the field is created before them.
		ShareCommand?.RaiseCanExecuteChanged();
		CopyCommand?.RaiseCanExecuteChanged();
	}

	private void CopyLink()
	{
		_clipboardService.CopyToClipboard(Link);
		_singleStatePopupNotificationFactory.CreateSuccess(MobileStrings.LinkIsCopiedToClipboard, MobileStrings.YouCanShareThisLinkWithYourFriendsToInviteThemToTheApp).Show();
	}

	public override void Dispose()
	{
		// Unsubscribing first means a late invalidation cannot refresh a field that is being
		// disposed.
		_linkValueSource.Invalidated -= _linkField.Refresh;
		ShareCommand.Dispose();
		CopyCommand.Dispose();
		TermsHyperlinkViewModel.Dispose();
		_linkField.Dispose();
		base.Dispose();
	}
}
