/*
 * Declares the marker type that C# init-only setters and records need; it is internal and hidden
 * from editor completion.
 */
namespace System.Runtime.CompilerServices
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    internal class IsExternalInit
    {
    }
}
