/*
 * Defines IsExternalInit, the type C# requires for init-only setters on target frameworks that
 * lack it; EditorBrowsable hides it from code completion.
 */
using System.ComponentModel;

namespace System.Runtime.CompilerServices;

[EditorBrowsable(EditorBrowsableState.Never)]
internal class IsExternalInit { }
