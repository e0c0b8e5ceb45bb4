
/*
 * Declares an interface with no members, so it serves only as a type.
 */
namespace Mobile.Infrastructure.Connection
{
    public interface IAutoConnectDaemon
    {
    }
}
