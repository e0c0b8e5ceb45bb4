/*
 * One start-copy check, exposing its kind, its current result and an Updated event.
 */
using System;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules
{
    public interface IStartCopyRule
    {
        StartCopyRuleKind RuleKind { get; }
        RuleResult Result { get; }
        event Action Updated;
    }
}
