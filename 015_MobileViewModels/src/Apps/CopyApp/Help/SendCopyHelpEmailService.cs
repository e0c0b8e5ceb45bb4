/*
 * Composes and sends the copy-trading help email. It first waits until trading account info is
 * ready, because the body includes the account login. It then builds a localized subject with the
 * user id, and a body with the user's email, user id, trading login, product name and nickname.
 * The message goes to a fixed recipient through the email service.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.Services.Email;
using Mobile.Domain.Account;
using Mobile.LocalizedStrings;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Apps.CopyApp.Help;

[Export(InstanceKind.Auto, typeof(ISendCopyHelpEmailService))]
public class SendCopyHelpEmailService : ISendCopyHelpEmailService
{
    private readonly ICIdLoggedInUserService _cIdLoggedInUserService;
    private readonly ISendEmailService _sendEmailService;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    private readonly IBuildConfiguration _buildConfiguration;

    public SendCopyHelpEmailService
    (
        ISendEmailService sendEmailService,
        ICIdLoggedInUserService cIdLoggedInUserService,
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        IBuildConfiguration buildConfiguration
    )
    {
        _sendEmailService = sendEmailService;
        _cIdLoggedInUserService = cIdLoggedInUserService;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _buildConfiguration = buildConfiguration;
    }

    public async Task SendCopyHelpEmail(IPublicCancellationToken publicCancellationToken)
    {
        // The token only cancels this wait; the send call below takes no token.
        await _tradingAccountInfoRepository.ReadyAsync(publicCancellationToken);

        // May be null, so each user field is read with the null-conditional operator and is then
        // passed to the format as null.
        var loggedInUser = _cIdLoggedInUserService.LoggedInUser;
        var subject = MobileStrings.Copy__0_QuestionAboutCTraderCopy.Format(loggedInUser?.UserId);
        var body = MobileStrings.Copy_HelpEmailBody_0_Email_1_UserId_2_TraderLogin_3_PlatformName_4_Nickname.Format
        (
            loggedInUser?.Email,
            loggedInUser?.UserId,
            _tradingAccountInfoRepository.TradingAccountInfo.Login,
            _buildConfiguration.ProductName,
            loggedInUser?.Nickname
        );

        // The recipient is fixed, and only subject and body vary per call.
        await _sendEmailService.SendEmailAsync("copy@copytrading.example", subject, body);
    }
}
