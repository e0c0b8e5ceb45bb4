/*
 * Disposable aggregate of start-copy rules that exposes whether copying may start, the rules
 * currently violated, and an Updated event.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation
{
    public interface ICanStartCopyValidator : IDisposable
    {
        bool CanStartCopy { get; }

        IReadOnlyCollection<IStartCopyRule> ViolatedRules { get; }

        event Action Updated;
    }
}
