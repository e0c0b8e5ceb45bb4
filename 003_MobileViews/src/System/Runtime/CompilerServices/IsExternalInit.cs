/*
 * Marker type that init accessors such as LineType.Pattern's rely on; hidden from editor
 * completion.
 */
using System.ComponentModel;

namespace System.Runtime.CompilerServices;

[EditorBrowsable(EditorBrowsableState.Never)]
internal class IsExternalInit { }
