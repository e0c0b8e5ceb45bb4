/*
 * Combines the start-copy rules for one strategy and selected account into a single CanStartCopy
 * verdict and a list of the rules that did not pass. The constructor builds a plant-status value
 * source, passes it to the rules factory, subscribes RunValidation to each rule's Updated event
 * and runs it once, so the state is valid straight away. Any rule change re-evaluates all the
 * rules on the main thread and raises Updated. Dispose releases the plant-status source,
 * unsubscribes from the rules and disposes those that are disposable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation.Rules;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation
{
    [Export(InstanceKind.Transient, typeof(ICanStartCopyValidator))]
    public class CanStartCopyValidator : ICanStartCopyValidator
    {
        private readonly ISelectedAccountPlantStatusValueSource _selectedAccountPlantStatusValueSource;
        private readonly IEnumerable<IStartCopyRule> _rules;
        /// <summary>
        /// Starts empty so readers get a non-null collection; RunValidation replaces it as a whole.
        /// </summary>
        public IReadOnlyCollection<IStartCopyRule> ViolatedRules { get; private set; } = new List<IStartCopyRule>();

        public CanStartCopyValidator(IStrategyProvider strategyProvider, IStartCopyingRulesFactory startCopyingRulesFactory, ISelectedAccountProvider selectedAccountProvider,
            Func<ISelectedAccountProvider, ISelectedAccountPlantStatusValueSource> selectedAccountPlantStatusValueSourceFactory)
        {
            _selectedAccountPlantStatusValueSource = selectedAccountPlantStatusValueSourceFactory(selectedAccountProvider);
            _rules = startCopyingRulesFactory.CreateRules(strategyProvider, selectedAccountProvider, _selectedAccountPlantStatusValueSource);

            foreach (var rule in _rules)
            {
                rule.Updated += RunValidation;
            }

            // The initial run fills ViolatedRules and CanStartCopy before any outside code can
            // subscribe to Updated.
            RunValidation();
        }

        public bool CanStartCopy { get; private set; }

        public event Action Updated;

        private void RunValidation()
        {
            ThreadAssert.IsMain();

            // Keeps the factory's order. A Warning result also lands here, so ViolatedRules can be
            // non-empty while copying is still allowed.
            ViolatedRules = _rules.Where(rule => rule.Result != RuleResult.Valid).ToList();
            // Example: if the only violated rule returns Warning, CanStartCopy is true; a single
            // Error or Unknown makes it false. With no violated rules, All returns true.
            CanStartCopy = ViolatedRules.All(rule => rule.Result is not (RuleResult.Error or RuleResult.Unknown));
            Updated.Raise();
        }

        public void Dispose()
        {
            // The validator created this source and the rules that share it only unsubscribe, so
            // it is disposed here.
            _selectedAccountPlantStatusValueSource.Dispose();

            foreach (var rule in _rules)
            {
                rule.Updated -= RunValidation;
            }

            _rules.DisposeAllDisposable();
        }
    }
}
