/*
 * Sends a forgot-password request for an email or id string, returning a cancellable promise of
 * ForgotPasswordResult.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.CId.ELRONEX;
using Mobile.Domain.Promises;

namespace Mobile.Domain.CId
{
    public interface IForgotCIdPasswordService
    {
        IPromise<ForgotPasswordResult> SendForgotPasswordRequestAsync(string emailOrCtId,
            IPublicCancellationToken cancellationToken);
    }
}
