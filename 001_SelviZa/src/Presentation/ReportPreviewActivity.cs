/*
 * Shows an on-screen preview of a day-end report chosen by an integer intent extra cast to
 * PreviewReport. OnCreate picks a list adapter for that report and wires the print button. For
 * propane inspection comments it swaps printing for continue and previous buttons. The print
 * button marks day-end reports as printed and then starts the matching print class. An unknown
 * report value finishes the activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using SelviZa.Adapter;
using SelviZa.Common.Utilities;
using Android.Widget;

namespace SelviZa.Presentation
{
    [Activity(Label = "@string/ReportPreviewActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    [MangoMobileActivity(TitleResourceId = Resource.String.ReportPreviewActivity)]
    public class ReportPreviewActivity : MangoMobileActivity
    {
        ListView lstData;
        ImageButton btnPrint, btnContinue, btnPrevious;
        TextView lblReportTitle;
        PreviewReport previewReport;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Activity View
            SetContentView(Resource.Layout.preview_report);

            // Get context
            previewReport = (PreviewReport)Intent.GetIntExtra("PreviewReport", 0);

            // Get pointers
            lblReportTitle = FindViewById<TextView>(Resource.Id.lblReportTitle);
            // The report description is written into the label but the label is hidden. The same
            // description becomes the window title in OnAttachedToWindow.
            lblReportTitle.Text = previewReport.ToDescription();
            lblReportTitle.Visibility = Android.Views.ViewStates.Gone;
            lstData = FindViewById<ListView>(Resource.Id.lstData);
            btnPrint = FindViewById<ImageButton>(Resource.Id.btnPrint);
            btnPrint.Click += btnPrint_Click;

            Android.Widget.IListAdapter reportAdapter = null;

            // A missing extra reads as 0 and is matched like any other value. Any report not
            // listed falls to the default branch.
            switch (previewReport)
            {
                case PreviewReport.DayEndPayments:
                    reportAdapter = new DayEndPaymentsAdapter(this);
                    break;
                case PreviewReport.StockSummary:
                    reportAdapter = new StockSummaryAdapter(this);
                    break;
                case PreviewReport.Variance:
                    reportAdapter = new VarianceReportAdapter(this);
                    break;
                // This report is a review step, not a printable preview. Continue returns Ok to
                // the caller, and Previous behaves like the back button.
                case PreviewReport.PropaneInspectionComments:
                    btnPrint.Visibility = Android.Views.ViewStates.Gone;
                    btnContinue = FindViewById<ImageButton>(Resource.Id.btnContinue);
                    btnContinue.Visibility = Android.Views.ViewStates.Visible;
                    btnContinue.Click += btnContinue_Click;
                    btnPrevious = FindViewById<ImageButton>(Resource.Id.btnPrevious);
                    btnPrevious.Visibility = Android.Views.ViewStates.Visible;
                    btnPrevious.Click += btnPrevious_Click;
                    reportAdapter = new PropaneInspectionCommentAdapter(this);
                    break;
                // Finish is only requested here, so execution continues and the list gets a null
                // adapter before the activity closes.
                default:
                    Finish();
                    break;
            }

            lstData.Adapter = reportAdapter;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            SetResult(Result.Ok);
            Finish();
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            this.Title = previewReport.ToDescription();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The printed flag is set before the switch, so it is set even for StockSummary, which
            // starts no print job.
            Common.DataLayer.Utility.DataAccess.TodaysRouteSettings.DayEndReportsPrinted = true;
            switch (previewReport)
            {
                case PreviewReport.DayEndPayments:
                    PrintDayEndPaymentReport des = new PrintDayEndPaymentReport();
                    des.InitializePrint(this);
                    break;
                case PreviewReport.StockSummary:
                    // Not Available
                    break;
                // Both the variance and propane inspection comment previews print through
                // PrintVarianceReport.
                case PreviewReport.Variance:
                case PreviewReport.PropaneInspectionComments:
                    PrintVarianceReport vr = new PrintVarianceReport();
                    vr.InitializePrint(this);
                    break;
                default:
                    break;
            }
        }
    }
}
