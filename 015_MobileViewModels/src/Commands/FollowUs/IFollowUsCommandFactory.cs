/*
 * Declares one creator for each social network follow command; each creator returns a disposable
 * command.
 */
namespace Mobile.ViewModels.Commands.FollowUs;

public interface IFollowUsCommandFactory
{
    IFollowUsCommand CreateFacebookCommand();
    IFollowUsCommand CreateTwitterCommand();
    IFollowUsCommand CreateTelegramCommand();
    IFollowUsCommand CreateLinkedInCommand();
    IFollowUsCommand CreateInstagramCommand();
}
