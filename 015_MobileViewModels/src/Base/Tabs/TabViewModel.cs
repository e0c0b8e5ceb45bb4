/*
 * Base for a single tab that supplies its title, analytics id, optional info message and toolbar
 * items. The selection flag lives in a thread-safe field that is given OnSelectedChanged as its
 * callback, and subclasses override that method to react when the tabbed page sets IsSelected.
 */
using System;
using System.Collections.Generic;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Base.Tabs
{
	public abstract class TabViewModel : ViewModel, ITabViewModel
	{
		private readonly IThreadSafeField<bool> _isSelectedField;

		protected TabViewModel()
		{
			_isSelectedField = ThreadSafeFields.CreateMutable<bool>(this, OnSelectedChanged);
		}

		public virtual string TabInfoMessage => null;

		public abstract string Title { get; }
		/// <summary>
		/// Defaults to a shared empty array, so a tab without toolbar items exposes an empty
		/// collection rather than null.
		/// </summary>
		public virtual IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; } = Array.Empty<IToolbarItemViewModel>();

		public bool IsSelected
		{
			get => _isSelectedField.Get();
			set => _isSelectedField.Set(value);
		}

		public abstract string AnalyticScreenId { get; }

		protected virtual void OnSelectedChanged(bool value)
		{
		}

		public override void Dispose()
		{
			_isSelectedField.Dispose();
			base.Dispose();
		}
	}
}
