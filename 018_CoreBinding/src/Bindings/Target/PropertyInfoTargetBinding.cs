/*
 * Each SetValue changes the value to the property type with ValueCast.ChangeType and assigns it by
 * reflection. Nothing is written when Target is null or when a subclass's skip hook returns true.
 */
using System.Reflection;
using Core.Binding.Converters;

namespace Core.Binding.Bindings.Target;

/// <summary>
/// Writes source values to a public property of the target, found by reflection.
/// </summary>
public class PropertyInfoTargetBinding : TargetBinding
{
    public PropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo) : base(target)
    {
        // A null property info throws at construction rather than on the first write.
        TargetPropertyInfo = targetPropertyInfo ?? throw new ArgumentNullException(nameof(targetPropertyInfo));
    }

    public PropertyInfo TargetPropertyInfo { get; }

    public override Type TargetType => TargetPropertyInfo.PropertyType;

    public override void SetValue(object value)
    {
        var target = Target;
        if (target == null)
            return;

        if (ShouldSkipSetValueForPlatformSpecificReasons(target, value))
            return;

        TargetPropertyInfo.SetValue(target, ValueCast.ChangeType(value, TargetPropertyInfo.PropertyType));
    }

    /// <summary>
    /// Returns false here; subclasses override it to veto individual writes.
    /// </summary>
    protected virtual bool ShouldSkipSetValueForPlatformSpecificReasons(object target, object value)
    {
        return false;
    }
}
