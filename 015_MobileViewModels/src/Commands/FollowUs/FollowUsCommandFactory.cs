/*
 * Creates one follow-us command per social network. Each command gets its address from
 * IFollowUsCommandUrlService at creation time and shares the external-app URL service. Every call
 * returns a new command instance, and nothing is cached.
 */
using Core.Container;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Commands.FollowUs;

[Export(InstanceKind.SingleInstancePerTopLevelResolve, typeof(IFollowUsCommandFactory))]
public class FollowUsCommandFactory : IFollowUsCommandFactory
{
    private readonly IFollowUsCommandUrlService _commandUrlService;
    private readonly IExternalAppUrlService _externalAppUrlService;

    public FollowUsCommandFactory(IFollowUsCommandUrlService commandUrlService,
        IExternalAppUrlService externalAppUrlService)
    {
        _commandUrlService = commandUrlService;
        _externalAppUrlService = externalAppUrlService;
    }

    public IFollowUsCommand CreateFacebookCommand()
    {
        // The address is read once here, and the command keeps that string for its whole lifetime.
        return new FollowUsCommand(_commandUrlService.GetFacebookUrl(), _externalAppUrlService);
    }

    public IFollowUsCommand CreateTwitterCommand()
    {
        return new FollowUsCommand(_commandUrlService.GetTwitterUrl(), _externalAppUrlService);
    }

    public IFollowUsCommand CreateTelegramCommand()
    {
        return new FollowUsCommand(_commandUrlService.GetTelegramUrl(), _externalAppUrlService);
    }

    public IFollowUsCommand CreateLinkedInCommand()
    {
        return new FollowUsCommand(_commandUrlService.GetLinkedInUrl(), _externalAppUrlService);
    }

    public IFollowUsCommand CreateInstagramCommand()
    {
        return new FollowUsCommand(_commandUrlService.GetInstagramUrl(), _externalAppUrlService);
    }
}
