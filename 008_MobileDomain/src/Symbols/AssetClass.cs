/*
 * A mutable asset class record that notifies listeners when its values change. Each notifying
 * setter ignores an assignment equal to the current value. Otherwise it stores the value and calls
 * RaisePropertyChanged, which fires the parameterless Updated event and then PropertyChanged with
 * a cached argument object. UpdateFrom copies another IAssetClass into this one through those same
 * setters.
 */
using System;
using System.ComponentModel;
using Core.Tools.Extensions;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Sorting;

namespace Mobile.Domain.Symbols
{
    public class AssetClass : INotifyPropertyChanged, IAssetClass, ISortable, IDomainObjectWithId
    {
        /// <summary>
        /// These event args are created once and shared by all instances, so raising a change
        /// allocates nothing new.
        /// </summary>
        private static readonly PropertyChangedEventArgs _tradeInLotsChangedArgs = new PropertyChangedEventArgs(nameof(TradeInLots));
        private static readonly PropertyChangedEventArgs _idChangedArgs = new PropertyChangedEventArgs(nameof(Id));
        private static readonly PropertyChangedEventArgs _nameChangedArgs = new PropertyChangedEventArgs(nameof(Name));
        private static readonly PropertyChangedEventArgs _sortingNumberChangedArgs = new PropertyChangedEventArgs(nameof(SortingNumber));
        private static readonly PropertyChangedEventArgs _commissionTypeChangedArgs = new PropertyChangedEventArgs(nameof(CommissionType));

        /// <summary>
        /// A shared sentinel instance marked by Id -1 and SortingNumber -1. Its setters are public,
        /// so changing it affects every user of the sentinel.
        /// </summary>
        public static readonly AssetClass Disabled = new AssetClass { Id = -1, Name = string.Empty, SortingNumber = -1 };

        private CommissionType _commissionType;
        private long _id;
        private string _name;
        private decimal _sortingNumber;
        private bool _tradeInLots;

        public AssetClass()
        {
            // Assigned through the setter, so Name starts as an empty string rather than null.
            Name = string.Empty;
        }


        public CommissionType CommissionType
        {
            get => _commissionType;
            set
            {
                if (_commissionType == value)
                {
                    return;
                }

                _commissionType = value;
                RaisePropertyChanged(_commissionTypeChangedArgs);
            }
        }
        /// <summary>
        /// A plain auto-property: it raises no events, and UpdateFrom does not copy it.
        /// </summary>
        public int SessionId { get; set; }

        public bool TradeInLots
        {
            get => _tradeInLots;
            set
            {
                if (_tradeInLots == value)
                {
                    return;
                }

                _tradeInLots = value;
                RaisePropertyChanged(_tradeInLotsChangedArgs);
            }
        }

        public long Id
        {
            get => _id;
            set
            {
                if (_id == value)
                {
                    return;
                }

                _id = value;
                RaisePropertyChanged(_idChangedArgs);
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                if (_name == value)
                {
                    return;
                }

                _name = value;
                RaisePropertyChanged(_nameChangedArgs);
            }
        }

        public decimal SortingNumber
        {
            get => _sortingNumber;
            set
            {
                if (_sortingNumber == value)
                {
                    return;
                }

                _sortingNumber = value;
                RaisePropertyChanged(_sortingNumberChangedArgs);
            }
        }

        public string SortingName => Name;

        public event PropertyChangedEventHandler PropertyChanged;

        public event Action Updated;

        /// <summary>
        /// Each property that actually differs raises its own pair of events. One call can
        /// therefore fire Updated up to five times, or not at all when nothing changed. SessionId
        /// is left unchanged.
        /// </summary>
        public void UpdateFrom(IAssetClass other)
        {
            Name = other.Name;
            SortingNumber = other.SortingNumber;
            Id = other.Id;
            TradeInLots = other.TradeInLots;
            CommissionType = other.CommissionType;
        }

        private void RaisePropertyChanged(PropertyChangedEventArgs e)
        {
            // For every change, Updated fires before PropertyChanged.
            Updated.Raise();
            PropertyChanged.Raise(this, e);
        }
    }
}
