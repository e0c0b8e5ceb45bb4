using Google.Android.Material.Button;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// The icon of a material button from a drawable resource id; 0 removes the icon.
/// </summary>
public sealed class MaterialButtonIconResourceBinding : AndroidTargetBinding<MaterialButton, int>
{
	public MaterialButtonIconResourceBinding(MaterialButton target) : base(target)
	{
	}

	protected override void SetValueImpl(MaterialButton target, int value) => target.SetIconResource(value);
}
