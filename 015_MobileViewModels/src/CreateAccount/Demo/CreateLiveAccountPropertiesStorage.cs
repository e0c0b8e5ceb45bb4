/*
 * Shared single-instance properties storage for live account creation, backed by the live memento.
 * All behavior comes from the base storage.
 */
using Core.Container;

namespace Mobile.ViewModels.CreateAccount.Demo
{
    [Export(Core.Container.InstanceKind.SingleInstance, typeof(ICreateLiveAccountPropertiesStorage))]
    public class CreateLiveAccountPropertiesStorage : CreateAccountPropertiesStorage, ICreateLiveAccountPropertiesStorage
    {
        public CreateLiveAccountPropertiesStorage(CreateLiveAccountMemento memento)
            : base(memento)
        {
        }
    }
}
