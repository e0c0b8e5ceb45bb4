using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication;

/// <summary>
/// What survives a restart of the account-server login: whether to sign in automatically and the
/// tokens to do it with.
/// </summary>
public class CIdLoginMemento : IRootMemento
{
    public bool IsAutoLoginNeeded { get; set; }

    public string AuthToken { get; set; }

    public string InAppToken { get; set; }
}

public class CIdLoginMementoMap : Core.Mapper.Configuration.ClassMap<CIdLoginMemento>
{
    public CIdLoginMementoMap()
    {
        Map(m => m.IsAutoLoginNeeded, v => v.IsAutoLoginNeeded, v => v.IsAutoLoginNeeded);
        Map(m => m.AuthToken, v => v.AuthToken, v => v.AuthToken);
        Map(m => m.InAppToken, v => v.InAppToken, v => v.InAppToken);
    }
}
