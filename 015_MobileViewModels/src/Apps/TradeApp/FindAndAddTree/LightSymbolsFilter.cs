/*
 * Filters symbols by search text, matching the name against a cached lowered form, or the
 * description or tags case-insensitively; an empty text matches all, and changing Text raises
 * Changed.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Symbols;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;

[Export(InstanceKind.Singleton, typeof(ILightSymbolsFilter), typeof(IRepositoryItemsFilter<ILightSymbol>))]
public class LightSymbolsFilter : ILightSymbolsFilter, IRepositoryItemsFilter<ILightSymbol>
{
	private string _lowerCaseTextWithoutSlashes;

	private string _text;

	public string Text
	{
		get
		{
			return _text;
		}
		set
		{
			if (!(_text == value))
			{
				_text = value;
				// Cached once per change so each match check skips this work.
				_lowerCaseTextWithoutSlashes = _text?.ToLower().RemoveSlashes();
				Changed.Raise();
			}
		}
	}

	public event Action Changed;

	public bool MatchesTheFilter(ILightSymbol item)
	{
		if (string.IsNullOrEmpty(Text))
		{
			return true;
		}
		// The name goes through the same ToLower and RemoveSlashes as the cached text, while
		// description and tags use the raw Text.
		return item.Name.ToLower().RemoveSlashes().Contains(_lowerCaseTextWithoutSlashes) || item.Description.CaseInsensitiveContains(Text) || item.Tags.CaseInsensitiveContains(Text);
	}
}
