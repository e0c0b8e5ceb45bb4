/*
 * Lets a view model create its fields as this.CreateMutable(...). Every overload forwards its
 * arguments unchanged to the matching ThreadSafeFields factory, so both entry points build the
 * same field.
 */
using Core.Tools.NotifyPropertyChanged;

namespace Core.Tools.Threading.SafeFields;

/// <summary>
/// The factory methods of ThreadSafeFields, callable on the owning view model
/// (this.CreateMutable(...)).
/// </summary>
public static class ThreadSafeFieldExtensions
{
    /// <summary>
    /// T cannot be inferred from the owner alone, so a call such as this.CreateMutable&lt;int&gt;()
    /// must name it.
    /// </summary>
    public static IThreadSafeField<T> CreateMutable<T>(this IViewModel owner) => ThreadSafeFields.CreateMutable<T>(owner);

    public static IThreadSafeField<T> CreateMutable<T>(this IViewModel owner, T defaultValue) => ThreadSafeFields.CreateMutable(owner, defaultValue);

    public static IThreadSafeField<T> CreateMutable<T>(this IViewModel owner, Action<T> onChanged) => ThreadSafeFields.CreateMutable(owner, onChanged);

    /// <summary>
    /// A lambda without parameters binds to this overload rather than to the Action&lt;T&gt; one.
    /// </summary>
    public static IThreadSafeField<T> CreateMutable<T>(this IViewModel owner, Action onChanged) => ThreadSafeFields.CreateMutable<T>(owner, onChanged);

    public static IThreadSafeField<T> CreateMutable<T>(this IViewModel owner, T initialValue, Action<T> onChanged) =>
        ThreadSafeFields.CreateMutable(owner, initialValue, onChanged);

    public static IThreadSafeField<T> CreateMutable<T>(this IViewModel owner, T initialValue, Action onChanged) =>
        ThreadSafeFields.CreateMutable(owner, initialValue, onChanged);
}
