/*
 * Chooses which exported IModifyAction applies to a requested size and side by asking each one in
 * turn.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trading.Positions.Modification
{
    [Export(typeof(IModifyPositionActionService))]
    public class ModifyPositionActionService : IModifyPositionActionService
    {
        private readonly List<IModifyAction> _modifyActions;

        public ModifyPositionActionService(IEnumerable<IModifyAction> modifyActions)
        {
            _modifyActions = modifyActions.ToList();
        }

        public IModifyAction GetModifyAction(IPosition position, Size desiredSize, TradeSide tradeSide)
        {
            // Returns the first match in the injected order, so overlapping rules depend on that
            // order; First throws InvalidOperationException when no action matches.
            return _modifyActions.First(x => x.IsMatch(position, desiredSize, tradeSide));
        }
    }
}
