namespace Mobile.ViewModels.Accounts.Selector;

/// <summary>
/// The icon drawn next to a linked account. LinkedAccountViewModel never sets one, so every
/// account shows the default icon.
/// </summary>
public enum LinkedAccountIconType
{
    Default
}
