namespace Mobile.ViewModels.Services.Dialogs
{
	/// <summary>
	/// What a text input dialog shows: its title, an optional description, the hint of the empty
	/// field and the text the field starts with.
	/// </summary>
	public class InputDialogOptions
	{
		public InputDialogOptions(string title)
		{
			Title = title;
		}

		public string Title { get; }

		public string Description { get; set; }

		public string Hint { get; set; }

		public string DefaultInputText { get; set; }
	}
}
