/*
 * Exposes one command per social network for a follow-us screen, along with a localized title and
 * a fixed analytics screen id.
 */
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.FollowUs;

namespace Mobile.ViewModels.FollowUs;

[Export(InstanceKind.PerDependency)]
public class FollowUsViewModel : ViewModel, IFollowUsViewModel
{
    public FollowUsViewModel(IFollowUsCommandFactory followUsCommandFactory)
    {
        // Each command comes from the factory and is owned by this view model. Dispose disposes
        // all five before calling the base class.
        FacebookCommand = followUsCommandFactory.CreateFacebookCommand();
        TwitterCommand = followUsCommandFactory.CreateTwitterCommand();
        InstagramCommand = followUsCommandFactory.CreateInstagramCommand();
        LinkedInCommand = followUsCommandFactory.CreateLinkedInCommand();
        TelegramCommand = followUsCommandFactory.CreateTelegramCommand();
    }

    public string Title => Mobile.LocalizedStrings.MobileStrings.FollowUs;

    public string AnalyticScreenId => "FollowUs";

    public IFollowUsCommand FacebookCommand { get; }

    public IFollowUsCommand TwitterCommand { get; }

    public IFollowUsCommand InstagramCommand { get; }

    public IFollowUsCommand LinkedInCommand { get; }

    public IFollowUsCommand TelegramCommand { get; }

    public override void Dispose()
    {
        FacebookCommand.Dispose();
        TwitterCommand.Dispose();
        InstagramCommand.Dispose();
        LinkedInCommand.Dispose();
        TelegramCommand.Dispose();
        base.Dispose();
    }
}
