/*
 * Drives the sign-in view model's forgot-password command twice with different e-mails. The reset
 * service records each e-mail and answers from a queue. The dialog service records each message
 * box as "title: message", so the order and text of what the user sees can be compared as a list.
 */
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Events;
using Mobile.Domain.CId;
using Mobile.Domain.CId.ELRONEX;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Localization;
using Mobile.Domain.Promises;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The sign-in screen's "Forgot Password?" with an e-mail typed shows the account server's answer: the link sent, or
/// the server's error.
/// </summary>
public class ForgotPasswordTests
{
    [Fact]
    public void Forgot_password_shows_that_the_link_was_sent_or_the_servers_error()
    {
        // The commands run on the calling thread; posted work (the validation of a change) never runs here.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = Stub.Of<Core.Tools.Threading.Dispatcher.IMainThreadDispatcher>(("IsMainThread", true));
        var shown = new List<string>();
        var dialogs = Stub.Of<IDialogService>(("ShowMessageBoxAsync", (Func<object[], object>)(args => { shown.Add($"{args[0]}: {args[1]}"); return Task.CompletedTask; })));
        // The first request succeeds and the second fails with an error, so the order of the
        // Execute calls below decides which e-mail gets which answer.
        var answers = new Queue<ServerResult>([new ServerResult(true, null), new ServerResult(false, new Error("CH_CTID_NOT_FOUND", "No such account"))]);
        var requested = new List<string>();
        var forgotPassword = Stub.Of<IForgotCIdPasswordService>(("SendForgotPasswordRequestAsync", (Func<object[], object>)(args =>
        {
            requested.Add((string)args[0]);
            // Returns a promise that already holds its result, so each Execute has shown its
            // message box before it returns.
            return Promise.WithResult(new ForgotPasswordResult(answers.Dequeue(), null));
        })));
        var login = new CIdLoginViewModel(null, null, dialogs, () => null, Stub.Of<ICIdAuthenticationViewModelMementoService>(), null, null,
            Stub.Of<Domain.MaintenanceMode.IMaintenanceModeInfoService>(), forgotPassword, null, () => null, Stub.Of<IBuildConfiguration>(),
            Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>())), Stub.Of<Services.IPlatformKindProvider>(),
            null, null, new ValidationAdapterFactory(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>()))),
            () => null, null, null, () => null);

        // The value of EmailOrCtid at the moment of each Execute is what the service then
        // receives.
        login.EmailOrCtid = "demo@example.com";
        login.ForgotPasswordCommand.Execute();
        login.EmailOrCtid = "nobody@example.com";
        login.ForgotPasswordCommand.Execute();

        Assert.Equal(["demo@example.com", "nobody@example.com"], requested);
        // A success shows the localized link-sent title and text. A failure shows the Error title
        // with the server's message, not its code.
        Assert.Equal([$"{MobileStrings.LinkSent}: {MobileStrings.LcgResetPasswordView_PasswordResetLinkHasBeenSentToYourEmail}",
            $"{MobileStrings.Error}: No such account"], shown);
    }

    [Fact]
    public void An_e_mail_with_capital_letters_is_valid()
    {
        // TryToGetErrorMessage gives null for a valid address, and capital letters in either part
        // must not make it fail.
        Assert.Null(new EmailValidator().TryToGetErrorMessage("NewUser@Example.com"));
    }
}
