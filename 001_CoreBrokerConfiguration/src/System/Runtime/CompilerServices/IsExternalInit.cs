using System.ComponentModel;

// ReSharper disable once CheckNamespace
// ReSharper disable once UnusedType.Global
namespace System.Runtime.CompilerServices;

/// <summary>
///     This file adds compatibility for using record types with netstandard2.x targets
///     If you are on the latest framework version (net5.0) you can safely delete this file without breaking your code
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
internal class IsExternalInit
{
}
