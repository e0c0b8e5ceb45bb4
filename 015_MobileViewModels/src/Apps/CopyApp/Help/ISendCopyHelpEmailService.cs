/*
 * Sends the copy help email. The caller passes a public cancellation token for the send, and the
 * returned task completes when sending ends.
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

public interface ISendCopyHelpEmailService
{
    Task SendCopyHelpEmail(IPublicCancellationToken publicCancellationToken);
}
