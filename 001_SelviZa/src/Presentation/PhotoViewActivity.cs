/*
 * Shows one stored photo full-screen. It reads the note ID from the "PhotoID" extra, loads the
 * note, decodes its stored bytes into a Bitmap and displays it rotated by 90 degrees. The bitmap
 * is recycled only on the Back path.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using static SelviZa.Common.DataLayer.Utility.DataAccess;
using SelviZa.Common.Utilities;


using ActivityAttribute = Android.App.ActivityAttribute;
namespace SelviZa.Presentation
{
    [Activity(Label = "@string/PhotoViewActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.PhotoView)]
    public class PhotoViewActivity : MangoMobileActivity
    {
        #region MemberVariables

        Bitmap bitmap;

        #endregion

        #region MemberVariables

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.PhotoView);

            // The ID defaults to 0 when the extra is missing.
            long _photoID = this.Intent.GetLongExtra("PhotoID", 0);

            var transactionNote = TransactionDatabase.Find<TransactionNote>(_photoID);
            
            byte[] bytes = transactionNote.Bitmap;
            // Decodes the whole stored byte array, starting at offset 0, into a bitmap held by the
            // activity.
            this.bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
            
            var imageView = FindViewById<ImageView>(Resource.Id.ivPhotoView);
            imageView.SetImageBitmap(this.bitmap);
            // The 90-degree rotation is applied to the view regardless of how the image itself is
            // oriented.
            imageView.Rotation = 90;
            imageView.SetScaleType(ImageView.ScaleType.FitCenter);
        }

        public override void OnBackPressed()
        {
            // Recycling frees the bitmap's pixel memory as soon as the user backs out, and the
            // null check skips this if decoding produced nothing.
            if (this.bitmap != null)
            {
                if (!this.bitmap.IsRecycled)
                {
                    this.bitmap.Recycle();
                    this.bitmap = null;
                }
            }

            base.OnBackPressed();
        }

        #endregion
    }
}
