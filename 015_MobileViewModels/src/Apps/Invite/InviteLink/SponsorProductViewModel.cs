/*
 * Wraps one sponsor product for display, exposing its name, type name and link, and whether it
 * matches the stored selection. Each value is a calculated field that is recomputed only when a
 * source event fires. Invalidated on the product refreshes the descriptive fields, and the
 * service's selection event refreshes IsSelected. Running the select command hands this product to
 * the persistence service, and any selection change the service then reports updates IsSelected.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Invite.SponsorProducts;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.Invite.InviteLink
{
    [Export(InstanceKind.TransientPerExportRequest, typeof(ISponsorProductViewModel))]
    public class SponsorProductViewModel : ViewModel, ISponsorProductViewModel
    {
        private readonly ICalculatedField<bool> _isSelected;
        private readonly ICalculatedField<string> _link;
        private readonly ICalculatedField<string> _name;

        private readonly ISponsorProduct _sponsorProduct;
        private readonly ISponsorProductPersistenceService _sponsorProductPersistenceService;
        private readonly ICalculatedField<string> _type;

        public SponsorProductViewModel(ISponsorProduct sponsorProduct,
            ISponsorProductPersistenceService sponsorProductPersistenceService,
            IMobileRelayCommandFactory mobileRelayCommandFactory)
        {
            _sponsorProduct = sponsorProduct;
            _sponsorProductPersistenceService = sponsorProductPersistenceService;
            _name = this.CreateCalculatedField(nameof(Name), () => sponsorProduct.ProductName);
            _type = this.CreateCalculatedField(nameof(Type), () => sponsorProduct.ProductTypeName);
            _link = this.CreateCalculatedField(nameof(Link), () => sponsorProduct.Url);
            // A product counts as selected only if its type, Id and Uuid all equal the stored
            // selection. For example, the same Id with a different Uuid is not selected.
            _isSelected = this.CreateCalculatedField(nameof(IsSelected),
                () => sponsorProduct.ProductType == sponsorProductPersistenceService.SelectedProductType
                      && sponsorProduct.Id == sponsorProductPersistenceService.SelectedProductId
                      && sponsorProduct.Uuid == sponsorProductPersistenceService.SelectedProductUuid);

            SelectCommand = mobileRelayCommandFactory.Create(ExecuteSelectCommand);
            _sponsorProduct.Invalidated += UpdateSponsorProductProperties;
            _sponsorProductPersistenceService.SelectedItemChanged += OnSelectedItemChanged;
        }

        public string Name => _name.Value;
        public string Type => _type.Value;
        public string Link => _link.Value;
        public bool IsSelected => _isSelected.Value;
        public IMobileCommand SelectCommand { get; }

        private void ExecuteSelectCommand()
        {
            _sponsorProductPersistenceService.SetSelectedProduct(_sponsorProduct);
        }
        
        /// <summary>
        /// Only the three descriptive fields are refreshed here. IsSelected depends on the stored
        /// selection, so OnSelectedItemChanged refreshes it instead.
        /// </summary>
        private void UpdateSponsorProductProperties()
        {
            _name.Refresh();
            _type.Refresh();
            _link.Refresh();
        }
        
        /// <summary>
        /// The product argument is ignored, and the three-key comparison is simply evaluated again.
        /// </summary>
        private void OnSelectedItemChanged(ISponsorProduct a)
        {
            _isSelected.Refresh();
        }
        
        /// <summary>
        /// Both handlers are removed because the product and the service may outlive this view
        /// model, and would otherwise keep it reachable and keep refreshing it.
        /// </summary>
        public override void Dispose()
        {
            _sponsorProduct.Invalidated -= UpdateSponsorProductProperties;
            _sponsorProductPersistenceService.SelectedItemChanged -= OnSelectedItemChanged;
            SelectCommand.Dispose();
            base.Dispose();
        }
    }
}
