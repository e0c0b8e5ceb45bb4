/*
 * Supplies the fixed base name that CIdConnection extends with its log suffix to name its pipeline
 * manager and logger.
 */
using Core.Container;

namespace Mobile.Infrastructure.Server.Connections.CId;

[Export(InstanceKind.Singleton, typeof(ICIdConnectionNameProvider))]
public class CIdConnectionNameProvider : ICIdConnectionNameProvider
{
	public string GetName()
	{
		return "CIdConnection";
	}
}
