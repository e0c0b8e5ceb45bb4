/*
 * View model for a deposit amount for one asset, validated on each property change. The lower rule
 * checks against its MinValue and the upper rule against the asset's cap from DepositConstants.
 * Value starts at the first preset (1000 in both lists) and MinValue at DepositMin. Both live in
 * thread-safe fields that call back on change. A change of Value raises ValueChanged. A change of
 * MinValue re-raises the Value notification, so the Value rules, which compare against MinValue,
 * can be checked again.
 */
using System;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CreateAccount
{
  [Export(InstanceKind.SingleInstance, typeof(IDepositViewModel))]
  public class DepositViewModel : ViewModelWithPropagatedValidation, IDepositViewModel
  {
    private readonly IThreadSafeField<decimal> _value;
    private readonly IThreadSafeField<decimal> _minValue;

    public DepositViewModel(string depositAssetName, 
                            IValidationAdapterFactory validationAdapterFactory) 
                            : base(new DepositViewModelValidator(DepositConstants.DepositMin, DepositConstants.GetDepositMax(depositAssetName)), validationAdapterFactory, ValidationMode.OnPropertyChanged)
    {
      PredefinedValues = DepositConstants.GetDefaultDeposits(depositAssetName);
      // Must come after PredefinedValues is assigned, because the initial value is read from its
      // first element.
      _value = ThreadSafeFields.CreateMutable(this, PredefinedValues.First(), OnValueChanged);
      _minValue = ThreadSafeFields.CreateMutable(this, DepositConstants.DepositMin, OnMinValueChanged);
    }

    /// <summary>
    /// Notifies Value rather than MinValue because the validator's rules are registered under
    /// Value.
    /// </summary>
    private void OnMinValueChanged()
    {
      RaisePropertyChanged(nameof(Value));
    }

    public decimal[] PredefinedValues { get; }

    public decimal Value
    {
      get => _value.Get();
      set => _value.Set(value, nameof(Value));
    }

    public decimal MinValue
    {
      get => _minValue.Get();
      set => _minValue.Set(value, nameof(MinValue));
    }

    public event Action ValueChanged;

    private void OnValueChanged()
    {
      ValueChanged.Raise();
    }

    /// <summary>
    /// The two fields are disposed before the base, so their change callbacks stop before base
    /// teardown.
    /// </summary>
    public override void Dispose()
    {
      _value.Dispose();
      _minValue.Dispose();
      base.Dispose();
    }
  }
}
