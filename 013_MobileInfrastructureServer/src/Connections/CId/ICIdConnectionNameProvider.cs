/*
 * Supplies the name string used for a CId connection.
 */
namespace Mobile.Infrastructure.Server.Connections.CId;

public interface ICIdConnectionNameProvider
{
    string GetName();
}
