namespace Mobile.Views.Enums;

/// <summary>
/// Where a horizontally scrollable web page stands, as the page reports it: None when it cannot
/// scroll, Start at its left edge, End at its right edge, Both when it can scroll either way.
/// </summary>
public enum WebViewScrollState
{
    None,
    Start,
    End,
    Both
}
