namespace Core.Binding.Combiners;

/// <summary>
/// True when the first value is true and the second is false (e.g. a list is empty and not loading).
/// </summary>
public class AndNotValueCombiner : ValueCombiner<bool, bool, bool>
{
    protected override bool Convert(bool first, bool second) => first && !second;
}
