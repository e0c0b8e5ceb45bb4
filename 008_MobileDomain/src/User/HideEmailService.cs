/*
 * Returns the email unchanged when the build configuration allows showing it in the app, and
 * otherwise a fixed mask, even when the email is null.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Domain.User;

[Export(typeof(IHideEmailService))]
public class HideEmailService : IHideEmailService
{
    private readonly IBuildConfiguration _buildConfiguration;
    
    public HideEmailService(IBuildConfiguration buildConfiguration) => _buildConfiguration = buildConfiguration;

    public string? HideIfNeeded(string? email)
    {
        return _buildConfiguration.IsInAppEmailDisplayingEnabled ?
            email :
            "*****@*****";
    }
}
