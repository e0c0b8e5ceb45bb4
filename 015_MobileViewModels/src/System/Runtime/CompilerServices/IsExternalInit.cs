/*
 * Declares the marker type needed to use init-only setters and records on target frameworks that
 * do not provide it.
 */
using System.ComponentModel;

namespace System.Runtime.CompilerServices
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class IsExternalInit
    {
    }
}
