/*
 * Records a site inspection for the invoice currently held by QuickEntryInvoice. The activity
 * loads the existing TransactionSiteInspection for that invoice header, or starts a new one, and
 * hands that one object to three tab fragments. The reasons fragment writes the checked reason
 * codes into it, the text note fragment writes every text change, and the draw note fragment
 * writes its canvas as PNG bytes. The reasons and draw note fragments also save when their view is
 * destroyed on a tab switch. The Next button collects the latest reasons and sketch, replaces any
 * stored row by deleting and inserting, and closes the activity after a confirmation dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Util;
using Android.Text;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.SignatureCapture;
using Android.Views.InputMethods;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/SiteInspectionActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [SelviZaActivity(TitleResourceId = Resource.String.SiteInspectionActivity)]
    public class SiteInspectionActivity : SelviZaActivity
    {
        /// <summary>
        /// All three fragments hold this same instance, so edits made in any tab land on the object
        /// that btnNext_Click inserts.
        /// </summary>
        private TransactionSiteInspection transactionSiteInspection;
        private SiteInspectionReasonsFragment siteInspectionReasonsFragment;
        private SiteInspectionTextNoteFragment siteInspectionTextNoteFragment;
        private SiteInspectionDrawNoteFragment siteInspectionDrawNoteFragment;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.SiteInspection);
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;

            LinearLayout container = FindViewById<LinearLayout>(Resource.Id.fragment_container);

            ImageButton btnNext = FindViewById<ImageButton>(Resource.Id.btnNext);
            btnNext.Click += btnNext_Click;

            ImageButton btnClear = FindViewById<ImageButton>(Resource.Id.btnClear);

            // Looks up an earlier inspection for the current invoice header, so reopening the
            // screen edits it instead of starting blank. A new record gets only the header GUID,
            // and its ID keeps its default until it is inserted.
            transactionSiteInspection = DataAccess.TransactionDatabase.Find<TransactionSiteInspection>(data => data.TransactionInvoiceHeaderGUID == QuickEntryInvoice.Instance.CustomerInvoice.Header.GUID);
            if (transactionSiteInspection == null)
            {
                transactionSiteInspection = new TransactionSiteInspection();
                transactionSiteInspection.TransactionInvoiceHeaderGUID = QuickEntryInvoice.Instance.CustomerInvoice.Header.GUID;
            }

            siteInspectionReasonsFragment = new SiteInspectionReasonsFragment(ref transactionSiteInspection);
            siteInspectionTextNoteFragment = new SiteInspectionTextNoteFragment(ref transactionSiteInspection);
            // The draw fragment is given the activity's clear button because that button lives in
            // the activity layout, outside the fragment container.
            siteInspectionDrawNoteFragment = new SiteInspectionDrawNoteFragment(ref transactionSiteInspection, btnClear);

            // Each tab swaps its fragment into the container through the transaction the action
            // bar passes in. The clear button is shown only on the draw tab, since it acts only on
            // the sketch canvas.
            ActionBar.Tab tab = ActionBar.NewTab();
            tab.SetText(Resource.String.Reasons);
            tab.TabSelected += (sender, e) =>
            {
                btnClear.Visibility = ViewStates.Invisible;
                e.FragmentTransaction.Replace(Resource.Id.fragment_container, this.siteInspectionReasonsFragment);
            };
            ActionBar.AddTab(tab);

            tab = ActionBar.NewTab();
            tab.SetText(Resource.String.TextNote);
            tab.TabSelected += (sender, e) =>
            {
                btnClear.Visibility = ViewStates.Invisible;
                e.FragmentTransaction.Replace(Resource.Id.fragment_container, this.siteInspectionTextNoteFragment);
            };
            ActionBar.AddTab(tab);

            tab = ActionBar.NewTab();
            tab.SetText(Resource.String.DrawNote);
            tab.TabSelected += (sender, e) =>
            {
                btnClear.Visibility = ViewStates.Visible;
                e.FragmentTransaction.Replace(Resource.Id.fragment_container, this.siteInspectionDrawNoteFragment);
            };
            ActionBar.AddTab(tab);
        }

        /// <summary>
        /// Saves by deleting the stored row when the record has a positive ID, meaning it came from
        /// the database, and then inserting the record again. SaveItems and SaveBitmap run first
        /// because the visible tab has not had OnDestroyView yet, so its latest state would
        /// otherwise be missing. The text note needs no such call because it is copied on every
        /// change.
        /// </summary>
        void btnNext_Click(object sender, EventArgs e)
        {
            if (transactionSiteInspection != null && transactionSiteInspection.ID > 0)
            {
                DataAccess.TransactionDatabase.Delete<TransactionSiteInspection>(transactionSiteInspection.ID);
            }

            siteInspectionReasonsFragment.SaveItems();
            siteInspectionDrawNoteFragment.SaveBitmap();

            DataAccess.TransactionDatabase.Insert(transactionSiteInspection);

            // The dialog cannot be cancelled, so the activity finishes only through its OK button
            // after the save.
            Android.App.AlertDialog dialog = new Android.App.AlertDialog.Builder(this)
                .SetMessage(Resource.String.SaveSiteInspectionMessage)
                .SetPositiveButton(Resource.String.Ok, (alertDialogSender, alertDialogEventArgs) =>
                {
                    Finish();
                })
                .SetCancelable(false)
                .Create();

            dialog.Show();
        }
    }

    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SiteInspectionReasonsFragment : Fragment
    {
        private TransactionSiteInspection transactionSiteInspection;
        private ListView lstReasons;
        private List<SiteInspection> siteInspectionReasons;

        public SiteInspectionReasonsFragment(ref TransactionSiteInspection transactionSiteInspection)
        {
            this.transactionSiteInspection = transactionSiteInspection;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = inflater.Inflate(Resource.Layout.SiteInspectionReasons, container, false);

            // The reason list is read fresh from the reference table each time the view is built.
            // List positions follow this list's order, and SaveItems relies on that to map checked
            // rows back to codes.
            siteInspectionReasons = DataAccess.Database.Table<SiteInspection>().ToList();

            lstReasons = view.FindViewById<ListView>(Resource.Id.lstReasons);
            lstReasons.Adapter = new SiteInspectionReasonsAdapter(inflater, siteInspectionReasons);
            lstReasons.FastScrollEnabled = true;
            lstReasons.ChoiceMode = ChoiceMode.Multiple;
            lstReasons.SetSelector(Resource.Color.searchfilter_selector);

            // Reasons is stored as codes that each end in '|', and a string with no '|' means
            // nothing is checked. For example, a stored "A|C|" splits into "A" and "C", and the
            // rows whose Code matches each one are checked.
            if (transactionSiteInspection.Reasons != null
                && transactionSiteInspection.Reasons.IndexOf('|') > -1)
            {
                string[] reasons = transactionSiteInspection.Reasons.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string reasonCode in reasons)
                {
		            lstReasons.SetItemChecked(siteInspectionReasons.FindIndex(data => data.Code == reasonCode), true);
			    }
            }

            return view;
        }

        /// <summary>
        /// Rebuilds Reasons from scratch from the checked rows, in list order. For example, with
        /// codes A, B and C and rows 0 and 2 checked, Reasons becomes "A|C|". With none checked it
        /// is the empty string.
        /// </summary>
        public void SaveItems()
        {
            transactionSiteInspection.Reasons = "";
            for (int i = 0; i < lstReasons.Adapter.Count; i++)
            {
                if (lstReasons.IsItemChecked(i))
                {
                    transactionSiteInspection.Reasons += siteInspectionReasons[i].Code + "|";
                }
            }
        }

        // As with the sketch, the checked reasons are kept when another tab replaces this view.
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            SaveItems();
        }
    }

    public class SiteInspectionReasonsAdapter : BaseAdapter<SiteInspection>
    {
        private List<SiteInspection> siteInspectionReasons;
        private LayoutInflater layoutInflater;

        public SiteInspectionReasonsAdapter(LayoutInflater layoutInflater, List<SiteInspection> siteInspectionReasons)
            : base()
        {
            this.layoutInflater = layoutInflater;
            this.siteInspectionReasons = siteInspectionReasons;
        }

        /// <summary>
        /// The indexer and count read straight from the list passed in, so the adapter shows
        /// exactly the rows the fragment uses for its index lookups.
        /// </summary>
        public override SiteInspection this[int position]
        {
            get { return siteInspectionReasons[position]; }
        }

        public override int Count
        {
            get { return siteInspectionReasons.Count; }
        }

        /// <summary>
        /// Row IDs are the SiteInspection records' database IDs, not their positions.
        /// </summary>
        public override long GetItemId(int position)
        {
            return siteInspectionReasons[position].ID;
        }

        /// <summary>
        /// Reuses the recycled row view when the list offers one and inflates a new cell only
        /// otherwise. Any failure is logged with its message and stack trace and then rethrown
        /// unchanged.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            try
            {
                if (view == null)
                {
                    view = layoutInflater.Inflate(Resource.Layout.SiteInspectionReasonsCell, parent, false);
                }

                view.FindViewById<TextView>(Resource.Id.cellDescription).Text =
                    siteInspectionReasons[position].Description;
            }
            catch (Exception e)
            {
                Log.Error("SelviZa", "Error loading data!  Message = " + e.Message + " [ " + e.StackTrace + " ]");

                throw;
            }

            return view;
        }
    }

    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SiteInspectionTextNoteFragment : Fragment
    {
        private EditText txtNote;
        private TransactionSiteInspection transactionSiteInspection;

        public SiteInspectionTextNoteFragment(ref TransactionSiteInspection transactionSiteInspection)
        {
            this.transactionSiteInspection = transactionSiteInspection;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = inflater.Inflate(Resource.Layout.SiteInspectionTextNote, container, false);

            txtNote = view.FindViewById<EditText>(Resource.Id.txtNote);
            // Shows the note already on the record, which covers both a reloaded inspection and a
            // return from another tab.
            txtNote.Text = transactionSiteInspection.TextNote;
            txtNote.TextChanged += txtNote_TextChanged;

            return view;
        }

        /// <summary>
        /// Copies the whole current text into the record on each change, so the record stays
        /// current without a separate save step.
        /// </summary>
        void txtNote_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            transactionSiteInspection.TextNote = e.Text.ToString();
        }
    }

    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SiteInspectionDrawNoteFragment : Fragment
    {
        private ImageButton btnClear;
        private SignatureCaptureView signatureCapture;
        private TransactionSiteInspection transactionSiteInspection;

        private Bitmap bitmap;

        public SiteInspectionDrawNoteFragment(ref TransactionSiteInspection transactionSiteInspection, ImageButton btnClear)
        {
            this.transactionSiteInspection = transactionSiteInspection;
            this.btnClear = btnClear;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            signatureCapture.ClearCanvas();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = inflater.Inflate(Resource.Layout.SiteInspectionDrawNote, container, false);

            signatureCapture = view.FindViewById<SignatureCaptureView>(Resource.Id.signatureCapture);
            // DrawNote holds the PNG bytes written by SaveBitmap. A null or empty array means
            // there is no sketch yet, and the canvas is left as the view creates it.
            if (transactionSiteInspection.DrawNote != null && transactionSiteInspection.DrawNote.Length > 0)
            {
                MemoryStream tempStream = new MemoryStream(transactionSiteInspection.DrawNote);
                // BitmapFactory returns an immutable bitmap by default, so it is copied as
                // ARGB_8888 with the mutable flag set to give the canvas something it can draw
                // onto.
                bitmap = BitmapFactory.DecodeStream(tempStream).Copy(Bitmap.Config.Argb8888, true);
                //Mutable copy.

                signatureCapture.LoadBitmap(bitmap);
            }

            // The handler is attached once the view is built because it needs signatureCapture,
            // which exists only after inflation.
            btnClear.Click += btnClear_Click;

            return view;
        }

        /// <summary>
        /// Encodes the canvas as PNG into DrawNote. The quality value 100 has no effect for PNG,
        /// which is lossless. If the view was never created, signatureCapture is null and DrawNote
        /// keeps its previous value.
        /// </summary>
        public void SaveBitmap()
        {
            if(signatureCapture != null && signatureCapture.CanvasBitmap != null)
            {
                MemoryStream ms = new MemoryStream();
                signatureCapture.CanvasBitmap.Compress(Bitmap.CompressFormat.Png, 100, ms);
                transactionSiteInspection.DrawNote = ms.ToArray();
            }
        }

        /// <summary>
        /// The sketch is saved before the bitmap decoded in OnCreateView is recycled to free its
        /// pixel memory. Clearing the field, together with the IsRecycled check, stops a later
        /// destroy from recycling it a second time.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();

            SaveBitmap();

            if (bitmap != null && !bitmap.IsRecycled)
            {
                bitmap.Recycle();
                bitmap = null;
            }
        }
    }
}
