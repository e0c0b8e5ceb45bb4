namespace Mobile.ViewModels.Services.Dialogs
{
	/// <summary>
	/// Outcome of a dialog: IsSuccess when the user chose something, with the choice in Value;
	/// a cancelled or dismissed dialog has no value.
	/// </summary>
	public sealed class DialogResult<T>
	{
		public DialogResult(bool isSuccess, T value)
		{
			IsSuccess = isSuccess;
			Value = value;
		}

		public bool IsSuccess { get; }

		public T Value { get; }

		/// <summary>
		/// True only for a successful result whose value equals the expected one.
		/// </summary>
		public bool SucceededWith(T expected)
		{
			return IsSuccess && System.Collections.Generic.EqualityComparer<T>.Default.Equals(Value, expected);
		}

		public override string ToString() => IsSuccess ? $"Success({Value})" : "Cancel";
	}

	public static class DialogResult
	{
		public static DialogResult<T> Success<T>(T value) => new DialogResult<T>(true, value);

		public static DialogResult<T> Cancel<T>() => new DialogResult<T>(false, default);
	}
}
