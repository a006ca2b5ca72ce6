using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace SelviZa.Presentation
{
    /// <summary>
    /// The bin level left at the stop, on a scale of 0 (empty) to the "Scale" extra (full). The
    /// "Level" extra is the level already set, -1 for none; the chosen level comes back as
    /// "Level". Leaving without a level is refused while none was set before.
    /// </summary>
    [Activity(Label = "@string/SetLevelActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.SetLevelActivity)]
    public class SetLevelActivity : SelviZaActivity
    {
        int level;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.SetLevel);

            level = Intent.GetIntExtra("Level", -1);
            int scale = Intent.GetIntExtra("Scale", 5);
            FindViewById<TextView>(Resource.Id.lblLevel).Text = string.Format(GetString(Resource.String.SetLevelDescription), scale);
            var lstLevel = FindViewById<ListView>(Resource.Id.lstLevel);
            lstLevel.ChoiceMode = ChoiceMode.Single;
            lstLevel.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, Enumerable.Range(0, scale + 1).Select(d => string.Format(GetString(Resource.String.ValueTankLevel), d, scale)).ToList());
            if (level >= 0 && level <= scale)
                lstLevel.SetItemChecked(level, true);
            lstLevel.ItemClick += (sender, e) =>
            {
                var result = new Intent();
                result.PutExtra("Level", e.Position);
                SetResult(Result.Ok, result);
                Finish();
            };
        }

        public override void OnBackPressed()
        {
            if (level < 0)
                new AlertDialog.Builder(this).SetMessage(Resource.String.PleaseEnterALevelBeforeProceeding).SetPositiveButton(Resource.String.btnOk, (s, a) => { }).Create().Show();
            else
                base.OnBackPressed();
        }
    }
}
