/*
 * What's New entry that adds link text and a settable command. LinkCommand is its only mutable
 * member and stays null until the owner assigns it.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.WhatsNew;

public class WhatsNewItemWithLink(
    string title,
    string descriptionWithPlaceholder,
    string linkText,
    WhatsNewIconType iconType,
    IUIThreadCollection<WhatsNewSubItem>? subItems = null)
    : WhatsNewItem(title, descriptionWithPlaceholder, iconType, subItems)
{
    public string LinkText { get; } = linkText;

    public IMobileCommand? LinkCommand { get; set; }
}
