/*
 * Collects, for one type T, an ordered list of member maps that a derived map fills by calling the
 * protected Map overloads. Each map holds a name, a storage kind, a getter and a setter. Every
 * overload funnels into Add, which rejects a repeated name and appends a MemberMap that also acts
 * as the builder for attaching a type converter. Expression overloads take the name from the
 * lambda and compile it as the getter. Where no setter is passed, they build one by reflection.
 * Consumers read Members and call GetValue or SetValue with untyped instances, which MemberMap
 * casts back to T.
 */
using System.Linq.Expressions;
using System.Reflection;
using Core.Mapper.Converters;

namespace Core.Mapper.Configuration;

/// <summary>
/// Declares which members of T are stored and under which keys. A member given as an expression
/// (m => m.Property) is stored under the property's name. Instances are created with T's
/// parameterless constructor.
/// </summary>
public abstract class ClassMap<T> : IClassMap
{
    /// <summary>
    /// Insertion order is the order Members reports, and Add keeps names unique within it.
    /// </summary>
    private readonly List<IMemberMap> _members = new();

    public Type MappedType => typeof(T);

    public IReadOnlyList<IMemberMap> Members => _members;

    /// <summary>
    /// nonPublic: true lets a private or protected parameterless constructor be used. A T with no
    /// parameterless constructor at all makes Activator throw.
    /// </summary>
    public virtual object CreateInstance() => Activator.CreateInstance(typeof(T), nonPublic: true);

    /// <summary>
    /// Bundles a name, getter and setter so the same triple can be passed to Map or
    /// MapAsCollection.
    /// </summary>
    protected MemberSetter<T, TValue> Setter<TValue>(string name, Func<T, TValue> getter, Action<T, TValue> setter) =>
        new(name, getter, setter);

    protected IMemberMapBuilder Map<TValue>(string name, Func<T, TValue> getter, Action<T, TValue> setter) =>
        Add(MemberMapKind.Value, name, getter, setter);

    /// <summary>
    /// Both directions come from the one expression: the compiled lambda reads and SetterOf writes
    /// by reflection. A property without a set accessor therefore fails only when SetValue runs.
    /// </summary>
    protected IMemberMapBuilder Map<TValue>(Expression<Func<T, TValue>> member) =>
        Add(MemberMapKind.Value, NameOf(member), member.Compile(), SetterOf(member));

    protected IMemberMapBuilder Map<TValue>(Expression<Func<T, TValue>> member, Action<T, TValue> setter) =>
        Add(MemberMapKind.Value, NameOf(member), member.Compile(), setter);

    /// <summary>
    /// Reads the member but stores it under another name.
    /// </summary>
    protected IMemberMapBuilder Map<TValue>(Expression<Func<T, TValue>> member, string name, Action<T, TValue> setter) =>
        Add(MemberMapKind.Value, name, member.Compile(), setter);

    /// <summary>
    /// The expression supplies only the storage name; reading goes through the separate getter.
    /// </summary>
    protected IMemberMapBuilder Map<TValue>(Expression<Func<T, TValue>> member, Func<T, TValue> getter, Action<T, TValue> setter) =>
        Add(MemberMapKind.Value, NameOf(member), getter, setter);

    /// <summary>
    /// The name comes from member, while writes go through the reflection setter of setterMember,
    /// which may be a different member.
    /// </summary>
    protected IMemberMapBuilder Map<TValue>(Expression<Func<T, TValue>> member, Func<T, TValue> getter, Expression<Func<T, TValue>> setterMember) =>
        Add(MemberMapKind.Value, NameOf(member), getter, SetterOf(setterMember));

    protected IMemberMapBuilder Map<TValue>(MemberSetter<T, TValue> member) =>
        Add(MemberMapKind.Value, member.Name, member.Getter, member.Setter);

    /// <summary>
    /// These overloads differ only in the Kind they record; getter and setter are used exactly as
    /// given.
    /// </summary>
    protected IMemberMapBuilder MapAsNullable<TValue>(string name, Func<T, TValue> getter, Action<T, TValue> setter) =>
        Add(MemberMapKind.Nullable, name, getter, setter);

    protected IMemberMapBuilder MapIntEnum<TEnum>(string name, Func<T, TEnum> getter, Action<T, TEnum> setter) where TEnum : struct, Enum =>
        Add(MemberMapKind.IntEnum, name, getter, setter);

    protected IMemberMapBuilder MapNullableIntEnum<TEnum>(string name, Func<T, TEnum?> getter, Action<T, TEnum?> setter) where TEnum : struct, Enum =>
        Add(MemberMapKind.NullableIntEnum, name, getter, setter);

    protected IMemberMapBuilder MapAsReference<TValue>(string name, Func<T, TValue> getter, Action<T, TValue> setter) =>
        Add(MemberMapKind.Reference, name, getter, setter);

    protected IMemberMapBuilder MapAsReference<TValue>(Expression<Func<T, TValue>> member, Action<T, TValue> setter) =>
        Add(MemberMapKind.Reference, NameOf(member), member.Compile(), setter);

    protected IMemberMapBuilder MapAsReference<TValue>(Expression<Func<T, TValue>> member, Func<T, TValue> getter, Action<T, TValue> setter) =>
        Add(MemberMapKind.Reference, NameOf(member), getter, setter);

    protected IMemberMapBuilder MapAsCollection<TValue>(string name, Func<T, TValue> getter, Action<T, TValue> setter) =>
        Add(MemberMapKind.Collection, name, getter, setter);

    protected IMemberMapBuilder MapAsCollection<TValue>(Expression<Func<T, TValue>> member, Action<T, TValue> setter) =>
        Add(MemberMapKind.Collection, NameOf(member), member.Compile(), setter);

    protected IMemberMapBuilder MapAsCollection<TValue>(MemberSetter<T, TValue> member) =>
        Add(MemberMapKind.Collection, member.Name, member.Getter, member.Setter);

    protected IMemberMapBuilder MapAsDictionary<TValue>(string name, Func<T, TValue> getter, Action<T, TValue> setter) =>
        Add(MemberMapKind.Dictionary, name, getter, setter);

    protected IMemberMapBuilder MapAsDictionary<TValue>(Expression<Func<T, TValue>> member, Action<T, TValue> setter) =>
        Add(MemberMapKind.Dictionary, NameOf(member), member.Compile(), setter);

    private IMemberMapBuilder Add<TValue>(MemberMapKind kind, string name, Func<T, TValue> getter, Action<T, TValue> setter)
    {
        // This is a linear scan, so building n members costs O(n²) comparisons. String == is
        // ordinal and case-sensitive, so "Name" and "name" count as different members.
        if (_members.Any(m => m.Name == name))
        {
            throw new InvalidOperationException($"{typeof(T).Name}: member '{name}' is mapped twice");
        }

        var member = new MemberMap<TValue>(kind, name, getter, setter);
        _members.Add(member);
        // Returned as IMemberMapBuilder so the caller can chain UseTypeConverter onto the member
        // just added.
        return member;
    }

    private static string NameOf<TValue>(Expression<Func<T, TValue>> member) => MemberOf(member).Name;

    private static MemberInfo MemberOf<TValue>(Expression<Func<T, TValue>> member)
    {
        var body = member.Body;
        // This loops rather than unwrapping once, so nested conversions such as (object)(long)m.Id
        // are all stripped.
        while (body is UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.ConvertChecked } unary)
        {
            body = unary.Operand;
        }

        // Only the outermost member access counts. m => m.Address.City yields "City", and a method
        // call throws.
        return body is MemberExpression memberExpression
            ? memberExpression.Member
            : throw new ArgumentException($"{member} does not name a member of {typeof(T).Name}");
    }

    private static Action<T, TValue> SetterOf<TValue>(Expression<Func<T, TValue>> member)
    {
        var memberInfo = MemberOf(member);
        // The returned delegates call SetValue by reflection on every write, boxing value types on
        // the way.
        return memberInfo switch
        {
            PropertyInfo property => (instance, value) => property.SetValue(instance, value),
            FieldInfo field => (instance, value) => field.SetValue(instance, value),
            _ => throw new ArgumentException($"{member} is neither a property nor a field"),
        };
    }

    /// <summary>
    /// This is both the read side that consumers see and the fluent builder that Add returns. Its
    /// TypeConverter stays null unless UseTypeConverter is called.
    /// </summary>
    private sealed class MemberMap<TValue> : IMemberMap, IMemberMapBuilder
    {
        private readonly Func<T, TValue> _getter;
        private readonly Action<T, TValue> _setter;

        public MemberMap(MemberMapKind kind, string name, Func<T, TValue> getter, Action<T, TValue> setter)
        {
            Kind = kind;
            Name = name;
            _getter = getter;
            _setter = setter;
        }

        public string Name { get; }

        public MemberMapKind Kind { get; }

        public Type ValueType => typeof(TValue);

        public ITypeConverter TypeConverter { get; private set; }

        /// <summary>
        /// Builds the converter with its parameterless constructor. Calling this again replaces the
        /// earlier converter.
        /// </summary>
        public IMemberMapBuilder UseTypeConverter<TConverter>() where TConverter : ITypeConverter, new()
        {
            TypeConverter = new TConverter();
            return this;
        }

        /// <summary>
        /// Passing an instance that is not a T throws InvalidCastException.
        /// </summary>
        public object GetValue(object instance) => _getter((T)instance);

        /// <summary>
        /// A null value becomes default(TValue), for example 0 for int, instead of failing to
        /// unbox. Any other value must already be exactly TValue, because unboxing a boxed int as
        /// long throws InvalidCastException.
        /// </summary>
        public void SetValue(object instance, object value) => _setter((T)instance, value is null ? default : (TValue)value);
    }
}
