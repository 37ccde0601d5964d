/*
 * Sends the user from the reject-terms screen back to HTTermOfUseActivity, clearing activities
 * above it and finishing this one.
 */
using Android.App;
using Android.Content;
using GarteDor.Droid.BaseClient.ui;
using GarteDor.Droid.Common.UI;

namespace GarteDor.Droid.BaseClient.ui
{
    [Activity(Label = "GarteDor")]
    public class HTRejectTermsActivity : BaseRejectTermsActivity
    {
        protected override void OnBackToTermOfUseActivity()
        {
            Intent intent = new Intent(this, typeof(ui.HTTermOfUseActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            this.StartActivity(intent);
            this.Finish();
        }
    }
}
