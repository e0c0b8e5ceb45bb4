/*
 * Shared single-instance properties storage for demo account creation, backed by the demo memento.
 * All behavior comes from the base storage.
 */
using Core.Container;

namespace Mobile.ViewModels.CreateAccount.Demo
{
    [Export(Core.Container.InstanceKind.SingleInstance, typeof(ICreateDemoAccountPropertiesStorage))]
    public class CreateDemoAccountPropertiesStorage : CreateAccountPropertiesStorage, ICreateDemoAccountPropertiesStorage
    {
        public CreateDemoAccountPropertiesStorage(CreateDemoAccountMemento memento)
            : base(memento)
        {
        }
    }
}
