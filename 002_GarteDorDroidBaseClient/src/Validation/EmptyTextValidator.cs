using Android.Support.Design.Widget;
using Android.Text;

namespace GarteDor.Droid.BaseClient.Validation
{
	/// <summary>
	/// Watches a field while it is typed in: blank text shows the given error on its
	/// TextInputLayout, any other text clears it.
	/// </summary>
	public class EmptyTextValidator : Java.Lang.Object, ITextWatcher
	{
		readonly TextInputLayout inputLayout;
		readonly string errorText;

		public EmptyTextValidator(TextInputLayout p_input_layout, string p_error_text)
		{
			inputLayout = p_input_layout;
			errorText = p_error_text;
		}

		public void AfterTextChanged(IEditable p_text)
		{
			if (string.IsNullOrWhiteSpace(p_text.ToString()))
			{
				inputLayout.ErrorEnabled = true;
				inputLayout.Error = errorText;
			}
			else
			{
				inputLayout.ErrorEnabled = false;
				inputLayout.Error = null;
			}
		}

		public void BeforeTextChanged(Java.Lang.ICharSequence p_text, int p_start, int p_count, int p_after)
		{
		}

		public void OnTextChanged(Java.Lang.ICharSequence p_text, int p_start, int p_before, int p_count)
		{
		}
	}
}
