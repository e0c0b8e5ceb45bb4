/*
 * Asynchronously switches whether a follower's own statement is sent, cancellable through the
 * supplied token.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Copy.Followers;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;

public interface IEmailStatementService
{
    Task ChangeSendOwnStatement(IFollower follower, bool sendOwnStatement, IPublicCancellationToken cancellationToken);
}
