/*
 * Read-only view model for one What's New entry: title, description, icon type and an optional
 * sub-item collection, which is null when omitted.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.WhatsNew;

public class WhatsNewItem(string title, string description, WhatsNewIconType iconType, IUIThreadCollection<WhatsNewSubItem>? subItems = null) : ViewModel
{
       public string Title { get; } = title;

       public string Description { get; } = description;

       public WhatsNewIconType IconType { get; } = iconType;

       public IUIThreadCollection<WhatsNewSubItem>? SubItems { get; } = subItems;
}
