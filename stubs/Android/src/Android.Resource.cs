// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
namespace Android
{
	/// <summary>The platform's own resource ids (android.R).</summary>
	public sealed class Resource
	{
		public sealed class Attribute
		{
			public const int StateEnabled = 0x0101009e;
			public const int StateFocused = 0x0101009c;
			public const int StatePressed = 0x010100a7;
			public const int StateSelected = 0x010100a1;
			public const int StateChecked = 0x010100a0;
			public const int InputType = 0x01010220;
			public const int SelectableItemBackground = 0x0101030e;
			public const int SelectableItemBackgroundBorderless = 0x0101045c;
			public const int HomeAsUpIndicator = 0x0101030b;
			public const int TextColorPrimary = 0x01010036;
			public const int ColorBackground = 0x01010031;
			public const int ColorAccent = 0x01010435;
			public const int ColorPrimary = 0x01010433;
		}

		public sealed class Id
		{
			public const int Content = 0x01020002;
			public const int Home = 0x0102002c;
			public const int Text1 = 0x01020014;
			public const int Message = 0x0102000b;
		}

		public sealed class Color
		{
			public const int Transparent = 0x0106000d;
			public const int White = 0x0106000b;
			public const int Black = 0x0106000c;
		}

		public sealed class Layout
		{
			public const int SimpleListItem1 = 0x01090003;
			public const int SelectDialogSingleChoice = 0x01090012;
		}

		public sealed class Animation
		{
			public const int FadeIn = 0x010a0000;
			public const int FadeOut = 0x010a0001;
		}
	}
}
