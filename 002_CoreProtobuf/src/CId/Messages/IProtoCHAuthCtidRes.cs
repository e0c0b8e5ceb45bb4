namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// A successful cTID sign-in response, whichever way the user signed in (password or token):
    /// the user, the token to sign in with next time and, when the server sends them, the full
    /// profile and the in-app token.
    /// </summary>
    public interface IProtoCHAuthCtidRes
    {
        long UserId { get; }

        string AuthToken { get; }

        string Email { get; }

        string Nickname { get; }

        ProtoCHCtidProfile Profile { get; }

        string InappToken { get; }
    }
}
