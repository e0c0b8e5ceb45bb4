/*
 * Combines the restart rules for one follower into a single CanStartCopy verdict. The constructor
 * creates a plant-status source for the selected account, asks the factory for rules that share
 * it, subscribes to each rule's Updated and validates once. Every rule update re-runs validation
 * on the main thread and raises Updated. Dispose releases the status source, unsubscribes and
 * disposes the rules that are disposable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.RestartCopying.Validation;

/// <summary>
/// One instance per resolve. It subscribes to every rule for its whole lifetime, until Dispose.
/// </summary>
[Export(typeof(ICanRestartCopyValidator), InstanceKind.Transient)]
public class CanRestartCopyValidator : ICanRestartCopyValidator
{
    private readonly IEnumerable<IStartCopyRule> _rules;
    private readonly ISelectedAccountPlantStatusValueSource _selectedAccountPlantStatusValueSource;
    /// <summary>
    /// Starts empty and is replaced with a new list on each validation, so a reference held by a
    /// reader keeps its old contents.
    /// </summary>
    public IReadOnlyCollection<IStartCopyRule> ViolatedRules { get; private set; } = new List<IStartCopyRule>();

    public CanRestartCopyValidator(
        IFollower follower,
        IRestartCopyingRulesFactory restartCopyingRulesFactory,
        ISelectedAccountProvider selectedAccountProvider,
        Func<ISelectedAccountProvider, ISelectedAccountPlantStatusValueSource> selectedAccountPlantStatusValueSourceFactory)
    {
        _selectedAccountPlantStatusValueSource = selectedAccountPlantStatusValueSourceFactory(selectedAccountProvider);
        _rules = restartCopyingRulesFactory.CreateRules(follower, selectedAccountProvider, _selectedAccountPlantStatusValueSource);
        
        foreach (IStartCopyRule rule in _rules)
        {
            rule.Updated += RunValidation;
        }

        // This initial run fills CanStartCopy and ViolatedRules before any rule has changed.
        RunValidation();
    }

    public bool CanStartCopy { get; private set; }

    public event Action? Updated;

    private void RunValidation()
    {
        ThreadAssert.IsMain();
        
        // Where keeps the factory's order, so the violated rules appear in the same order the
        // rules were created.
        ViolatedRules = _rules.Where(rule => rule.Result != RuleResult.Valid).ToList();

        // Only Error or NotValidated blocks; Unknown does not. For example, violated results
        // {Unknown} give true, and {Unknown, Error} give false. An empty list also gives true.
        CanStartCopy = ViolatedRules.All(rule => rule.Result is not (RuleResult.Error or RuleResult.NotValidated));

        Updated.Raise();
    }

    public void Dispose()
    {
        _selectedAccountPlantStatusValueSource.Dispose();
        foreach (IStartCopyRule rule in _rules)
        {
            rule.Updated -= RunValidation;
        }

        _rules.DisposeAllDisposable();
    }
}
