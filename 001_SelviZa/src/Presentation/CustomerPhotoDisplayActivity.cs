/*
 * Shows one stored customer photo full size with its date, and lets the user ask for a retake or a
 * deletion. The caller supplies the photo bytes, the date text and a lock flag as intent extras.
 * This activity never changes the photo itself: each choice ends it with an OK result whose extras
 * name the chosen action, and CustomerPhotosActivity.OnActivityResult then performs that action.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using System;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer.Interface;

namespace SelviZa.Presentation
{
  [Activity(Label = "@string/CustomerPhotoDisplayActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
  [MangoMobileActivity(TitleResourceId = Resource.String.CustomerPhotoDisplayActivity)]
  public class CustomerPhotoDisplayActivity : MangoMobileActivity
  {
    // *****************************************************************************
    protected override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);

      SetContentView(Resource.Layout.CustomerPhotoDisplayLayout);

      // The extras are read by the same keys CustomerPhotosActivity uses when it starts this
      // screen; a missing "Bitmap" gives null and a missing "LockPhoto" gives false.
      byte[] bitmapData = this.Intent.GetByteArrayExtra("Bitmap");

      bool lockPhoto = this.Intent.GetBooleanExtra("LockPhoto", false);

      string photoDate = this.Intent.GetStringExtra("PhotoDate");

      FindViewById<TextView>(Resource.Id.txtPhotoDate).Text = photoDate;

      // ***********************

      ImageView image = FindViewById<ImageView>(Resource.Id.imageDisplay);

      // A null or empty array leaves the image view as the layout defines it rather than passing
      // zero bytes to the decoder.
      if ((bitmapData != null) && (bitmapData.Length > 0))
      {
        image.SetImageBitmap(
          BitmapFactory.DecodeByteArray(bitmapData, 0, bitmapData.Length));
      }

      ImageButton btnDelete = FindViewById<ImageButton>(Resource.Id.btnDelete);
      ImageButton btnCapture = FindViewById<ImageButton>(Resource.Id.btnCapture);

      // A locked photo gets no handlers at all. Both buttons become invisible, so neither capture
      // nor delete can start from here.
      if (lockPhoto)
      {
        btnCapture.Visibility = btnDelete.Visibility = Android.Views.ViewStates.Invisible;
      }
      else
      {
        btnDelete.Click += new EventHandler(btnDelete_Click);
        btnCapture.Click += new EventHandler(btnCapture_Click);
      }
    }

    // *****************************************************************************
    private void btnCapture_Click(object sender, EventArgs e)
    {
      // The block setting is checked again at click time. While it is set, only a toast appears,
      // no result is set and the screen stays open.
      if (SelviZa.Common.DataLayer.Utility.DataAccess.HandheldClassSettings.BlockStopPhotoModification)
      {
        Toast.MakeText(this, Resource.String.BlockedCustomerPhotoCapture, ToastLength.Short).Show();
      }
      else
      {
        // The dialog cannot be dismissed by back or an outside tap, so the user must answer it.
        // "No" just closes the dialog and leaves this screen open.
        new AlertDialog.Builder(this)
          .SetTitle(Resource.String.CustomerPhotoUpdateCaptionCap)
          .SetMessage(Resource.String.CustomerPhotoUpdateCaption)
          .SetPositiveButton(Resource.String.Yes, (alertDialogSender, alertDialogEventArgs) => this.CapturePhoto())
          .SetNegativeButton(Resource.String.No, (alertDialogSender, alertDialogEventArgs) => { })
          .SetCancelable(false)
          .Create()
          .Show();
      }
    }

    // *****************************************************************************
    private void CapturePhoto()
    {
      // Only "IsCapture" is set here. The caller reads it with a false default and starts the
      // camera for the slot it remembered before opening this screen.
      Intent intent = new Intent();
      intent.PutExtra("IsCapture", true);
      SetResult(Android.App.Result.Ok, intent);
      Finish();
    }

    // *****************************************************************************
    private void btnDelete_Click(object sender, EventArgs e)
    {
      if (SelviZa.Common.DataLayer.Utility.DataAccess.HandheldClassSettings.BlockStopPhotoModification)
      {
        Toast.MakeText(this, Resource.String.BlockedCustomerPhotoDelete, ToastLength.Short).Show();
      }
      else
      {
        new AlertDialog.Builder(this)
          .SetTitle(Resource.String.CustomerPhotoDeleteCaptionCap)
          .SetMessage(Resource.String.CustomerPhotoDeleteCaption)
          .SetPositiveButton(Resource.String.Yes, (alertDialogSender, alertDialogEventArgs) => this.DeletePhoto())
          .SetNegativeButton(Resource.String.No, (alertDialogSender, alertDialogEventArgs) => { })
          .SetCancelable(false)
          .Create()
          .Show();
      }
    }

    // *****************************************************************************
    private void DeletePhoto()
    {
      // Only "IsDelete" is set here. The caller reacts by clearing the stored bitmap for its
      // current slot.
      Intent intent = new Intent();
      intent.PutExtra("IsDelete", true);
      SetResult(Android.App.Result.Ok, intent);

      Finish();
    }
  }
}
