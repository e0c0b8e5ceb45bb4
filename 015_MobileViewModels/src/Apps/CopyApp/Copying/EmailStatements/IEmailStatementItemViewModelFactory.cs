/*
 * Creates one email statement item view model for a given follower.
 */
using Mobile.Domain.Copy.Followers;
using System.Diagnostics.CodeAnalysis;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;

[SuppressMessage("ReSharper", "UnusedTypeParameter")]
public interface IEmailStatementItemViewModelFactory
{
    IEmailStatementItemViewModel Create(IFollower follower);
}
