/*
 * Shows a checkbox control over checkbox item view models, reading the title through a getter and
 * tagging it with an analytic screen id, and returns a bool.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.ViewModels.Services.Dialogs;

public interface ICheckboxControlService
{
    Task<bool> ShowCheckBoxesControlAsync<T>(Func<string> titleGetter, IEnumerable<T> items, string analyticScreenId)
        where T : ICheckBoxItemViewModel;
}
