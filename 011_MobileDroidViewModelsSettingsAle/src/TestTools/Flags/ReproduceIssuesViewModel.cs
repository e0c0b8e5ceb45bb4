using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.Droid.ViewModels.TestTools.Flags
{
	/// <summary>
	/// The testing screen for input controls (a money slider with a minimum, numeric fields): the
	/// values every control on it shares, so a change in one shows in the others.
	/// </summary>
	[Export(InstanceKind.PerDependency, typeof(ReproduceIssuesViewModel))]
	public sealed class ReproduceIssuesViewModel : ViewModel, INavigatableViewModel
	{
		private decimal _min = 1;
		private decimal _max = 1000;
		private decimal _value = 100;
		private int _digits = 2;

		public string AnalyticScreenId => AnalyticScreen.ReproduceIssuesTestTool;

		public decimal Min
		{
			get => _min;
			set => SetProperty(ref _min, value);
		}

		public decimal Max
		{
			get => _max;
			set => SetProperty(ref _max, value);
		}

		public decimal Value
		{
			get => _value;
			set => SetProperty(ref _value, value);
		}

		/// <summary>
		/// Digits after the decimal point of the slider's money and of the value field.
		/// </summary>
		public int Digits
		{
			get => _digits;
			set => SetProperty(ref _digits, value);
		}
	}
}
