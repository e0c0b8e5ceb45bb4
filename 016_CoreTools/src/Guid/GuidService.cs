/*
 * Creates new random GUID strings, either 36 characters with hyphens or 32 hex digits without
 * them.
 */
using Core.Container;

namespace Core.Tools.Guid;

[Export(typeof(IGuidService), InstanceKind.Singleton)]
public class GuidService : IGuidService
{
    public string CreateNewGuidString() => global::System.Guid.NewGuid().ToString("D");

    public string CreateNewGuidStringWithoutHyphens() => global::System.Guid.NewGuid().ToString("N");
}
