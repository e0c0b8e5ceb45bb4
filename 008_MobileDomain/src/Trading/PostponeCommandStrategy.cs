/*
 * Lets another command run only while the count is below 100: a count of 99 passes and 100 does
 * not.
 */
using Core.Container;

namespace Mobile.Domain.Trading
{
    [Export(typeof(ICommandExecutionStrategy))]
    public class PostponeCommandStrategy : ICommandExecutionStrategy
    {
        private const int AmountOfSimultaneouslyExecutingCommands = 100;
        
        public bool CanExecuteCommand(int count)
        {
            return count < AmountOfSimultaneouslyExecutingCommands;
        }
    }
}
