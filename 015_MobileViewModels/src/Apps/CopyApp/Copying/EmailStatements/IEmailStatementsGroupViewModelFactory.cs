/*
 * Builds a titled check-box tree group from a repository collection of followers for the email
 * statements screen.
 */
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Controls.CheckBoxTree;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;

public interface IEmailStatementsGroupViewModelFactory
{
    ICheckBoxTreeGroupViewModel Create(string title, IRepositoryItems<IFollower> followers);
}
