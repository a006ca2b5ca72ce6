/*
 * Manages four customer photo slots for the current stop. Each slot is a button whose image comes
 * from a TransactionNote in the transaction database or, if there is no such note, from an older
 * CustomerPhoto record in the main database. Tapping an empty slot starts the device camera, which
 * writes to a temporary file. OnActivityResult then reads, resizes and saves that file into a
 * TransactionNote for the slot and deletes it. Tapping a filled slot opens
 * CustomerPhotoDisplayActivity, and its result leads to a retake or a delete. currentPhotoNumber
 * and fileCapturePhoto link the launch of each child activity to its result. On Finish, the
 * route's photo notes in the RMLive database, if that file exists, are replaced by the ones in the
 * transaction database.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using SelviZa.Utilities;

namespace SelviZa.Presentation
{
  [Activity(Label = "@string/CustomerPhotosActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
  [MangoMobileActivity(TitleResourceId = Resource.String.CustomerPhotosActivity)]
  public class CustomerPhotosActivity : MangoMobileActivity
  {
    /// <summary>
    /// Static so the path can survive this activity being recreated while the camera is in front.
    /// It is also written to the saved-instance bundle for the case where the static value is lost.
    /// </summary>
    private static Java.IO.File fileCapturePhoto;
    /// <summary>
    /// The slot index (0 to 3) that the pending camera or display result applies to. It is set
    /// before each child activity is started.
    /// </summary>
    private int currentPhotoNumber;

    SelviZa.Common.BusinessLayer.Interface.ILogging logging = SelviZa.Common.BusinessLayer.Interface.Logging.SetupLogging();
    private ImageButton[] btnPhoto = new ImageButton[4];

    /// <summary>
    /// Both arrays are indexed by slot number. havePhoto is refreshed by ShowPhoto and decides
    /// whether a tap shows the photo or captures one. lockPhoto is set only from an existing
    /// CustomerPhoto record's Locked flag.
    /// </summary>
    bool[] havePhoto = new bool[4];
    bool[] lockPhoto = new bool[4];
    /// <summary>
    /// Together with routeId, this is the key used for photo lookups. -1 stays only until OnCreate
    /// reads the current stop.
    /// </summary>
    long customerStopID = -1;
    string routeId = "";


    // *****************************************************************************
    protected override void OnCreate(Bundle savedInstanceState)
    {
      logging.Debug(SelviZa.Data.Enum.LoggingType.Presentation, "CustomerPhotosActivity - OnCreate - Begin");

      base.OnCreate(savedInstanceState);

      // Restores the pending slot and capture path after recreation. A static path already set is
      // kept in preference to the one in the bundle.
      if (savedInstanceState != null)
      {
        currentPhotoNumber = savedInstanceState.GetInt("CurrentPhotoNumber", 0);
        string capturePath = savedInstanceState.GetString("CapturePhotoPath");
        if (capturePath != null && fileCapturePhoto == null)
        {
          fileCapturePhoto = new Java.IO.File(capturePath);
        }
      }

      SetContentView(Resource.Layout.CustomerPhotosLayout);

      // The scheduled stop is preferred. Without one, the invoice's current stop supplies both
      // keys, which assumes that chain of objects is populated.
      if (SelviZa.Common.DataLayer.Data.QuickEntryInvoice.Instance.ScheduledStop != null)
      {
        customerStopID = SelviZa.Common.DataLayer.Data.QuickEntryInvoice.Instance.ScheduledStop.CustomerStopID;
        routeId = SelviZa.Common.DataLayer.Data.QuickEntryInvoice.Instance.ScheduledStop.RouteId;
      }
      else
      {
        customerStopID = SelviZa.Common.DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.ID;
        routeId = SelviZa.Common.DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.CustomerStop.RouteId;
      }

      // New Wizard
      if ((SelviZa.Common.DataLayer.Data.QuickEntryNewCustomer.NewCustomer != null) &&
        (SelviZa.Common.DataLayer.Utility.DataAccess.HandheldClassSettings.UseNewCustomerWizard) &&
        (customerStopID == SelviZa.Common.DataLayer.Utility.DataAccess.HandheldClassSettings.NewCustomerStopID))
      {
        // For a new-customer wizard stop, notes are keyed by the new customer's account number
        // instead of the route id. All later lookups, saves and the RMLive copy use this value.
        routeId = SelviZa.Common.DataLayer.Data.QuickEntryNewCustomer.NewCustomer.AccountNumber;
      }

      // Each Tag holds the slot index as a boxed int, which btnPhoto_Click unboxes to find the
      // slot. The four blocks must keep Tag equal to the array index.
      btnPhoto[0] = FindViewById<ImageButton>(Resource.Id.btnPhoto0);
      btnPhoto[0].Click += new EventHandler((sender, e) => this.btnPhoto_Click(sender, e));
      btnPhoto[0].Tag = 0;

      btnPhoto[1] = FindViewById<ImageButton>(Resource.Id.btnPhoto1);
      btnPhoto[1].Click += new EventHandler((sender, e) => this.btnPhoto_Click(sender, e));
      btnPhoto[1].Tag = 1;

      btnPhoto[2] = FindViewById<ImageButton>(Resource.Id.btnPhoto2);
      btnPhoto[2].Click += new EventHandler((sender, e) => this.btnPhoto_Click(sender, e));
      btnPhoto[2].Tag = 2;

      btnPhoto[3] = FindViewById<ImageButton>(Resource.Id.btnPhoto3);
      btnPhoto[3].Click += new EventHandler((sender, e) => this.btnPhoto_Click(sender, e));
      btnPhoto[3].Tag = 3;

      // Dates start blank. GetCustomerPhoto, called by ShowPhoto below, fills each one when a
      // stored bitmap has data.
      FindViewById<TextView>(Resource.Id.txtPhotoDate0).Text = "";
      FindViewById<TextView>(Resource.Id.txtPhotoDate1).Text = "";
      FindViewById<TextView>(Resource.Id.txtPhotoDate2).Text = "";
      FindViewById<TextView>(Resource.Id.txtPhotoDate3).Text = "";

      // Loads every slot at start-up, setting each button image, the havePhoto flags and any
      // lockPhoto flags.
      for (int i = 0; i < 4; i++)
      {
        ShowPhoto(i);
      }

      logging.Debug(SelviZa.Data.Enum.LoggingType.Presentation, "CustomerPhotosActivity - OnCreate - End");
    }

    // *****************************************************************************
    protected override void OnSaveInstanceState(Bundle outState)
    {
      base.OnSaveInstanceState(outState);

      outState.PutInt("CurrentPhotoNumber", currentPhotoNumber);
      if (fileCapturePhoto != null)
      {
        outState.PutString("CapturePhotoPath", fileCapturePhoto.AbsolutePath);
      }
    }

    // *****************************************************************************
    private void btnPhoto_Click(object sender, EventArgs e)
    {
      // The slot is stored before a child activity starts because OnActivityResult does not get it
      // back from the result.
      int photoNumber = (int)(sender as ImageButton).Tag;

      currentPhotoNumber = photoNumber;

      if (havePhoto[currentPhotoNumber])
      {
        Intent intent = new Intent(this, typeof(CustomerPhotoDisplayActivity));

        // GetCustomerPhoto queries the database again here, and rewrites this slot's date label as
        // a side effect. The full image bytes travel inside the intent.
        intent.PutExtra("Bitmap", GetCustomerPhoto(currentPhotoNumber));

        intent.PutExtra("LockPhoto", lockPhoto[currentPhotoNumber]);

        // The date is copied from the label that ShowPhoto/GetCustomerPhoto filled, so the display
        // screen shows the same text as this one.
        intent.PutExtra("PhotoDate", FindViewById<TextView>(GetPhotoDateResourceId(currentPhotoNumber)).Text);

        // The btnDelete resource id serves only as the request code that marks a display-screen
        // result in OnActivityResult.
        StartActivityForResult(intent, Resource.Id.btnDelete);
      }
      else
      {
        if (SelviZa.Common.DataLayer.Utility.DataAccess.HandheldClassSettings.BlockStopPhotoModification)
        {
          Toast.MakeText(this, Resource.String.BlockedCustomerPhotoModification, ToastLength.Short).Show();
        }
        else
        {
          CapturePhoto(currentPhotoNumber);
        }
      }
    }

    // *****************************************************************************
    private void CapturePhoto(int photoNumber)
    {
      currentPhotoNumber = photoNumber;

      Intent intent = new Intent(MediaStore.ActionImageCapture);
      // Checks that some app can handle the capture intent. Without one, the user only gets a
      // toast and no temp file path is created.
      var activities = PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly);
      if (activities != null && activities.Count > 0)
      {
        // A fresh GUID-named JPEG path in the public Pictures directory. It is deleted after the
        // result is processed, as long as the camera wrote it.
        fileCapturePhoto = new Java.IO.File(
            Android.OS.Environment.GetExternalStoragePublicDirectory(
            Android.OS.Environment.DirectoryPictures).AbsolutePath, string.Format("arspix_{0}.jpg", Guid.NewGuid()));

        // The camera writes the full-size image to this file URI instead of returning a thumbnail
        // in the result intent.
        intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(fileCapturePhoto));

        StartActivityForResult(intent, Resource.Id.btnCapture);
      }
      else
      {
        Toast.MakeText(this, Resource.String.DeviceMissingCamera, ToastLength.Short).Show();
      }
    }

    // *****************************************************************************
    public override void Finish()
    {
      // The sync runs only when the invoice names an RMLive database file that exists on disk.
      // Otherwise the activity simply finishes.
      if (!string.IsNullOrWhiteSpace(QuickEntryInvoice.Instance.CustomerInvoice.RMLiveDatabaseName) &&
        System.IO.File.Exists(QuickEntryInvoice.Instance.CustomerInvoice.RMLiveDatabaseName))
      {
        using (MangoDatabase connection = new MangoDatabase(QuickEntryInvoice.Instance.CustomerInvoice.RMLiveDatabaseName, MangoDatabase.DatabaseType.RMLive, false))
        {
          // Every customer photo note for this route in the RMLive database is deleted first, so
          // the copy below replaces them rather than adding duplicates.
          List<SelviZa.Common.DataLayer.Data.TransactionNote> olDcustomerPhotos =
            (from find in connection.Table<SelviZa.Common.DataLayer.Data.TransactionNote>()
             where find.RouteId == this.routeId &&
             find.Type == SelviZa.Data.Enum.NoteType.CustomerPhoto
             select find).ToList();

          // Remove any Customer Photo if one already exists
          if (olDcustomerPhotos != null)
          {
            foreach (SelviZa.Common.DataLayer.Data.TransactionNote itemToDelete in olDcustomerPhotos)
            {
              connection.Delete(itemToDelete);
            }
          }

          // Notes are copied as they are, including ones whose Bitmap was set to null by
          // DeleteCustomerPhoto.
          List<SelviZa.Common.DataLayer.Data.TransactionNote> customerPhotos =
              (from find in DataAccess.TransactionDatabase.Table<SelviZa.Common.DataLayer.Data.TransactionNote>()
               where find.RouteId == this.routeId &&
               find.Type == SelviZa.Data.Enum.NoteType.CustomerPhoto
               select find).ToList();


          // Copy the ones we scanned
          if (customerPhotos != null)
          {
            foreach (SelviZa.Common.DataLayer.Data.TransactionNote addToRMLiveDatabase in customerPhotos)
            {
              SelviZa.Common.DataLayer.Data.QuickEntryInvoice.Instance.CustomerInvoice.AddPhotoToRMLive(addToRMLiveDatabase);
            }
          }
        }
      }

      base.Finish();

      logging.Debug(SelviZa.Data.Enum.LoggingType.Presentation, "CustomerPhotos - Finish");
    }

    // *****************************************************************************
    protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
    {
      logging.Debug(SelviZa.Data.Enum.LoggingType.Presentation, "CustomerPhotos - OnActivityResult - Begin");

      base.OnActivityResult(requestCode, resultCode, data);

      // Cancelled or failed results are ignored. A camera cancel therefore leaves any temp file in
      // place and the slot unchanged.
      if (resultCode == Result.Ok)
      {
        switch (requestCode)
        {
          case Resource.Id.btnDelete:

            // Both flags default to false. If the display screen set neither, nothing happens.
            bool doCapture = data.GetBooleanExtra("IsCapture", false);
            bool doDelete = data.GetBooleanExtra("IsDelete", false);

            if (doCapture)
            {
              CapturePhoto(currentPhotoNumber);
            }
            else if (doDelete)
            {
              DeleteCustomerPhoto(currentPhotoNumber);
            }

            break;

          case Resource.Id.btnCapture:
            {
              logging.Debug(SelviZa.Data.Enum.LoggingType.Presentation, "CustomerPhotos - OnActivityResult - Resource.Id.btnCapture 1");

              // The camera result carries no data here. The written file is the only sign that a
              // photo was taken, and if it is absent the result is ignored.
              if (System.IO.File.Exists(fileCapturePhoto.AbsoluteFile.ToString()))
              {
                logging.Debug(SelviZa.Data.Enum.LoggingType.Presentation, "CustomerPhotos - OnActivityResult - Resource.Id.btnCapture 2");

                // The bytes come from Graphics.GetCameraBitmapFromFile with the configured
                // CameraResolution; a null or empty array counts as missing image data.
                byte[] bitmapData = SelviZa.Common.Utilities.Graphics.GetCameraBitmapFromFile(fileCapturePhoto.AbsoluteFile.ToString(), SelviZa.Common.DataLayer.Utility.DataAccess.HandheldClassSettings.CameraResolution);

                if ((bitmapData != null) && (bitmapData.Count() > 0))
                {
                  logging.Debug(SelviZa.Data.Enum.LoggingType.Presentation, "CustomerPhotos - OnActivityResult - Resource.Id.btnCapture 3");

                  Toast.MakeText(this, Resource.String.CustomerPhotoUpdated, ToastLength.Short).Show();

                  logging.Debug(SelviZa.Data.Enum.LoggingType.Presentation, "CustomerPhotos - OnActivityResult - Resource.Id.btnCapture 4");
                  // Reuses this slot's existing note if there is one, so a retake overwrites it
                  // rather than adding a second note for the slot.
                  SelviZa.Common.DataLayer.Data.TransactionNote transactionNote = GetCustomerPhotoTransaction(currentPhotoNumber);
                  transactionNote.Date = DateHelper.CurrentTime;
                  transactionNote.Bitmap = bitmapData;

                  SelviZa.Common.DataLayer.Utility.DataAccess.TransactionDatabase.SaveItem<SelviZa.Common.DataLayer.Data.TransactionNote>(transactionNote);

                  logging.Debug(SelviZa.Data.Enum.LoggingType.Presentation, "CustomerPhotos - OnActivityResult - Resource.Id.btnCapture 5");

                  // Show
                  ShowPhoto(currentPhotoNumber);

                  logging.Debug(SelviZa.Data.Enum.LoggingType.Presentation, "CustomerPhotos - OnActivityResult - Resource.Id.btnCapture 6");
                }
                else
                {
                  Toast.MakeText(this, Resource.String.MissingImageData, ToastLength.Short).Show();
                }

                // The temp file is removed once it has been read, whether or not image data was
                // obtained.
                System.IO.File.Delete(fileCapturePhoto.AbsoluteFile.ToString());
              }
            }
            break;
        }
      }

      logging.Debug(SelviZa.Data.Enum.LoggingType.Presentation, "CustomerPhotos - OnActivityResult - End");
    }


    // *****************************************************************************************
    // *****************************************************************************************
    // *****************************************************************************************
    // *****************************************************************************************

    private SelviZa.Common.DataLayer.Data.TransactionNote GetCustomerPhotoTransaction(int photoNumber)
    {
      // The find-or-create pattern. An existing note matches on route id, slot and CustomerPhoto
      // type.
      SelviZa.Common.DataLayer.Data.TransactionNote transactionNote =
          SelviZa.Common.DataLayer.Utility.DataAccess.TransactionDatabase.Find<SelviZa.Common.DataLayer.Data.TransactionNote>(find =>
          find.RouteId == this.routeId &&
          find.PhotoNumber == photoNumber &&
          find.Type == SelviZa.Data.Enum.NoteType.CustomerPhoto);

      if (transactionNote == null)
      {
        // A new note is only built in memory here; it becomes persistent when the caller passes it
        // to SaveItem. It is keyed by the current stop and route and stamped with today's route
        // code.
        transactionNote = new SelviZa.Common.DataLayer.Data.TransactionNote();
        transactionNote.CustomerStopID = customerStopID;
        transactionNote.RouteId = routeId;

        transactionNote.Type = SelviZa.Data.Enum.NoteType.CustomerPhoto;
        transactionNote.RouteCode = SelviZa.Common.DataLayer.Utility.DataAccess.TodaysRouteSettings.RouteCode;
        transactionNote.Tank = null;
        transactionNote.AfterDelivery = false; // Always save before delivery

        transactionNote.PhotoNumber = photoNumber;
      }

      return transactionNote;
    }

    // *****************************************************************************
    private void ShowPhoto(int photoNumber)
    {
      // Returns nothing. It syncs the button image and havePhoto with whatever GetCustomerPhoto
      // finds; a slot without data shows the camera drawable.
      byte[] bitmapData = null;

      bitmapData = GetCustomerPhoto(photoNumber);

      if ((bitmapData != null) && (bitmapData.Length > 0))
      {
        Bitmap bitmap = BitmapFactory.DecodeByteArray(bitmapData, 0, bitmapData.Length);

        btnPhoto[photoNumber].SetImageBitmap(bitmap);
        havePhoto[photoNumber] = true;
      }
      else
      {
        btnPhoto[photoNumber].SetImageResource(Resource.Drawable.camera);
        havePhoto[photoNumber] = false;
      }
    }

    // *****************************************************************************
    public byte[] GetCustomerPhoto(int photoNumber)
    {
      byte[] bitmapData = null;
      DateTime? photoDate = null;

      try
      {
        // A transaction note takes priority. If one exists for the slot, even with a null Bitmap
        // after a delete, the main database is not consulted, so a deleted slot hides an older
        // CustomerPhoto.
        SelviZa.Common.DataLayer.Data.TransactionNote test1 = SelviZa.Common.DataLayer.Utility.DataAccess.TransactionDatabase.Find<SelviZa.Common.DataLayer.Data.TransactionNote>(find =>
            find.RouteId == this.routeId &&
            find.PhotoNumber == photoNumber &&
            find.Type == SelviZa.Data.Enum.NoteType.CustomerPhoto);

        if (test1 != null)
        {
          bitmapData = test1.Bitmap;
          if (bitmapData == null || bitmapData.Length == 0)
          {
            photoDate = null;
          }
          else
          {
            photoDate = test1.Date;
          }
        }
        else
        {
          // existing arsmobile picture
          SelviZa.Common.DataLayer.Data.CustomerPhoto test2 = SelviZa.Common.DataLayer.Utility.DataAccess.Database.Find<SelviZa.Common.DataLayer.Data.CustomerPhoto>(find =>
            find.CustomerStopID == customerStopID &&
            find.PhotoNumber == photoNumber &&
            find.Bitmap != null);

          if (test2 != null)
          {
            bitmapData = test2.Bitmap;
            lockPhoto[photoNumber] = test2.Locked;
            if (bitmapData == null || bitmapData.Length == 0)
            {
              photoDate = null;
            }
            else
            {
              photoDate = test2.PhotoDate;
            }
          }
        }

      }
      catch (Exception)
      {
        // Errors are logged and swallowed. The method returns whatever bitmap was read before the
        // exception, which is null if the lookup itself threw.
        logging.Error(LoggingType.Unknown, "Error loading photo: CustomerStopID=" + customerStopID.ToString() + ", PhotoNumber=" + photoNumber.ToString());
      }

      // The label is updated as a side effect on every call. The date appears only when bitmap
      // data was found.
      FindViewById<TextView>(GetPhotoDateResourceId(photoNumber)).Text = photoDate != null ? photoDate.Value.ToShortDateString() : "";

      return bitmapData;
    }

    // *****************************************************************************
    private int GetPhotoDateResourceId(int photoNumber)
    {
      // Slot numbers outside 0 to 3 fall through and return 0.
      int resourceId = 0;

      switch (photoNumber)
      {
        case 0:
          resourceId = Resource.Id.txtPhotoDate0;
          break;
        case 1:
          resourceId = Resource.Id.txtPhotoDate1;
          break;
        case 2:
          resourceId = Resource.Id.txtPhotoDate2;
          break;
        case 3:
          resourceId = Resource.Id.txtPhotoDate3;
          break;
      }

      return resourceId;
    }

    // *****************************************************************************
    public void DeleteCustomerPhoto(int photoNumber)
    {
      SelviZa.Common.DataLayer.Data.TransactionNote transactionNote = GetCustomerPhotoTransaction(photoNumber);

      // The note is kept with a null bitmap rather than removed. That empty note then takes
      // precedence in GetCustomerPhoto, and Finish copies it to RMLive.
      transactionNote.Bitmap = null;

      SelviZa.Common.DataLayer.Utility.DataAccess.TransactionDatabase.SaveItem<SelviZa.Common.DataLayer.Data.TransactionNote>(transactionNote);

      ShowPhoto(photoNumber);
    }
  }
}
