namespace Core.Tools.Guid;

public interface IGuidService
{
    /// <summary>
    /// A new random GUID as 32 hex digits with hyphens, e.g. "0f8fad5b-d9cb-469f-a165-70867728950e".
    /// </summary>
    string CreateNewGuidString();

    /// <summary>
    /// A new random GUID as 32 hex digits without hyphens.
    /// </summary>
    string CreateNewGuidStringWithoutHyphens();
}
