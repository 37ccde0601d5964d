using Android.Webkit;

namespace GarteDor.Droid.BaseClient.Utility
{
	/// <summary>
	/// Keeps the links of the registration page inside the screen's web view instead of opening
	/// the browser.
	/// </summary>
	public class MyWebViewClient : WebViewClient
	{
		public override bool ShouldOverrideUrlLoading(WebView p_view, string p_url)
		{
			p_view.LoadUrl(p_url);
			return true;
		}
	}
}
