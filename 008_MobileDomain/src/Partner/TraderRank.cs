/*
 * Mutable rank settings with a fixed id. Each setter raises Updated only when the value actually
 * changes, so assigning the same value is silent. IBPercentage is derived on every read from the
 * broker and parent-partner shares rather than stored.
 */
using Core.Tools.Extensions;

namespace Mobile.Domain.Partner
{
    public class TraderRank : ITraderRank
    {
        private int _brokerPercentage;
        /// <summary>
        /// Stays null until Name is first set, because the constructor assigns only Id.
        /// </summary>
        private string _name;
        private int _parentPartnerPercentage;
        private decimal _volume;

        public int Id { get; }
        public string Name
        {
            get => _name;
            set
            {
                if (_name == value)
                  return;
                _name = value;
                RaiseUpdated();
            }
        }
        public int ParentPartnerPercentage
        {
            get => _parentPartnerPercentage;
            set
            {
                if (_parentPartnerPercentage == value)
                  return;
                _parentPartnerPercentage = value;
                RaiseUpdated();
            }
        }
        public int BrokerPercentage
        {
            get => _brokerPercentage;
            set
            {
                if (_brokerPercentage == value)
                  return;
                _brokerPercentage = value;
                RaiseUpdated();
            }
        }
        /// <summary>
        /// The remainder of 100 after the other two shares: broker 30 and parent 20 leave 50. The
        /// value is not clamped, so shares that sum to more than 100 give a negative result.
        /// </summary>
        public int IBPercentage => 100 - (BrokerPercentage + ParentPartnerPercentage);
        public decimal Volume
        {
            get => _volume;
            set
            {
                if (_volume == value)
                  return;
                _volume = value;
                RaiseUpdated();
            }
        }

        public event Action? Updated;

        public TraderRank(int id)
        {
            Id = id;
        }

        private void RaiseUpdated()
        {
            Updated.Raise();
        }
    }
}
