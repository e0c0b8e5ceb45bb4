/*
 * Declares the validator type for the start copying errors view model.
 */
using System;
using Core.Container;
using Core.Tools;
using Core.Tools.Collections;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Errors;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Validation;
using System.Linq;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

/// <summary>
/// Adds no members to IAbstractValidator, so it only gives that validator a type of its own to be
/// requested by.
/// </summary>
public interface IStartCopyingErrorsViewModelValidator : IAbstractValidator
{
}
