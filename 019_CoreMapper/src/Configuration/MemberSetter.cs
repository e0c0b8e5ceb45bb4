namespace Core.Mapper.Configuration;

/// <summary>
/// A member's key, getter and setter, built by ClassMap.Setter and passed to a Map method.
/// </summary>
public sealed class MemberSetter<T, TValue>
{
    public MemberSetter(string name, Func<T, TValue> getter, Action<T, TValue> setter)
    {
        Name = name;
        Getter = getter;
        Setter = setter;
    }

    public string Name { get; }

    public Func<T, TValue> Getter { get; }

    public Action<T, TValue> Setter { get; }
}
