/*
 * Builds a survey form from the survey definition named by the SurveyHeaderID extra and records
 * its answers on the current invoice stop. OnCreate finds or creates the stop's
 * TransactionMangoSurveyHeader. It then adds views for each question, with IDs that encode the
 * question ID, and attaches a TrackChanges instance that copies edits into that question's answer
 * object. Focus, touch and click handlers decode those IDs to validate, recolour labels and
 * recompute report-variable totals. Continue validates every answer, saves the list onto the
 * header and offers printing; a confirmed back press removes a header this visit created.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Environment = System.Environment;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using SelviZa.BusinessLayer;
using SelviZa.Common.DataLayer;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SelviZa.Presentation;
using SQLite;
using Syncfusion.Calculate;
using System;
using SelviZa.SignatureCapture;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SelviZa.Adapter;

namespace SelviZa.Presentation
{
	/// <summary>
	/// Portrait only. AdjustPan moves the window up for the soft keyboard instead of resizing it,
	/// which is why OnCreate pads the bottom of llControls by half the screen height.
	/// </summary>
	[Activity(Label = "@string/MangoSurveyActivity", WindowSoftInputMode = SoftInput.AdjustPan, ScreenOrientation = ScreenOrientation.Portrait)]
	public class MangoSurveyActivity : SelviZaActivity
	{
		#region constants
		/// <summary>
		/// Input control ID is ControlBaseID plus the question ID, so handlers get the question
		/// back by subtracting it; question 42 has control 10042. Matrix rating bars and
		/// auto-complete detail fields build larger IDs from this base.
		/// </summary>
		private const int ControlBaseID = 10000;

		/// <summary>
		/// Label ID is LabelBaseID plus the question ID; question 42 has label 20042. Validation
		/// finds a label this way to turn it red or back to black.
		/// </summary>
		private const int LabelBaseID = 20000;

		/// <summary>
		/// Only the auto-complete row layouts use this offset.
		/// </summary>
		private const int LayoutBaseId = 30000;
		#endregion

		#region private properties
		/// <summary>
		/// Scroll container for the form; its touch interception is switched off while a finger is
		/// down on a signature box.
		/// </summary>
		private ScrollView scrollView;

		/// <summary>
		/// Parent of every generated row. OnCreate fills it in question order, and
		/// InsertAutoCompleteField appends detail rows to it.
		/// </summary>
		private LinearLayout llControls;

		/// <summary>
		/// RouteId of the stop passed in as CustomerStopID. Stays null when that extra is missing,
		/// not positive, or names no stop.
		/// </summary>
		private string routeID;

		/// <summary>
		/// True when OnCreate had to build a new header for this survey. It makes controls start
		/// from question defaults instead of saved answers, and it tells OnBackPressed to take the
		/// header off the stop. Continue sets it false once the answers are saved.
		/// </summary>
		private bool hadToCreateHeader;

		/// <summary>
		/// One answer object per question that has an input, in question order. TrackChanges
		/// handlers write into these same objects, and Continue validates them and copies them onto
		/// the header.
		/// </summary>
		private List<TransactionMangoSurveyQuestion> transactionSurveyQuestions = new List<TransactionMangoSurveyQuestion>();

		/// <summary>
		/// Survey definition. Its report variable list holds the Total and MaxTotal values that
		/// UpdateReportVariables rebuilds.
		/// </summary>
		private MangoSurveyHeader surveyHeader;

		/// <summary>
		/// All questions of this survey, read once in OnCreate; handlers search it by the question
		/// ID decoded from a view.
		/// </summary>
		private List<MangoSurveyQuestion> surveyQuestions;

		/// <summary>
		/// Stays -1 until OnCreate reads the SurveyHeaderID extra, which also falls back to -1.
		/// </summary>
		private long surveyHeaderID = -1L;

		/// <summary>
		/// Only equipment listed among the invoice's customer equipment. It stays empty when the
		/// invoice has none, so equipment suggestions and restored serial numbers then find
		/// nothing.
		/// </summary>
		private List<Equipment> equipmentList = new List<Equipment>();

		/// <summary>
		/// Every product row; backs the product auto-complete adapter and the lookup of a saved
		/// product code.
		/// </summary>
		private List<Product> productList = new List<Product>();

		/// <summary>
		/// Every employee row; backs the employee adapter and the default to the driver's initials.
		/// </summary>
		private List<Employee> employeeList = new List<Employee>();
		#endregion

		/// <summary>
		/// Builds the whole form in one pass. The survey header, invoice header and question list
		/// are loaded before any control is made. For each control, FieldValue is given its
		/// starting value before TrackChanges hooks the control's change event.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.MangoSurvey);
			// A missing extra gives -1. Find then returns no header, and the title keeps no
			// survey-name suffix.
			surveyHeaderID = Intent.GetLongExtra("SurveyHeaderID", -1L);
			surveyHeader = DataAccess.Database.Find<MangoSurveyHeader>(surveyHeaderID);
			Title = GetString(Resource.String.MangoSurveyActivity);
			if (surveyHeader != null)
				Title = Title + " - " + surveyHeader.Name;

			CustomerStop customerStop = null;
			// A failing lookup is swallowed and leaves customerStop null, as does an ID of 0 or
			// less. routeID then stays null, and the customer-stop auto-complete starts with no
			// default stop.
			try
			{
				long customerStopId = Intent.GetLongExtra("CustomerStopID", 0L);
				if (customerStopId > 0L)
					customerStop = DataAccess.Database.Find<CustomerStop>(customerStopId);
			}
			catch { }

			if (customerStop != null)
				routeID = customerStop.RouteId;
			scrollView = FindViewById<ScrollView>(Resource.Id.svScroll);
			llControls = FindViewById<LinearLayout>(Resource.Id.llControls);

			//Get a list of the equipment on the invoice
			//This is used to filter the equipment autocomplete list
			var equipmentIds = QuickEntryInvoice.Instance.CustomerInvoice.AllCustomerEquipment.Select(d => d.EquipmentID).ToList();
			// Skipped when the invoice lists no customer equipment, so equipmentList stays empty
			// instead of being queried with an empty ID set.
			if (equipmentIds.Any())
				equipmentList = DataAccess.Database.Table<Equipment>().Where(d => equipmentIds.Contains(d.ID)).ToList();

			//get all products
			productList = DataAccess.Database.Table<Product>().ToList();

			//Get all employees
			employeeList = DataAccess.Database.Table<Employee>().ToList();

			ImageButton btnContinue = FindViewById<ImageButton>(Resource.Id.btnBottomButton);
			// Continue runs validation and saving in btnContinue_Click.
			btnContinue.Click += btnContinue_Click;

			//Find the survey if its already been populated on this stop
			var TransactionMangoSurveyHeader = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.MangoSurveys.FirstOrDefault(d => d.MangoSurveyHeaderID == surveyHeaderID);
			// A header already on the stop for this survey means the survey was filled in before.
			// Its saved answers are reused, and hadToCreateHeader stays false.
			if (TransactionMangoSurveyHeader == null)
			{
				//If not create a new one
				hadToCreateHeader = true;
				TransactionMangoSurveyHeader = new TransactionMangoSurveyHeader();

				// Copies the identifying fields from the definition and links the header to the
				// current invoice through its GUID. Completed is stamped now and again when
				// Continue succeeds.
				TransactionMangoSurveyHeader.HeaderKey = surveyHeader.HeaderKey;
				TransactionMangoSurveyHeader.Code = surveyHeader.Code;
				TransactionMangoSurveyHeader.MangoSurveyHeaderID = surveyHeaderID;
				TransactionMangoSurveyHeader.RouteId = routeID;
				TransactionMangoSurveyHeader.HeaderKey = surveyHeader.HeaderKey;
				TransactionMangoSurveyHeader.PrintWidth = DataAccess.TodaysRouteSettings.PrintWidth;
				TransactionMangoSurveyHeader.Completed = DateHelper.CurrentTime;
				TransactionMangoSurveyHeader.TransactionInvoiceHeaderGuid = QuickEntryInvoice.Instance.CustomerInvoice.Header.GUID;
				// The new header joins the stop at once; leaving without saving takes it off the
				// stop again.
				QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.MangoSurveys.Add(TransactionMangoSurveyHeader);
			}
			// Questions are laid out in the order this query returns them.
			surveyQuestions = DataAccess.Database.Table<MangoSurveyQuestion>().Where(find => find.MangoSurveyHeaderID.Equals(this.surveyHeaderID)).ToList();

			// Deepest sub-header level, used by category headings to choose a text style; 0 when
			// the survey has no questions.
			var maxDepth = surveyQuestions.Count > 0 ? surveyQuestions.Max(d => d.SubHeaderDepth) : 0;

			// One pass per question: find or create its answer, seed FieldValue, build the views
			// for its type, then keep the answer unless the type takes no input.
			foreach (MangoSurveyQuestion question in surveyQuestions)
			{
				var surveyQuestionID = question.ID;
				// Looks for a saved answer to this question on the header. A newly created header
				// has none, so every answer is built below.
				var TransactionMangoSurveyQuestion = TransactionMangoSurveyHeader.TransactionMangoSurveyQuestions.Where(find => find.MangoSurveyQuestionID == surveyQuestionID).FirstOrDefault();
				//If not create a new one
				if (TransactionMangoSurveyQuestion == null)
				{
					// The new answer points back to its header by GUID and starts with an empty
					// auto-complete field list.
					TransactionMangoSurveyQuestion = new TransactionMangoSurveyQuestion();
					TransactionMangoSurveyQuestion.MangoSurveyQuestionID = surveyQuestionID;
					TransactionMangoSurveyQuestion.QuestionType = question.QuestionType;
					TransactionMangoSurveyQuestion.DetailKey = question.DetailKey;
					TransactionMangoSurveyQuestion.TransactionMangoSurveyHeaderGuid = TransactionMangoSurveyHeader.GUID;
					TransactionMangoSurveyQuestion.AutoCompleteFieldList = new List<TransactionMangoSurveyAutoCompleteField>();
				}

				//If the result hasn't default to some value to save later
				if (TransactionMangoSurveyQuestion.FieldValue == null)
				{
					// Matrix answers hold one character per item, so the seed has one 0 per
					// non-blank line of MatrixItems. For example, the lines Clean, Fast, an empty
					// line and Polite, split on CR and LF, give 3 items and the seed 000.
					if (question.QuestionType == MangoSurveyQuestionType.Matrix)
					{
						int itemCount = question.MatrixItems.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList().Count();
						TransactionMangoSurveyQuestion.FieldValue = new string('0', itemCount);
					}
					else
						TransactionMangoSurveyQuestion.FieldValue = "";
				}

				// Each case adds its rows to llControls and ties its input view to ControlBaseID
				// plus the question ID. A mandatory question gets an underlined label span, and
				// the same label turns red when validation fails.
				switch (question.QuestionType)
				{
					#region CheckBox
					case MangoSurveyQuestionType.YesNo:
						// The check box carries its own text, so an invalid YesNo question is
						// recoloured on the check box, not on a separate label.
						var checkBox = new CheckBox(this);

						var checkBoxText = new SpannableString(question.Text);
						if (question.Mandatory)
							checkBoxText.SetSpan(new UnderlineSpan(), 0, checkBoxText.Length(), SpanTypes.Composing);
						checkBox.SetText(checkBoxText, TextView.BufferType.Normal);

						checkBox.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						checkBox.Id = ControlBaseID + (int)surveyQuestionID;
						checkBox.MMSetTextAppearance(this);
						checkBox.FocusChange += control_FocusChange;

						//set its default value and value
						if (hadToCreateHeader)
						{
							// A new survey starts checked only when DefaultValue is exactly True.
							// The answer is stored as 1 or 0, which ValidateMandatoryControl reads
							// back as a number.
							checkBox.Checked = question.DefaultValue == "True";
							TransactionMangoSurveyQuestion.FieldValue = checkBox.Checked ? "1" : "0";
						}
						else
							checkBox.Checked = TransactionMangoSurveyQuestion.FieldValue.Equals("1");

						//hookup event for when it is changed to save the new value while the activity is open.
						new TrackChanges(ref TransactionMangoSurveyQuestion, ref checkBox);

						//add it to the view
						this.llControls.AddView(checkBox);

						break;
					#endregion

					#region Numeric
					// Label and field share one horizontal row. Each has width 0 and weight 1, so
					// they split the width evenly.
					case MangoSurveyQuestionType.Numeric:
						//LinearLayout to hold label and field to allow for layout control
						var llNumericLayout = new LinearLayout(this);
						llNumericLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						llNumericLayout.Orientation = Orientation.Horizontal;
						llControls.AddView(llNumericLayout);

						var tvNumericLabel = new TextView(this);

						var tvNumericText = new SpannableString(question.Text);
						if (question.Mandatory)
							tvNumericText.SetSpan(new UnderlineSpan(), 0, tvNumericText.Length(), SpanTypes.Composing);

						tvNumericLabel.Id = (int)(LabelBaseID + surveyQuestionID); //ID is sequence so it will always match postion when looping it
						tvNumericLabel.SetText(tvNumericText, TextView.BufferType.Normal);
						LinearLayout.LayoutParams paramsLabel1 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
						// The margins are given in dp and scaled by screen density. The label
						// moves up 7 dp and keeps 5 dp below it, so at density 2 that is 14 px up
						// and 10 px below. Every label in this form uses the same margins.
						paramsLabel1.SetMargins(0, (int)(-7 * Resources.DisplayMetrics.Density), 0, (int)(5 * Resources.DisplayMetrics.Density));
						tvNumericLabel.LayoutParameters = paramsLabel1;
						tvNumericLabel.MMSetTextAppearance(this);
						llNumericLayout.AddView(tvNumericLabel);

						//add edit text for descrete units
						var etNumericField = new EditText(this);
						etNumericField.Text = "";
						etNumericField.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
						etNumericField.Id = ControlBaseID + (int)surveyQuestionID;
						etNumericField.InputType = Android.Text.InputTypes.ClassNumber;
						etNumericField.SetSelectAllOnFocus(true);

						// A field that reads report variables is filled only by
						// UpdateReportVariables. It is therefore disabled and gets no input
						// filter.
						if (question.ReadMangoSurveyReportVariableList.Count > 0)
							//Cannot edit numeric fields that rely upon other report variables
							etNumericField.Enabled = false;
						else
						{

							//Prevent from entering too big of numbers
							if (question.NumericInputMaximum == 0 && question.NumericInputMinimum == 0)
								new SetInputFilter().Numeric(etNumericField, 12, 3, true);
							else
								new SetInputFilter().Numeric(etNumericField, (int)Math.Floor(Math.Log10((double)question.NumericInputMaximum)) + 1, 3, question.NumericInputMaximum, question.NumericInputMinimum);
						}

						// Only a question that writes a report variable recomputes totals, and it
						// does so on every text change. surveyQuestionID is declared inside the
						// loop, so each handler captures its own question ID.
						if (!string.IsNullOrWhiteSpace(question.WriteMangoSurveyReportVariable))
							etNumericField.TextChanged += delegate (object sender, Android.Text.TextChangedEventArgs e)
							{
								this.UpdateReportVariables((int)surveyQuestionID);
							};
						etNumericField.MMSetTextAppearance(this);
						etNumericField.FocusChange += control_FocusChange;

						//set its default value and value
						if (hadToCreateHeader)
						{
							// A new survey shows DefaultValue. A null default is stored as an
							// empty string, so the Length checks in validation never see null.
							etNumericField.Text = question.DefaultValue;
							TransactionMangoSurveyQuestion.FieldValue = question.DefaultValue ?? "";
						}
						else
							etNumericField.Text = TransactionMangoSurveyQuestion.FieldValue;

						//hookup event for when it is changed to save the new value while the activity is open.
						new TrackChanges(ref TransactionMangoSurveyQuestion, ref etNumericField);

						//add it to the view
						llNumericLayout.AddView(etNumericField);

						break;
					#endregion

					#region Text
					case MangoSurveyQuestionType.Text:
						// Same label-and-field row as Numeric, but for plain text input.
						LinearLayout llTextLayout = new LinearLayout(this);
						llTextLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						llTextLayout.Orientation = Orientation.Horizontal;
						llControls.AddView(llTextLayout);

						//add label for field
						var tvTextLabel = new TextView(this);

						var tvTextText = new SpannableString(question.Text);
						if (question.Mandatory)
							tvTextText.SetSpan(new UnderlineSpan(), 0, tvTextText.Length(), SpanTypes.Composing);

						tvTextLabel.Id = LabelBaseID + (int)surveyQuestionID; //ID is sequence so it will always match postion when looping it
						tvTextLabel.SetText(tvTextText, TextView.BufferType.Normal);
						LinearLayout.LayoutParams paramsLabel2 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
						paramsLabel2.SetMargins(0, (int)(-7 * Resources.DisplayMetrics.Density), 0, (int)(5 * Resources.DisplayMetrics.Density));
						tvTextLabel.LayoutParameters = paramsLabel2;
						tvTextLabel.MMSetTextAppearance(this);
						llTextLayout.AddView(tvTextLabel);

						//add edit text for descrete units
						var etTextField = new EditText(this);
						etTextField.Text = "";
						etTextField.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
						etTextField.Id = ControlBaseID + (int)surveyQuestionID;
						etTextField.InputType = Android.Text.InputTypes.ClassText;
						// A TextInputMaxLength of 0 or less falls back to a limit of 254
						// characters.
						etTextField.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(question.TextInputMaxLength > 0 ? question.TextInputMaxLength : 254) });
						etTextField.MMSetTextAppearance(this); ;
						etTextField.FocusChange += control_FocusChange;

						//set its default value and value
						if (hadToCreateHeader)
						{
							etTextField.Text = question.DefaultValue;
							TransactionMangoSurveyQuestion.FieldValue = question.DefaultValue ?? "";
						}
						else
							etTextField.Text = TransactionMangoSurveyQuestion.FieldValue;

						//hookup event for when it is changed to save the new value while the activity is open.
						new TrackChanges(ref TransactionMangoSurveyQuestion, ref etTextField);

						//add it to the view
						llTextLayout.AddView(etTextField);
						break;
					#endregion

					#region List
					//Lists will be added as drop downs because depending on the length length of the values it was
					//Taking up more space and was really ugly. 
					case MangoSurveyQuestionType.List:
						// Rendered as a spinner whose first entry is blank, so position 0 means
						// the question has no answer.
						LinearLayout llListLayout = new LinearLayout(this);
						llListLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						llListLayout.Orientation = Orientation.Horizontal;
						llControls.AddView(llListLayout);

						//add label for fields
						var tvListLabel = new TextView(this);

						var tvListText = new SpannableString(question.Text);
						if (question.Mandatory)
							tvListText.SetSpan(new UnderlineSpan(), 0, tvListText.Length(), SpanTypes.Composing);

						tvListLabel.Id = LabelBaseID + (int)surveyQuestionID;
						tvListLabel.SetText(tvListText, TextView.BufferType.Normal);
						LinearLayout.LayoutParams paramsListLabel = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
						paramsListLabel.SetMargins(0, (int)(-7 * Resources.DisplayMetrics.Density), 0, (int)(5 * Resources.DisplayMetrics.Density));
						tvListLabel.LayoutParameters = paramsListLabel;
						tvListLabel.MMSetTextAppearance(this);
						llListLayout.AddView(tvListLabel);

						//add spinner
						var svListControl = new Spinner(this);
						svListControl.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
						svListControl.Id = ControlBaseID + (int)surveyQuestionID;
						svListControl.FocusChange += control_FocusChange;

						//fill adapter
						var listItems = question.ListObjects.Select(d => d.Text).ToList();
						//Add default option
						listItems.Insert(0, "");
						// The adapter lists the texts shifted by one because of the blank entry.
						// spinner_ItemSelected maps a position back to the list object whose Index
						// equals it.
						svListControl.Adapter = new ArrayAdapter<String>(this, Android.Resource.Layout.SimpleListItem1, listItems);

						//set its default value and value
						int defaultValue = 0;
						// IndexOf finds the default text for a new survey, or the saved FieldValue
						// otherwise; both are compared as exact strings. The try leaves position 0
						// if the lookup throws.
						try
						{
							if (hadToCreateHeader)
								defaultValue = listItems.IndexOf(question.DefaultValue);
							else
								defaultValue = listItems.IndexOf(TransactionMangoSurveyQuestion.FieldValue);
						}
						catch { }

						svListControl.SetSelection(defaultValue);

						// Selecting an item recomputes totals only when this question writes a
						// report variable.
						if (!string.IsNullOrWhiteSpace(question.WriteMangoSurveyReportVariable))
							svListControl.ItemSelected += delegate (object sender, AdapterView.ItemSelectedEventArgs e)
							{
								this.UpdateReportVariables((int)surveyQuestionID);
							};

						//hookup event for when it is changed to save the new value while the activity is open.
						new TrackChanges(ref TransactionMangoSurveyQuestion, ref svListControl);

						//add it to the view
						llListLayout.AddView(svListControl);
						break;
					#endregion

					#region Matrix
					// Adds a header row, then one row per matrix item, each holding a label and a
					// five-star rating bar. The answer string keeps one digit per row.
					case MangoSurveyQuestionType.Matrix:
						//For matrices save results as a string in the format of "10101011". 
						//Each digit is a result for an item

						var matrixItems = question.MatrixItems.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
						// Counts the rows built so far. This count, not matrixItem.Index, is the
						// character position in FieldValue that each row reads and writes.
						int lastRatingValue = 0;

						LinearLayout llMatrixHeaderLayout = new LinearLayout(this);
						llMatrixHeaderLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						llMatrixHeaderLayout.Orientation = Orientation.Horizontal;
						llMatrixHeaderLayout.SetPadding(0, 20, 0, 20);
						llControls.AddView(llMatrixHeaderLayout);

						var tvMatrixHeaderLabel = new TextView(this);
						var tvMatrixHeaderText = new SpannableString(question.Text);
						if (question.Mandatory)
							tvMatrixHeaderText.SetSpan(new UnderlineSpan(), 0, tvMatrixHeaderText.Length(), SpanTypes.Composing);
						tvMatrixHeaderLabel.Id = LabelBaseID + (int)surveyQuestionID; //ID is sequence so it will always match postion when looping it
						tvMatrixHeaderLabel.SetText(tvMatrixHeaderText, TextView.BufferType.Normal);
						var paramsMatrixHeaderLabel = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
						paramsMatrixHeaderLabel.SetMargins(0, (int)(-7 * Resources.DisplayMetrics.Density), 0, (int)(5 * Resources.DisplayMetrics.Density));
						tvMatrixHeaderLabel.LayoutParameters = paramsMatrixHeaderLabel;
						tvMatrixHeaderLabel.MMSetTextAppearance(this,  Resource.Style.Theme_HeavyText);
						llMatrixHeaderLayout.AddView(tvMatrixHeaderLabel);

						//Create a row for each item, consisting of a label and rating bar
						foreach (var matrixItem in question.MatrixList)
						{
							LinearLayout llMatrixLayout = new LinearLayout(this);
							llMatrixLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
							llMatrixLayout.Orientation = Orientation.Horizontal;
							llMatrixLayout.SetPadding(0, 20, 0, 20);
							llControls.AddView(llMatrixLayout);

							var tvMatrixLabel = new TextView(this);
							var tvMatrixText = new SpannableString(matrixItem.Text);
							if (question.Mandatory)
								tvMatrixText.SetSpan(new UnderlineSpan(), 0, tvMatrixText.Length(), SpanTypes.Composing);
							// Matrix IDs multiply the base ID by 10 and add the item index.
							// Question 42, item 3 gets label 200423 and rating bar 100423, and
							// UpdateReportVariables rebuilds the rating bar ID the same way.
							tvMatrixLabel.Id = 10 * (LabelBaseID + (int)surveyQuestionID) + matrixItem.Index; //ID is sequence so it will always match postion when looping it
							tvMatrixLabel.SetText(tvMatrixText, TextView.BufferType.Normal);
							var paramsMatrixLabel = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
							paramsMatrixLabel.SetMargins(0, (int)(-7 * Resources.DisplayMetrics.Density), 0, (int)(5 * Resources.DisplayMetrics.Density));
							tvMatrixLabel.LayoutParameters = paramsMatrixLabel;
							tvMatrixLabel.MMSetTextAppearance(this);
							llMatrixLayout.AddView(tvMatrixLabel);

							LinearLayout llMatrixRatingLayout = new LinearLayout(this);
							llMatrixRatingLayout.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f) { Gravity = GravityFlags.Right };
							llMatrixRatingLayout.Orientation = Orientation.Vertical;
							llMatrixLayout.AddView(llMatrixRatingLayout);

							var matrixRatingControl = new RatingBar(this, null, Android.Resource.Attribute.RatingBarStyle);
							matrixRatingControl.LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent) { Gravity = GravityFlags.Right };
							matrixRatingControl.Id = 10 * (ControlBaseID + (int)surveyQuestionID) + matrixItem.Index;
							matrixRatingControl.NumStars = 5;
							// Whole stars only, so a rating is 0 to 5 and its text fits the
							// one-character slot.
							matrixRatingControl.StepSize = (float)1;
							matrixRatingControl.IsIndicator = false;
							matrixRatingControl.ScaleX = 0.8F;
							// The starting rating comes next. It is the digit at this row's
							// position in FieldValue, so with 0403 the second row shows 4 stars; a
							// missing or non-numeric character leaves 0 stars.
							matrixRatingControl.ScaleY = 0.8F;
							//defaultValues aren't seem to be needed by no default will end up being 0
							float defaultStars;

							//set its default value and value
							if (TransactionMangoSurveyQuestion.FieldValue != null && TransactionMangoSurveyQuestion.FieldValue.Length > lastRatingValue)
								if (float.TryParse(TransactionMangoSurveyQuestion.FieldValue.Substring(lastRatingValue, 1), out defaultStars))
									matrixRatingControl.Rating = defaultStars;

							//hookup event for when it is changed to save the new value while the activity is open.
							new TrackChanges(ref TransactionMangoSurveyQuestion, ref matrixRatingControl, lastRatingValue);

							// Ratings on a question that writes a report variable also recompute
							// the totals.
							if (!string.IsNullOrWhiteSpace(question.WriteMangoSurveyReportVariable))
								matrixRatingControl.RatingBarChange += new EventHandler<RatingBar.RatingBarChangeEventArgs>(delegate (object sender, RatingBar.RatingBarChangeEventArgs e)
								{
									//If its an active report variable then it neeeds to be computed
									this.UpdateReportVariables((int)surveyQuestionID);
								});
							llMatrixRatingLayout.AddView(matrixRatingControl);
							// Moves to the next character for the next row. Rows past the end of
							// FieldValue skip the read above and start at 0.
							lastRatingValue++;
						}
						break;
					#endregion

					#region Category (just a heading placeholder)
					// A heading only. It takes no input, so its answer is dropped below and is
					// never validated or saved.
					case MangoSurveyQuestionType.CategoryHeading:
						TextView categoryHeadingLabel = new TextView(this);
						var categoryHeadingText = new SpannableString(question.Text);
						if (question.Mandatory)
							categoryHeadingText.SetSpan(new UnderlineSpan(), 0, categoryHeadingText.Length(), SpanTypes.Composing);
						categoryHeadingLabel.Id = LabelBaseID + (int)surveyQuestionID; //ID is sequence so it will always match postion when looping it
						categoryHeadingLabel.SetText(categoryHeadingText, TextView.BufferType.Normal);
						LinearLayout.LayoutParams paramsCategoryHeading = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						paramsCategoryHeading.SetMargins(0, (int)(-7 * Resources.DisplayMetrics.Density), 0, (int)(5 * Resources.DisplayMetrics.Density));
						categoryHeadingLabel.LayoutParameters = paramsCategoryHeading;
						int resourceId = 0;
						//Depending upon how deep it is nested apply a different heading style
						if (maxDepth <= 4)
						{
							// With at most four levels, the deepest sub-header gets the heaviest
							// style. For maxDepth 2: SubHeaderDepth 2 gives depth 0, heavy; 1
							// gives medium-heavy; 0 gives medium.
							var depth = maxDepth - question.SubHeaderDepth;
							switch (depth)
							{
								case 0:
									resourceId = Resource.Style.Theme_HeavyText;
									break;
								case 1:
									resourceId = Resource.Style.Theme_MediumHeavyText;
									break;
								case 2:
									resourceId = Resource.Style.Theme_MediumText;
									break;
								default:
									resourceId = Resource.Style.Theme_LightText;
									break;
							}
						}
						else
						{
							// Past four levels, the style follows SubHeaderDepth directly: 0 is
							// light, 1 medium, 2 medium-heavy, and 3 or more heavy.
							switch (question.SubHeaderDepth)
							{
								case 0:
									resourceId = Resource.Style.Theme_LightText;
									break;
								case 1:
									resourceId = Resource.Style.Theme_MediumText;
									break;
								case 2:
									resourceId = Resource.Style.Theme_MediumHeavyText;
									break;
								default:
									resourceId = Resource.Style.Theme_HeavyText;
									break;
							}
						}
						// Falls back to the heavy style if no style resource was chosen.
						categoryHeadingLabel.MMSetTextAppearance(this, resourceId != 0 ? resourceId : Resource.Style.Theme_HeavyText);
						llControls.AddView(categoryHeadingLabel);
						// Setting the reference to null keeps the heading out of
						// transactionSurveyQuestions.
						TransactionMangoSurveyQuestion = null;
						break;
					#endregion

					#region Date
					case MangoSurveyQuestionType.Date:
						LinearLayout llDateLayout = new LinearLayout(this);
						llDateLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						llDateLayout.Orientation = Orientation.Horizontal;
						llControls.AddView(llDateLayout);

						var tvDateLabel = new TextView(this);

						var tvDateText = new SpannableString(question.Text);
						if (question.Mandatory)
							tvDateText.SetSpan(new UnderlineSpan(), 0, tvDateText.Length(), SpanTypes.Composing);

						tvDateLabel.Id = LabelBaseID + (int)surveyQuestionID; //ID is sequence so it will always match postion when looping it
						tvDateLabel.SetText(tvDateText, TextView.BufferType.Normal);
						LinearLayout.LayoutParams paramsLabel3 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
						paramsLabel3.SetMargins(0, (int)(-7 * Resources.DisplayMetrics.Density), 0, (int)(5 * Resources.DisplayMetrics.Density));
						tvDateLabel.LayoutParameters = paramsLabel3;
						tvDateLabel.MMSetTextAppearance(this);
						llDateLayout.AddView(tvDateLabel);

						//add edit text for descrete units
						var etDateField = new EditText(this);
						etDateField.Text = "";
						etDateField.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
						etDateField.Id = ControlBaseID + (int)surveyQuestionID;
						etDateField.InputType = Android.Text.InputTypes.DatetimeVariationDate;
						// The field cannot take focus, so a tap reaches editDate_Click and its
						// picker instead of opening a keyboard.
						etDateField.Focusable = false;
						etDateField.MMSetTextAppearance(this);
						etDateField.FocusChange += control_FocusChange;
						etDateField.Click += editDate_Click;

						//set its default value and value
						if (hadToCreateHeader && !string.IsNullOrWhiteSpace(question.DefaultValue))
						{
							// For a new survey with a non-blank default, 1 means the route's
							// delivery date and any other value means today. Both are shown and
							// stored in short date form.
							etDateField.Text = question.DefaultValue == "1" ?
								DataAccess.TodaysRouteSettings.DeliveryDate.ToShortDateString() : DateTime.Today.ToShortDateString();
							TransactionMangoSurveyQuestion.FieldValue = etDateField.Text;
						}
						else
							etDateField.Text = TransactionMangoSurveyQuestion.FieldValue;

						//hookup event for when it is changed to save the new value while the activity is open.
						new TrackChanges(ref TransactionMangoSurveyQuestion, ref etDateField);

						//add it to the view
						llDateLayout.AddView(etDateField);

						break;
					#endregion

					#region Signature Box
					case MangoSurveyQuestionType.SignatureBox:
						LinearLayout llSignatureBoxLayout = new LinearLayout(this);
						llSignatureBoxLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						llSignatureBoxLayout.Orientation = Orientation.Horizontal;
						llControls.AddView(llSignatureBoxLayout);

						var tvSignatureBoxLabel = new TextView(this);

						var tvSignatureBoxText = new SpannableString(question.Text);
						if (question.Mandatory)
							tvSignatureBoxText.SetSpan(new UnderlineSpan(), 0, tvSignatureBoxText.Length(), SpanTypes.Composing);

						tvSignatureBoxLabel.Id = LabelBaseID + (int)surveyQuestionID; //ID is sequence so it will always match postion when looping it
						tvSignatureBoxLabel.SetText(tvSignatureBoxText, TextView.BufferType.Normal);
						LinearLayout.LayoutParams paramsLabel4 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
						paramsLabel4.SetMargins(0, (int)(-7 * Resources.DisplayMetrics.Density), 0, (int)(5 * Resources.DisplayMetrics.Density));
						tvSignatureBoxLabel.LayoutParameters = paramsLabel4;
						tvSignatureBoxLabel.MMSetTextAppearance(this);
						llSignatureBoxLayout.AddView(tvSignatureBoxLabel);

						var signatureCaptureView = new SignatureCaptureView(this);
						signatureCaptureView.Id = ControlBaseID + (int)surveyQuestionID;
						signatureCaptureView.FocusChange += control_FocusChange;
						signatureCaptureView.StrokeWidth = 5f;
						signatureCaptureView.DrawSignatureLine = true;
						// Subscribed before TrackChanges, so this handler comes earlier in the
						// view's Touch list.
						signatureCaptureView.Touch += SignatureCaptureView_Touch;

						//hookup event for when it is changed to save the new value while the activity is open.
						new TrackChanges(ref TransactionMangoSurveyQuestion, ref signatureCaptureView);

						// NumericInputMaximum doubles as the size choice for signature boxes.
						// Small and Medium share the label's row at a quarter or half of the
						// screen width and 100 px high; at 1080 px wide that is 270 or 540 px.
						// Large gets its own row at full width and 200 px high. Any other value is
						// drawn as Medium.
						MangoSurveySigantureType signatureType;
						try
						{
							signatureType = (MangoSurveySigantureType)question.NumericInputMaximum;
						}
						catch (Exception ex)
						{
							signatureType = MangoSurveySigantureType.Medium;
						}

						switch (signatureType)
						{
							case MangoSurveySigantureType.Small:
								signatureCaptureView.LayoutParameters = new ViewGroup.LayoutParams(Convert.ToInt32(Resources.DisplayMetrics.WidthPixels * (float).25), 100);
								llSignatureBoxLayout.AddView(signatureCaptureView);
								break;

							case MangoSurveySigantureType.Large:
								signatureCaptureView.LayoutParameters = new ViewGroup.LayoutParams(Resources.DisplayMetrics.WidthPixels, 200);
								LinearLayout llsignatureLayout = new LinearLayout(this);
								llsignatureLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
								llsignatureLayout.Orientation = Orientation.Horizontal;
								llControls.AddView(llsignatureLayout);
								llsignatureLayout.AddView(signatureCaptureView);
								break;

							case MangoSurveySigantureType.Medium:
							default:
								signatureCaptureView.LayoutParameters = new ViewGroup.LayoutParams(Convert.ToInt32(Resources.DisplayMetrics.WidthPixels * (float).5), 100);
								llSignatureBoxLayout.AddView(signatureCaptureView);
								break;
						}

						LinearLayout llButtonLayout = new LinearLayout(this);
						llButtonLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						llButtonLayout.Orientation = Orientation.Horizontal;
						llControls.AddView(llButtonLayout);

						// An empty spacer with weight 2 pushes the Clear button into the right
						// third of the row.
						var requiredLabel = new TextView(this);
						var requiredParams = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 2.0F);

						requiredParams.SetMargins(0, (int)(-7 * Resources.DisplayMetrics.Density), 0, (int)(5 * Resources.DisplayMetrics.Density));
						requiredLabel.LayoutParameters = requiredParams;
						requiredLabel.MMSetTextAppearance(this);
						llButtonLayout.AddView(requiredLabel);

						Button btnClear = new Button(this);
						btnClear.Text = "Clear";
						btnClear.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0F);
						// Clearing only wipes the canvas. The Signature bytes kept by TrackChanges
						// stay as they are until the next stroke ends.
						btnClear.Click += delegate
						{
							signatureCaptureView.ClearCanvas();
						};
						llButtonLayout.AddView(btnClear);
						break;
					#endregion

					#region Auto Complete
					//Auto complete will allow the users to search for things like equipment and others
					//assets when they are going about their process.
					case MangoSurveyQuestionType.AutoComplete:
						// The row layout and the inner label layout get the same
						// LayoutBaseId-based ID. Detail rows from InsertAutoCompleteField go
						// straight into llControls below this row.
						LinearLayout llAutoCompleteLayout = new LinearLayout(this);
						llAutoCompleteLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						llAutoCompleteLayout.Orientation = Orientation.Horizontal;
						llAutoCompleteLayout.Id = LayoutBaseId + (int)surveyQuestionID;
						llControls.AddView(llAutoCompleteLayout);

						LinearLayout llAutoCompleteLabelLayout = new LinearLayout(this);
						llAutoCompleteLabelLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
						llAutoCompleteLabelLayout.Orientation = Orientation.Horizontal;
						llAutoCompleteLabelLayout.Id = LayoutBaseId + (int)surveyQuestionID;
						llAutoCompleteLayout.AddView(llAutoCompleteLabelLayout);

						var tvAutoCompleteLabel = new TextView(this);

						var tvAutoCompleteText = new SpannableString(question.Text);
						if (question.Mandatory)
							tvAutoCompleteText.SetSpan(new UnderlineSpan(), 0, tvAutoCompleteText.Length(), SpanTypes.Composing);

						tvAutoCompleteLabel.Id = LabelBaseID + (int)surveyQuestionID; //ID is sequence so it will always match postion when looping it
						tvAutoCompleteLabel.SetText(tvAutoCompleteText, TextView.BufferType.Normal);
						LinearLayout.LayoutParams paramsLabel5 = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
						paramsLabel5.SetMargins(0, (int)(-7 * Resources.DisplayMetrics.Density), 0, (int)(5 * Resources.DisplayMetrics.Density));
						tvAutoCompleteLabel.LayoutParameters = paramsLabel5;
						tvAutoCompleteLabel.MMSetTextAppearance(this);
						llAutoCompleteLabelLayout.AddView(tvAutoCompleteLabel);

						var autoCompleteTextView = new AutoCompleteTextView(this);
						autoCompleteTextView.Text = "";
						autoCompleteTextView.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
						autoCompleteTextView.Id = ControlBaseID + (int)surveyQuestionID;
						autoCompleteTextView.InputType = Android.Text.InputTypes.TextFlagAutoComplete;
						autoCompleteTextView.MMSetTextAppearance(this); ;
						autoCompleteTextView.Clickable = true;
						// Suggestions start after one typed character.
						autoCompleteTextView.Threshold = 1;
						autoCompleteTextView.FocusChange += control_FocusChange;
						// This handler fills the read-only detail rows on screen. The TrackChanges
						// handler, subscribed afterwards, writes the same values into the answer.
						autoCompleteTextView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(editText_ItemClick);

						// The saved FieldValue is the key used to restore a choice: a RouteId for
						// stops, a serial number for equipment, a product code, or employee
						// initials.
						var fieldId = TransactionMangoSurveyQuestion.FieldValue;
						switch (question.AutocompleteSearchTable)
						{
							case AutocompleteSearchTable.CustomerStop:
								//Load Options
								autoCompleteTextView.Adapter = new CustomerStopAdapter(this, DataAccess.Database.Table<CustomerStop>().ToList());
								//if we already have a route id then use that one
								//otherwise use the one on the stop
								var selectedCustomerStop = !string.IsNullOrWhiteSpace(fieldId) ?
									DataAccess.Database.Table<CustomerStop>().Where(d => d.RouteId == fieldId).FirstOrDefault() : customerStop;
								TransactionMangoSurveyQuestion.FieldValue = selectedCustomerStop != null ? selectedCustomerStop.RouteId : "";

								//store survey data
								if (question.AutocompleteSearchCustomerStopFieldAccountNumber)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsCustomerStop>(AutocompleteSearchFieldsCustomerStop.AccountNumber, TransactionMangoSurveyQuestion, selectedCustomerStop != null ? selectedCustomerStop.AccountNumber : "");
								if (question.AutocompleteSearchCustomerStopFieldDeliveryName)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsCustomerStop>(AutocompleteSearchFieldsCustomerStop.DeliveryName, TransactionMangoSurveyQuestion, selectedCustomerStop != null ? selectedCustomerStop.Name : "");
								if (question.AutocompleteSearchCustomerStopFieldContactName)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsCustomerStop>(AutocompleteSearchFieldsCustomerStop.ContactName, TransactionMangoSurveyQuestion, selectedCustomerStop != null ? selectedCustomerStop.ContactName : "");
								if (question.AutocompleteSearchCustomerStopFieldStopType)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsCustomerStop>(AutocompleteSearchFieldsCustomerStop.StopType, TransactionMangoSurveyQuestion, selectedCustomerStop == null || !selectedCustomerStop.StopTypeId.HasValue ? "" : DataAccess.Database.Table<StopType>().Where(d => d.ID == selectedCustomerStop.StopTypeId.Value).FirstOrDefault().Description);
								//Get the customer for the stop
								if (customerStop != null && question.AutocompleteSearchCustomerAddress)
								{
									var customer = DataAccess.Database.Find<Customer>(customerStop.CustomerID);
									if (customer != null)
									{
										var customerAddress = customer.Address1 + Environment.NewLine;
										if (!string.IsNullOrWhiteSpace(customer.Address2))
											customerAddress += customer.Address2 + Environment.NewLine;
										customerAddress += customer.City + ", " + customer.State + " " + customer.ZIP;
										this.InsertAutoCompleteField<AutocompleteSearchFieldsCustomerStop>(AutocompleteSearchFieldsCustomerStop.CustomerAddress, TransactionMangoSurveyQuestion, customerAddress);
									}
								}
								if (customerStop != null && question.AutocompleteSearchCustomerStopAddress)
								{
									var customerStopAddress = customerStop.Address1 + Environment.NewLine;
									if (!string.IsNullOrWhiteSpace(customerStop.Address2))
										customerStopAddress += customerStop.Address2 + Environment.NewLine;
									customerStopAddress += customerStop.City + ", " + customerStop.State + " " + customerStop.ZIP;
									this.InsertAutoCompleteField<AutocompleteSearchFieldsCustomerStop>(AutocompleteSearchFieldsCustomerStop.StopAddress, TransactionMangoSurveyQuestion, customerStopAddress);
								}
								// The box shows the account number, while FieldValue holds the
								// RouteId.
								autoCompleteTextView.Text = selectedCustomerStop != null ? selectedCustomerStop.AccountNumber : "";
								break;

							case AutocompleteSearchTable.Equipment:
								autoCompleteTextView.Adapter = new EquipmentAdapter(this, equipmentList);

								//if we already have a id then use that one
								Equipment equipment = null;
								// A saved serial number is matched only against the invoice
								// equipment in equipmentList.
								if (!string.IsNullOrWhiteSpace(fieldId))
									equipment = equipmentList.Where(d => d.SerialNumber == fieldId).FirstOrDefault();

								autoCompleteTextView.Text = equipment != null ? equipment.SerialNumber : "";

								if (question.AutocompleteSearchEquipmentFieldSerialNumber)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsEquipment>(AutocompleteSearchFieldsEquipment.SerialNumber, TransactionMangoSurveyQuestion, equipment != null ? equipment.SerialNumber : "");
								if (question.AutocompleteSearchEquipmentFieldAssetCode)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsEquipment>(AutocompleteSearchFieldsEquipment.AssetCode, TransactionMangoSurveyQuestion, equipment != null ? equipment.AssetCode : "");
								if (question.AutocompleteSearchEquipmentFieldType)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsEquipment>(AutocompleteSearchFieldsEquipment.Type, TransactionMangoSurveyQuestion, equipment == null || !equipment.EquipmentTypeID.HasValue ? "" : DataAccess.Database.Table<EquipmentType>().Where(d => d.ID == equipment.EquipmentTypeID.Value).FirstOrDefault().Description);
								if (question.AutocompleteSearchEquipmentFieldStyle)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsEquipment>(AutocompleteSearchFieldsEquipment.Style, TransactionMangoSurveyQuestion, equipment == null || !equipment.EquipmentStyleID.HasValue ? "" : DataAccess.Database.Table<EquipmentStyle>().Where(d => d.ID == equipment.EquipmentStyleID.Value).FirstOrDefault().Description);
								if (question.AutocompleteSearchEquipmentFieldModel)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsEquipment>(AutocompleteSearchFieldsEquipment.Model, TransactionMangoSurveyQuestion, equipment != null ? equipment.Model : "");
								if (question.AutocompleteSearchEquipmentFieldLocation)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsEquipment>(AutocompleteSearchFieldsEquipment.Location, TransactionMangoSurveyQuestion, equipment != null ? equipment.Location : "");
								if (question.AutocompleteSearchEquipmentFieldSerialNumber2)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsEquipment>(AutocompleteSearchFieldsEquipment.SerialNumber2, TransactionMangoSurveyQuestion, equipment != null ? equipment.SerialNumber2 : "");
								if (question.AutocompleteSearchEquipmentFieldStatus)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsEquipment>(AutocompleteSearchFieldsEquipment.Status, TransactionMangoSurveyQuestion, equipment != null ? equipment.Status : "");
								if (question.AutocompleteSearchEquipmentFieldStatusDate)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsEquipment>(AutocompleteSearchFieldsEquipment.StatusDate, TransactionMangoSurveyQuestion, equipment == null || !equipment.StatusDate.HasValue ? "" : equipment.StatusDate.Value.ToShortDateString());
								if (question.AutocompleteSearchEquipmentFieldFirstInstalled)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsEquipment>(AutocompleteSearchFieldsEquipment.FirstInstalled, TransactionMangoSurveyQuestion, equipment == null || !equipment.FirstInstalledDate.HasValue ? "" : equipment.FirstInstalledDate.Value.ToShortDateString());
								break;

							case AutocompleteSearchTable.EquipmentService:
								// No adapter is set for this table. The rows list every service on
								// every customer equipment in the invoice data, one row per
								// enabled detail. The serial number row appears only for equipment
								// that has services.
								foreach (var row in QuickEntryInvoice.Instance.CustomerInvoice.Data)
								{
									foreach (var item in row.CustomerEquipment)
									{
										//if we already have a id then use that one
										equipment = equipmentList.Where(d => d.ID == item.EquipmentID).FirstOrDefault();
										//Serial number is option
										if (question.AutocompleteSearchEquipmentServiceFieldSerialNumber && item.Services.Any())
											this.InsertAutoCompleteField<AutocompleteSearchFieldsEquipmentService>(AutocompleteSearchFieldsEquipmentService.SerialNumber, TransactionMangoSurveyQuestion, equipment != null ? equipment.SerialNumber : "");
										//Services is option
										foreach (var service in item.Services)
										{
											if (question.AutocompleteSearchEquipmentServiceFieldServiceCode)
												this.InsertAutoCompleteField<AutocompleteSearchFieldsEquipmentService>(AutocompleteSearchFieldsEquipmentService.ServiceCode, TransactionMangoSurveyQuestion, service.Code);
											// Fault codes come from FaultList, one per line, when
											// TodaysRouteSettings.IsMango is set; otherwise from
											// the single Fault.
											if (question.AutocompleteSearchEquipmentServiceFieldsFaultCode)
												this.InsertAutoCompleteField<AutocompleteSearchFieldsEquipmentService>(AutocompleteSearchFieldsEquipmentService.FaultCode, TransactionMangoSurveyQuestion, (DataAccess.TodaysRouteSettings.IsMango) ? string.Join(Environment.NewLine, service.FaultList.Select(d => d.Code)) : service.Fault.Code);
											if (question.AutocompleteSearchEquipmentServiceFieldServiceParts)
											{
												// Part codes are joined one per line into a single
												// row.
												string strParts = string.Join(Environment.NewLine, service.PartList.Select(d => d.PartCode));
												this.InsertAutoCompleteField<AutocompleteSearchFieldsEquipmentService>(AutocompleteSearchFieldsEquipmentService.EquipmentParts, TransactionMangoSurveyQuestion, strParts);
											}
										}
									}
								}
								break;

							case AutocompleteSearchTable.Product:
								autoCompleteTextView.Adapter = new ProductAdapter(this, productList);

								//if we already have a id then use that one
								Product product = null;
								// A saved product code is looked up in productList; with none, the
								// box and detail rows start empty.
								if (!string.IsNullOrWhiteSpace(fieldId))
									product = productList.Where(d => d.Code == fieldId).FirstOrDefault();

								autoCompleteTextView.Text = product != null ? product.Code : "";

								if (question.AutocompleteSearchProductFieldCode)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsProduct>(AutocompleteSearchFieldsProduct.Code, TransactionMangoSurveyQuestion, product != null ? product.Code : "");
								if (question.AutocompleteSearchProductFieldDescription)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsProduct>(AutocompleteSearchFieldsProduct.Description, TransactionMangoSurveyQuestion, product != null ? product.Description : "");
								// At load the price row uses RetailPrice's default string. A later
								// pick from the list shows it with a dollar sign, rounded to the
								// branch's price decimals.
								if (question.AutocompleteSearchProductFieldDefaultPrice)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsProduct>(AutocompleteSearchFieldsProduct.DefaultPrice, TransactionMangoSurveyQuestion, product != null ? product.RetailPrice.ToString() : "");
								if (question.AutocompleteSearchProductFieldProductClass)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsProduct>(AutocompleteSearchFieldsProduct.ProductClass, TransactionMangoSurveyQuestion, product != null ? product.ProductClass.Description : "");
								break;

							case AutocompleteSearchTable.Employee:
								autoCompleteTextView.Adapter = new EmployeeAdapter(this, employeeList);

								// A blank answer defaults to the driver's initials from the route
								// settings. FieldValue keeps those initials even when no employee
								// matches them.
								if (string.IsNullOrWhiteSpace(fieldId))
									fieldId = employeeList.Where(d => d.ID == DataAccess.TodaysRouteSettings.DriverEmployeeID).FirstOrDefault().Initials;

								//if we already have a id then use that one
								Employee employee = employeeList.Where(d => d.Initials == fieldId).FirstOrDefault();

								TransactionMangoSurveyQuestion.FieldValue = fieldId;

								if (question.AutocompleteSearchEmployeeFieldInitials)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsEmployee>(AutocompleteSearchFieldsEmployee.Initials, TransactionMangoSurveyQuestion, employee != null ? employee.Initials : "");
								if (question.AutocompleteSearchEmployeeFieldName)
									this.InsertAutoCompleteField<AutocompleteSearchFieldsEmployee>(AutocompleteSearchFieldsEmployee.Name, TransactionMangoSurveyQuestion, employee != null ? employee.Name : "");

								autoCompleteTextView.Text = employee != null ? employee.Initials : "";
								break;
						}

						//hookup event for when it is changed to save the new value while the activity is open.
						new TrackChanges(ref TransactionMangoSurveyQuestion, ref autoCompleteTextView, question);

						llAutoCompleteLabelLayout.AddView(autoCompleteTextView);

						break;
					#endregion
					default:
						TransactionMangoSurveyQuestion = null;
						break;
				}

				// Only question types with an input keep an answer; CategoryHeading and unknown
				// types set it to null above.
				if (TransactionMangoSurveyQuestion != null)
					transactionSurveyQuestions.Add(TransactionMangoSurveyQuestion);
			}
			scrollView.Invalidate();
			// Then pads the bottom of the list by half the screen height, so fields near the end
			// can scroll above the soft keyboard; a screen 1920 px high gives 960 px.
			scrollView.RequestLayout();

			//add space at bottom of bottom for keyboard
			llControls.SetPadding(llControls.PaddingLeft, llControls.PaddingTop, llControls.PaddingRight,
				this.Resources.DisplayMetrics.HeightPixels / 2);
		}

		/// <summary>
		/// Adds one indented, disabled label-and-value row to llControls and stores the value on
		/// the answer under the enum member's integer value. The label is the enum's description
		/// after four spaces. The value view's ID comes from GetAutoCompleteFieldId, so
		/// editText_ItemClick can find it again.
		/// </summary>
		private void InsertAutoCompleteField<TEnum>(TEnum enumValue, TransactionMangoSurveyQuestion transactionSurveyQuestion, string value)
		{
			//add label control for auto complete field
			LinearLayout llAutoCompleteLayout = new LinearLayout(this);
			llAutoCompleteLayout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			llAutoCompleteLayout.Orientation = Orientation.Horizontal;
			llControls.AddView(llAutoCompleteLayout);

			var tvAutoCompleteLabel = new TextView(this);

			var tvAutoCompleteText = new SpannableString(new string(' ', 4) + enumValue.ToDescription<TEnum>());

			// Detail labels reuse the question's label ID; the question's own label was added to
			// llControls before them.
			tvAutoCompleteLabel.Id = LabelBaseID + (int)transactionSurveyQuestion.MangoSurveyQuestionID;
			tvAutoCompleteLabel.SetText(tvAutoCompleteText, TextView.BufferType.Normal);
			LinearLayout.LayoutParams paramsLabel = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
			paramsLabel.SetMargins(0, (int)(-7 * Resources.DisplayMetrics.Density), 0, (int)(5 * Resources.DisplayMetrics.Density));
			tvAutoCompleteLabel.LayoutParameters = paramsLabel;
			tvAutoCompleteLabel.MMSetTextAppearance(this);
			llAutoCompleteLayout.AddView(tvAutoCompleteLabel);

			//add edit text as field
			var autoCompleteTextView = new EditText(this);
			autoCompleteTextView.Text = value;
			autoCompleteTextView.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1.0f);
			autoCompleteTextView.Id = this.GetAutoCompleteFieldId(transactionSurveyQuestion.MangoSurveyQuestionID, Convert.ToInt32(enumValue));
			autoCompleteTextView.MMSetTextAppearance(this); ;
			autoCompleteTextView.FocusChange += control_FocusChange;
			autoCompleteTextView.Enabled = false;
			//Label field description
			llAutoCompleteLayout.AddView(autoCompleteTextView);
			// The stored key is the same integer that went into the view ID, so each screen row
			// matches one stored value.
			transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(enumValue), value);
		}

		/// <summary>
		/// Handles a pick from any auto-complete list. It decodes the question from the view ID and
		/// copies the chosen row's details into the read-only fields. The literal keys 1, 2, 4, 8
		/// and so on must equal the integer values InsertAutoCompleteField used for the matching
		/// enum members, or FindViewById returns no view. Finally the box text is replaced by the
		/// chosen row's display key.
		/// </summary>
		private void editText_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			AutoCompleteTextView autoCompleteTextView = sender as AutoCompleteTextView;
			var surveyQuestion = surveyQuestions.Where(d => d.ID == autoCompleteTextView.Id - ControlBaseID).FirstOrDefault();
			switch (surveyQuestion.AutocompleteSearchTable)
			{
				case AutocompleteSearchTable.CustomerStop:
					// The adapter indexer maps the clicked position to its row.
					var customerStop = ((CustomerStopAdapter)autoCompleteTextView.Adapter)[e.Position];
					if (surveyQuestion != null)
					{
						//store survey data
						if (surveyQuestion.AutocompleteSearchCustomerStopFieldAccountNumber)
							//Account Number
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(1))).Text = customerStop.AccountNumber;
						if (surveyQuestion.AutocompleteSearchCustomerStopFieldDeliveryName)
							//Delivery Name
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(2))).Text = customerStop.Name;
						if (surveyQuestion.AutocompleteSearchCustomerStopFieldContactName)
							//Contact Name
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(4))).Text = customerStop.ContactName;
						if (surveyQuestion.AutocompleteSearchCustomerStopFieldStopType)
							//Stop type
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(8))).Text = customerStop.StopTypeId.HasValue ? DataAccess.Database.Table<StopType>().Where(d => d.ID == customerStop.StopTypeId.Value).FirstOrDefault().Description : "";
					}
					//Account Number
					((TextView)autoCompleteTextView).Text = ((CustomerStopAdapter)autoCompleteTextView.Adapter)[e.Position].AccountNumber;
					break;

				case AutocompleteSearchTable.Equipment:
					// The equipment adapter was built from equipmentList, so only invoice
					// equipment can be picked here.
					Equipment equipment = ((EquipmentAdapter)autoCompleteTextView.Adapter)[e.Position];
					if (surveyQuestion != null)
					{
						//store survey data
						if (surveyQuestion.AutocompleteSearchEquipmentFieldSerialNumber)
							//Serial Number
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(1))).Text = equipment.SerialNumber;
						if (surveyQuestion.AutocompleteSearchEquipmentFieldAssetCode)
							//Asset Code
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(2))).Text = equipment.AssetCode;
						if (surveyQuestion.AutocompleteSearchEquipmentFieldType)
							//Type
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(4))).Text = equipment.EquipmentTypeID.HasValue ? DataAccess.Database.Table<EquipmentType>().Where(d => d.ID == equipment.EquipmentTypeID.Value).FirstOrDefault().Description : "";
						if (surveyQuestion.AutocompleteSearchEquipmentFieldStyle)
							//Style
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(8))).Text = equipment.EquipmentStyleID.HasValue ? DataAccess.Database.Table<EquipmentStyle>().Where(d => d.ID == equipment.EquipmentStyleID.Value).FirstOrDefault().Description : "";
						if (surveyQuestion.AutocompleteSearchEquipmentFieldModel)
							//Model
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(16))).Text = equipment.Model;
						if (surveyQuestion.AutocompleteSearchEquipmentFieldLocation)
							//Location
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(32))).Text = equipment.Location;
						if (surveyQuestion.AutocompleteSearchEquipmentFieldSerialNumber2)
							//Serial Number 2
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(64))).Text = equipment.SerialNumber2;
						if (surveyQuestion.AutocompleteSearchEquipmentFieldStatus)
							//Status
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(128))).Text = equipment.Status;
						if (surveyQuestion.AutocompleteSearchEquipmentFieldStatusDate)
							//Status date	
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(256))).Text = equipment.StatusDate.HasValue ? equipment.StatusDate.Value.ToShortDateString() : "";
						if (surveyQuestion.AutocompleteSearchEquipmentFieldFirstInstalled)
							// First Installed
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(512))).Text = equipment.FirstInstalledDate.HasValue ? equipment.FirstInstalledDate.Value.ToShortDateString() : "";
					}
					//Serial number to display
					((TextView)autoCompleteTextView).Text = ((EquipmentAdapter)autoCompleteTextView.Adapter)[e.Position].SerialNumber;
					break;

				case AutocompleteSearchTable.Product:
					Product product = ((ProductAdapter)autoCompleteTextView.Adapter)[e.Position];
					if (surveyQuestion != null)
					{
						//store survey data
						if (surveyQuestion.AutocompleteSearchProductFieldCode)
							//Code
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(1))).Text = product.Code;
						if (surveyQuestion.AutocompleteSearchProductFieldDescription)
							//Description
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(2))).Text = product.Description;
						if (surveyQuestion.AutocompleteSearchProductFieldDefaultPrice)
							//Default Price
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(4))).Text = "$" + Math.Round(product.RetailPrice, DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero).ToString();
						if (surveyQuestion.AutocompleteSearchProductFieldProductClass)
							//Product Class
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(8))).Text = product.ProductClass.Description;
					}
					//Product code to display
					((TextView)autoCompleteTextView).Text = ((ProductAdapter)autoCompleteTextView.Adapter)[e.Position].Code;
					break;

				case AutocompleteSearchTable.Employee:
					Employee employee = ((EmployeeAdapter)autoCompleteTextView.Adapter)[e.Position];
					if (surveyQuestion != null)
					{
						//store survey data
						if (surveyQuestion.AutocompleteSearchEmployeeFieldInitials)
							//Initials
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(1))).Text = employee.Initials;
						if (surveyQuestion.AutocompleteSearchEmployeeFieldName)
							//Name
							FindViewById<EditText>(this.GetAutoCompleteFieldId(surveyQuestion.ID, Convert.ToInt32(2))).Text = employee.Name;
					}
					((TextView)autoCompleteTextView).Text = employee.Initials;
					break;
			}
		}

		/// <summary>
		/// Builds a detail field ID as (10000 plus question ID) times 10000 plus the value, so
		/// question 42 with value 4 gives 100420004. Values below 10000 keep the IDs of one
		/// question distinct.
		/// </summary>
		private int GetAutoCompleteFieldId(long surveyQuestionId, int enumValue)
		{
			return (ControlBaseID + (int)surveyQuestionId) * ControlBaseID + enumValue;
		}

		/// <summary>
		/// Recomputes the report variable written by the modified question, then refreshes every
		/// field that reads it. The total is rebuilt from the current state of the views of all
		/// questions writing that variable, not from saved answers. MaxTotal collects the best
		/// possible score next to it.
		/// </summary>
		private void UpdateReportVariables(int modifiedQuestionId)
		{
			// Finds the variable whose name is the modified question's
			// WriteMangoSurveyReportVariable.
			var reportVariable = surveyHeader.MangoSurveyReportVariableList.Where(d => d.Name == surveyQuestions.Where(dt => dt.ID == modifiedQuestionId).Select(dt => dt.WriteMangoSurveyReportVariable).FirstOrDefault()).FirstOrDefault();
			var questionsToSum = surveyQuestions.Where(d => d.WriteMangoSurveyReportVariable == reportVariable.Name).ToList();
			// Both totals are reset first, so each call recounts from the views and repeated calls
			// do not add up twice.
			reportVariable.Total = 0;
			reportVariable.MaxTotal = 0;
			foreach (var questionToSum in questionsToSum)
			{
				switch (questionToSum.QuestionType)
				{
					#region List
					case MangoSurveyQuestionType.List:
						var spinner = FindViewById<Spinner>(ControlBaseID + (int)questionToSum.ID);
						if (spinner != null)
						{
							// The selected position is matched to a list object's Index. Only
							// objects flagged IncludeInTotal add their Value, and the maximum is
							// the largest such Value in the question; values 0, 5 and 10 with 5
							// selected give Total 5 and MaxTotal 10.
							var listItem = questionToSum.ListObjects.Where(d => d.Index == spinner.SelectedItemPosition).FirstOrDefault();
							if (listItem != null && listItem.IncludeInTotal)
							{
								reportVariable.Total += listItem.Value;
								reportVariable.MaxTotal += questionToSum.ListObjects.Where(d => d.IncludeInTotal).Max(d => d.Value);
							}
						}
						break;
					#endregion

					#region Text
					case MangoSurveyQuestionType.Numeric:
						var etNumericField = FindViewById<EditText>(ControlBaseID + (int)questionToSum.ID);
						if (etNumericField != null)
						{
							try
							{
								// Blank or non-numeric text adds nothing to the total, but
								// NumericInputMaximum still adds to the maximum.
								reportVariable.Total += Convert.ToDecimal(etNumericField.Text);
							}
							catch { }
							reportVariable.MaxTotal += questionToSum.NumericInputMaximum;
						}
						break;
					#endregion

					#region Matrix
					case MangoSurveyQuestionType.Matrix:
						foreach (var matrixListItem in questionToSum.MatrixList)
						{
							// Each rating adds its stars to the total and NumStars, 5, to the
							// maximum; two items at 4 and 2 stars give 6 of 10.
							var matrixRatingBar = FindViewById<RatingBar>(10 * (ControlBaseID + (int)questionToSum.ID) + matrixListItem.Index);
							if (matrixRatingBar != null)
							{
								try
								{
									reportVariable.Total += Convert.ToDecimal(matrixRatingBar.Rating);
								}
								catch { }
								reportVariable.MaxTotal += matrixRatingBar.NumStars;
							}
						}
						break;
						#endregion
				}
			}
			// Fields that read this variable are recomputed. Each can read several variables, so
			// the values of all of them are gathered.
			var questionsToCompute = surveyQuestions.Where(d => d.ReadMangoSurveyReportVariableList.Contains(reportVariable.Name)).ToList();
			foreach (var question in questionsToCompute)
			{
				var etReportVariableField = FindViewById<EditText>(ControlBaseID + (int)question.ID);
				if (etReportVariableField != null)
				{
					var variableValues = surveyHeader.MangoSurveyReportVariableList.Where(d => question.ReadMangoSurveyReportVariableList.Contains(d.Name)).ToList();
					switch (question.CalculationType)
					{
						#region AVERAGE
						case CalculationType.Average:
							// The mean of the totals; totals 6 and 9 show 7.5.
							etReportVariableField.Text = variableValues.Average(d => d.Total).ToString();
							break;
						#endregion

						#region CUSTOM
						case CalculationType.Custom:
							// Each variable becomes a named value in the Syncfusion calculation
							// engine. The formula, given a leading = when it has none, is stored
							// under result and read back as its evaluated text.
							CalcQuickBase CalcEngineStd = new CalcQuickBase();
							foreach (var variable in variableValues)
							{
								CalcEngineStd[variable.Name] = variable.Total.ToString();
							}
							string de2;
							if (!question.CustomCalculation.StartsWith("="))
								de2 = "=";
							else
								de2 = "";
							string exp2 = de2 + question.CustomCalculation;
							CalcEngineStd["result"] = exp2;
							etReportVariableField.Text = CalcEngineStd["result"];

							break;
						#endregion

						#region SUM
						case CalculationType.Sum:
						default:
							decimal Total = variableValues.Sum(d => d.Total);
							decimal MaxTotal = variableValues.Sum(d => d.MaxTotal);
							// Shows the summed Total over the summed MaxTotal, for example 9/15.
							// With MaxTotal 0, only the total is shown.
							etReportVariableField.Text = Total.ToString() + (MaxTotal > 0 ? "/" + MaxTotal.ToString() : "");
							break;
							#endregion
					}
				}
			}
		}

		//RAWR! if only android was consistent so it wasn't a pain to adjust things and integrate scrolling
		//with an actual control that controls the image on signature capture view
		private void SignatureCaptureView_Touch(object sender, View.TouchEventArgs e)
		{
			// Forwards every touch to the view. On Down, the scroll view is told not to take the
			// gesture, so drawing does not scroll the form. On Up, control goes back to the scroll
			// view, and a red label turns black once ValidateSignature passes.
			SignatureCaptureView signatureCaptureView = sender as SignatureCaptureView;

			switch (e.Event.Action)
			{
				case MotionEventActions.Down:
					scrollView.RequestDisallowInterceptTouchEvent(true);
					signatureCaptureView.OnTouchEvent(e.Event);
					break;

				case MotionEventActions.Up:
					signatureCaptureView.OnTouchEvent(e.Event);
					scrollView.RequestDisallowInterceptTouchEvent(false);
					var surveyQuestionId = signatureCaptureView.Id - ControlBaseID;
					if (this.ValidateSignature(signatureCaptureView))
					{
						var TextViewLabel = FindViewById<TextView>(LabelBaseID + surveyQuestionId);
						if (TextViewLabel.CurrentTextColor == Android.Graphics.Color.Red.ToArgb())
							TextViewLabel.SetTextColor(Android.Graphics.Color.Black);
					}
					break;

				default:
					signatureCaptureView.OnTouchEvent(e.Event);
					break;
			}
		}

		/// <summary>
		/// Opens a date picker set to the field's date, or today when the text does not parse. The
		/// chosen date is written as short date text, which fires the TrackChanges TextChanged
		/// handler so the answer follows, and a red label turns back to black.
		/// </summary>
		private void editDate_Click(object sender, EventArgs e)
		{
			DateTime dateEntered;
			EditText editText = sender as EditText;
			if (!DateTime.TryParse(editText.Text, out dateEntered))
				dateEntered = DateTime.Today;

			DatePickerFragment datePickupFragment = DatePickerFragment.NewInstance(dateEntered, delegate (DateTime time)
			{
				dateEntered = time;
				editText.Text = dateEntered.ToShortDateString();
				var TextViewLabel = FindViewById<TextView>(LabelBaseID + (editText.Id - ControlBaseID));
				if (TextViewLabel.CurrentTextColor == Android.Graphics.Color.Red.ToArgb())
					TextViewLabel.SetTextColor(Android.Graphics.Color.Black);
			});
			datePickupFragment.ShowsDialog = true;
			datePickupFragment.Show(FragmentManager, DatePickerFragment.TAG);
		}

		#region Focus Events
		/// <summary>
		/// On losing focus, reads the question from the database and its answer from
		/// transactionSurveyQuestions, and turns a red check box or label black once the answer is
		/// valid. A Numeric answer outside its range keeps its red colour. On gaining focus, a view
		/// whose exact type is AutoCompleteTextView shows its suggestions again.
		/// </summary>
		private void control_FocusChange(object sender, View.FocusChangeEventArgs e)
		{
			if (!e.HasFocus)
			{
				View view = sender as View;
				var questionId = view.Id - ControlBaseID;
				//validate if the question wasn't mandatory reset mandatory text to black
				var question = DataAccess.Database.Table<MangoSurveyQuestion>().Where(find => find.ID == questionId).FirstOrDefault();
				var transactionSurveyQuestion = transactionSurveyQuestions.Where(d => d.MangoSurveyQuestionID == questionId).FirstOrDefault();
				if (this.ValidateMandatoryControl(transactionSurveyQuestion, question))
				{
					if (question.QuestionType == MangoSurveyQuestionType.YesNo)
					{
						if (((CheckBox)view).CurrentTextColor == Android.Graphics.Color.Red.ToArgb())
							((CheckBox)view).SetTextColor(Android.Graphics.Color.Black);
					}
					else {
						//validate text is whitin range, warn if its not but still allow it. 
						if (question.QuestionType == MangoSurveyQuestionType.Numeric && !this.ValidateNumericRange(transactionSurveyQuestion, question))
							return;

						TextView label = FindViewById<TextView>(LabelBaseID + questionId);
						if (label.CurrentTextColor == Android.Graphics.Color.Red.ToArgb())
							label.SetTextColor(Android.Graphics.Color.Black);
					}
				}
			}
			else if (sender.GetType() == typeof(AutoCompleteTextView))
			{
				//If user gives to the auto select card just show the drop down again
				((AutoCompleteTextView)sender).ShowDropDown();
			}
		}
		#endregion

		#region continue
		/// <summary>
		/// Returns false only for a mandatory question with no answer. Non-mandatory questions, a
		/// null question and unlisted types such as Matrix pass. YesNo needs FieldValue to parse to
		/// a non-zero number, List needs the spinner past its blank entry, the text-like types need
		/// a non-empty FieldValue, and signatures go through ValidateSignature.
		/// </summary>
		private bool ValidateMandatoryControl(TransactionMangoSurveyQuestion transactionSurveyQuestion, MangoSurveyQuestion question)
		{
			var isValid = true;
			switch (transactionSurveyQuestion.QuestionType)
			{
				case MangoSurveyQuestionType.YesNo:
					var mandatoryCheckBoxValue = 0;
					try
					{
						// 1 gives 1; a value that does not convert leaves 0, which counts as
						// unanswered.
						mandatoryCheckBoxValue = Convert.ToInt32(transactionSurveyQuestion.FieldValue);
					}
					catch { }
					//Validate only if the question was mandatory, says 0, then it yes/no wasn't completed
					if (question != null && question.Mandatory && mandatoryCheckBoxValue == 0)
						isValid = false;
					break;

				case MangoSurveyQuestionType.List:
					//Validate only if the question was mandatory, says 0, then the list wasn't completed
					if (question != null && question.Mandatory)
					{
						var spinner = FindViewById<Spinner>(ControlBaseID + (int)question.ID);
						isValid = spinner.SelectedItemPosition > 0;
					}
					break;

				case MangoSurveyQuestionType.Numeric:
				case MangoSurveyQuestionType.Text:
				case MangoSurveyQuestionType.Date:
				case MangoSurveyQuestionType.AutoComplete:
					//if the edit text that needed to be filled in was mandatory
					if (question != null && question.Mandatory)
						if (transactionSurveyQuestion.FieldValue.Length == 0)
							isValid = false;
					break;

				case MangoSurveyQuestionType.SignatureBox:
					//Validate only if the question was mandatory
					if (question != null && question.Mandatory)
					{
						var signatureCaptureView = FindViewById<SignatureCaptureView>(ControlBaseID + (int)question.ID);
						isValid = this.ValidateSignature(signatureCaptureView);
					}
					break;
			}
			return isValid;
		}

		/// <summary>
		/// Counts inked pixels on a copy scaled to 82 px high and accepts the signature once 250
		/// are found. A pixel counts when it is not fully transparent and not pure white. A 600 by
		/// 100 canvas scales by 0.82 to 492 by 82, about 40,000 pixels, of which 250 must be ink.
		/// </summary>
		private bool ValidateSignature(SignatureCaptureView signatureCaptureView)
		{
			var isValid = true;
			//resize image to 82 pixel tall, rather than try to find the aspect the bounding box its in will ensure there will be ample data
			decimal modifyScale = 82 / (decimal)(signatureCaptureView.CanvasBitmap.Height);
			var image = Android.Graphics.Bitmap.CreateScaledBitmap(signatureCaptureView.CanvasBitmap, (int)((decimal)signatureCaptureView.CanvasBitmap.Width * modifyScale), (int)((decimal)signatureCaptureView.CanvasBitmap.Height * modifyScale), true);

			int minNonTransparentPixels = 250;
			int nonTransparentPixels = 0;
			for (int x = 0; x < image.Width; x++)
			{
				for (int y = 0; y < image.Height; y++)
				{
					var pixel = new Android.Graphics.Color(image.GetPixel(x, y));
					if (pixel.A > 0)
					{
						//found pixel with some transparency
						if (pixel.R < 255 || pixel.G < 255 || pixel.B < 255)
						{
							//found the color of the ink most likley
							nonTransparentPixels++;
							// The break leaves only the current column. Counting may go on in
							// later columns, which cannot turn a passing result into a failing
							// one.
							if (nonTransparentPixels >= minNonTransparentPixels) {
								//could just return true here just did this to save some typeing
								break;
							}
						}
					}
				}
			}
			if (nonTransparentPixels < minNonTransparentPixels)
				isValid = false;
			return isValid;
		}

		/// <summary>
		/// Parses FieldValue as a decimal, using 0 when it does not parse. Returns false when the
		/// value is above NumericInputMaximum or below NumericInputMinimum; an empty field with a
		/// minimum of 1 fails.
		/// </summary>
		private bool ValidateNumericRange(TransactionMangoSurveyQuestion transactionSurveyQuestion, MangoSurveyQuestion question)
		{
			var isValid = true;
			decimal intValue = 0;
			try
			{
				intValue = Convert.ToDecimal(transactionSurveyQuestion.FieldValue);
			}
			catch { }

			//Validate outside range
			if (question != null && intValue > question.NumericInputMaximum || intValue < question.NumericInputMinimum)
				isValid = false;
			return isValid;
		}

		/// <summary>
		/// Validates every tracked answer, reading each question definition from the database
		/// again. On any failure it shows a dialog, colours failed labels red (the check box itself
		/// for YesNo) and focuses the first failed control. Otherwise it copies the answers onto
		/// the stop's header and SurveyDone asks about printing.
		/// </summary>
		private void btnContinue_Click(object sender, EventArgs e)
		{
			var isInvalid = false;
			var invalidQuestions = new List<MangoSurveyQuestion>();
			//before continueing make sure all questions have values entered in that are mandatory
			foreach (TransactionMangoSurveyQuestion transactionSurveyQuestion in this.transactionSurveyQuestions)
			{
				//get the font question
				var question = DataAccess.Database.Table<MangoSurveyQuestion>().Where(find => find.ID == transactionSurveyQuestion.MangoSurveyQuestionID).FirstOrDefault();
				if (!ValidateMandatoryControl(transactionSurveyQuestion, question))
				{
					isInvalid = true;
					invalidQuestions.Add(question);
					//validate text is whitin range, warn if its not but still allow it. 
					if (question.QuestionType == MangoSurveyQuestionType.Numeric && !this.ValidateNumericRange(transactionSurveyQuestion, question))
					{
						//validate text is whitin range, warn if its not but still allow it. 
						var alertDialog = new AlertDialog.Builder(this).SetMessage(string.Format(GetString(Resource.String.MangoSurveyInvalidNumericMessage), question.Text)).
									SetPositiveButton(Resource.String.bOK, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
									{ return; }).Create();
						alertDialog.Show();
						// An out-of-range Numeric answer among the failures shows its own message.
						// Its field text turns red and takes focus, and the handler ends before
						// the general dialog.
						EditText numericEditText = FindViewById<EditText>(ControlBaseID + (int)question.ID);
						if (numericEditText != null)
						{
							numericEditText.SetTextColor(Android.Graphics.Color.Red);
							numericEditText.RequestFocus();
							return;
						}
					}
				}
			}

			if (isInvalid)
			{
				//warm about things that need to be filled in.
				var alertDialog = new AlertDialog.Builder(this).SetMessage(Resource.String.MangoSurveyInvalidMessage).
										SetPositiveButton(Resource.String.bOK, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
										{ return; }).Create();
				alertDialog.Show();
				//labels
				if (invalidQuestions.Count > 0)
				{
					foreach (MangoSurveyQuestion question in invalidQuestions)
					{
						if (question.QuestionType == MangoSurveyQuestionType.YesNo)
						{
							CheckBox invalidCheckBox = FindViewById<CheckBox>(ControlBaseID + (int)question.ID);
							if (invalidCheckBox != null)
								invalidCheckBox.SetTextColor(Android.Graphics.Color.Red);
						}
						else
						{
							TextView invalidLabel = FindViewById<TextView>(LabelBaseID + (int)question.ID);
							if (invalidLabel != null)
								invalidLabel.SetTextColor(Android.Graphics.Color.Red);
						}
					}
					//focus
					var invalidView = FindViewById(ControlBaseID + (int)invalidQuestions[0].ID);
					if (invalidView != null)
						invalidView.RequestFocus();
				}
			}
			else
			{
				MangoSurveyHeader header = DataAccess.Database.Table<MangoSurveyHeader>().Where(find => find.ID == this.surveyHeaderID).FirstOrDefault();
				// OnCreate adds a header when none exists, so the second branch is the usual path;
				// the first rebuilds the header if it is no longer on the stop.
				var transactionSurveyHeader = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.MangoSurveys.FirstOrDefault(d => d.MangoSurveyHeaderID == this.surveyHeaderID);
				if (transactionSurveyHeader == null)
				{
					//If not create a new one
					transactionSurveyHeader = new TransactionMangoSurveyHeader();

					transactionSurveyHeader.HeaderKey = header.HeaderKey;
					transactionSurveyHeader.Code = header.Code;
					transactionSurveyHeader.MangoSurveyHeaderID = this.surveyHeaderID;
					transactionSurveyHeader.RouteId = this.routeID;
					transactionSurveyHeader.Completed = DateHelper.CurrentTime;
					QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.MangoSurveys.Add(transactionSurveyHeader);
				}
				else
					transactionSurveyHeader.Completed = DateHelper.CurrentTime;
				// Replaces the saved answers with the tracked list, which holds one object per
				// input question, including ones first loaded from this header.
				transactionSurveyHeader.TransactionMangoSurveyQuestions.Clear();
				transactionSurveyHeader.TransactionMangoSurveyQuestions.AddRange(this.transactionSurveyQuestions);
				// Marks the header as kept, so leaving through the back button no longer removes
				// it.
				hadToCreateHeader = false;
				this.SurveyDone();
			}
		}

		/// <summary>
		/// A result for request code btnBottomButton with Ok leads to the same print prompt as a
		/// successful Continue.
		/// </summary>
		protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			if (requestCode == Resource.Id.btnBottomButton && resultCode == Result.Ok)
			{
				SurveyDone();
			}
		}

		/// <summary>
		/// Asks whether to print. Yes prints this survey through PrintMangoSurvey and No skips
		/// printing; both then finish the activity with Result.Ok.
		/// </summary>
		private void SurveyDone()
		{
			//show the mango survey to the user, and show options.
			var alertDialog = new AlertDialog.Builder(this).SetMessage(Resource.String.PrintSurveyPrompt).
				   SetPositiveButton(Resource.String.Yes, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
				   {
					   #region Print
					   //init print, need to pass which survey needs to be printed
					   PrintMangoSurvey printMangoSurvey = new PrintMangoSurvey();
					   printMangoSurvey.MangoSurveyHeaderId = this.surveyHeaderID;

					   printMangoSurvey.InitializePrint(this);
					   //Then come back and finish activity
					   SetResult(Result.Ok);
					   this.Finish();
					   #endregion
				   }).SetNegativeButton(Resource.String.No, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
				   {
					   //back to caller
					   SetResult(Result.Ok);
					   this.Finish();
				   }).Create();
			alertDialog.Show();
		}
		#endregion

		#region Back

		/// <summary>
		/// Leaving needs confirmation. On Yes, a header created during this visit and not yet saved
		/// is taken off the stop. A header that existed before stays, together with any answer
		/// objects the controls have already changed.
		/// </summary>
		public override void OnBackPressed()
		{
			//if no save was preformed warn user they will no longer be able to print out the survey if they leave
			var alertDialog = new AlertDialog.Builder(this).SetMessage(Resource.String.MangoSurveyConfirmLeaveMessage).
					  SetPositiveButton(Resource.String.Yes, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
					  {
						  if (hadToCreateHeader)
						  {
							  var createdHeader = QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.MangoSurveys.FirstOrDefault(d => d.MangoSurveyHeaderID == surveyHeaderID);
							  if (createdHeader != null)
								  QuickEntryInvoice.Instance.CustomerInvoice.CurrentStop.MangoSurveys.Remove(createdHeader);
						  }
						  Finish();
					  }).SetNegativeButton(Resource.String.No, delegate (object alertDialogSender, DialogClickEventArgs alertDialogEventArgs)
					  {
						  return;
					  }).Create();
			alertDialog.Show();
		}
		#endregion

		#region TrackChanges
		/// <summary>
		/// Simple inner class that add/updates changes made using listeners when created.
		/// </summary>
		public class TrackChanges
		{
			/// <summary>
			/// The answer every handler writes into. The same object sits in the activity's
			/// transactionSurveyQuestions, so changes appear there at once.
			/// </summary>
			private TransactionMangoSurveyQuestion transactionSurveyQuestion;

			/// <summary>
			/// Set only for auto-complete; chooses the table and the detail fields to record.
			/// </summary>
			private MangoSurveyQuestion question;

			private AutoCompleteTextView autoCompleteTextView;

			private RatingBar ratingBar;

			private CheckBox checkBox;

			private EditText editText;

			private Spinner spinner;

			private DatePicker datePicker;

			private SignatureCaptureView signatureCaptureView;

			/// <summary>
			/// Character index in the matrix answer string that this rating bar owns.
			/// </summary>
			private int position;

			/// <summary>
			/// Each constructor stores the answer and the control and subscribes one handler; the
			/// ref parameters are only read. The control's event holds the handler and so keeps the
			/// instance reachable, which is why callers discard it.
			/// </summary>
			public TrackChanges(ref TransactionMangoSurveyQuestion transactionSurveyQuestion, ref RatingBar ratingBar, int position)
			{
				this.transactionSurveyQuestion = transactionSurveyQuestion;
				this.ratingBar = ratingBar;
				this.ratingBar.RatingBarChange += new EventHandler<RatingBar.RatingBarChangeEventArgs>(this.ratingBar_Change);
				this.position = position;
			}

			public TrackChanges(ref TransactionMangoSurveyQuestion transactionSurveyQuestion, ref CheckBox checkBox)
			{
				this.transactionSurveyQuestion = transactionSurveyQuestion;
				this.checkBox = checkBox;
				this.checkBox.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(this.checkBox_CheckedChange);
			}

			public TrackChanges(ref TransactionMangoSurveyQuestion transactionSurveyQuestion, ref EditText editText)
			{
				this.transactionSurveyQuestion = transactionSurveyQuestion;
				this.editText = editText;
				this.editText.TextChanged += new EventHandler<Android.Text.TextChangedEventArgs>(this.editText_TextChanged);
			}

			public TrackChanges(ref TransactionMangoSurveyQuestion transactionSurveyQuestion, ref AutoCompleteTextView autoCompleteTextView, MangoSurveyQuestion question)
			{
				this.transactionSurveyQuestion = transactionSurveyQuestion;
				this.autoCompleteTextView = autoCompleteTextView;
				this.autoCompleteTextView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(this.autoComplete_ItemClick);
				this.question = question;
			}

			public TrackChanges(ref TransactionMangoSurveyQuestion transactionSurveyQuestion, ref Spinner spinner)
			{
				this.transactionSurveyQuestion = transactionSurveyQuestion;
				this.spinner = spinner;
				this.spinner.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(this.spinner_ItemSelected);
			}

			public TrackChanges(ref TransactionMangoSurveyQuestion transactionSurveyQuestion, ref SignatureCaptureView signatureCaptureView)
			{
				this.transactionSurveyQuestion = transactionSurveyQuestion;
				this.signatureCaptureView = signatureCaptureView;
				this.signatureCaptureView.Touch += new EventHandler<View.TouchEventArgs>(this.signatureCaptureView_Touch);
			}

			/// <summary>
			/// On finger up, stores the whole canvas as PNG bytes scaled to 82 px high; 600 by 100
			/// becomes 492 by 82. The quality of 100 does not matter, since PNG compression is
			/// lossless.
			/// </summary>
			private void signatureCaptureView_Touch(object sender, View.TouchEventArgs e)
			{
				if (e.Event.Action == MotionEventActions.Up)
				{
					//resize image to 82 pixel tall, rather than try to find the aspect the bounding box its in will ensure there will be ample data
					decimal modifyScale = 82 / (decimal)(this.signatureCaptureView.CanvasBitmap.Height);
					var image = Android.Graphics.Bitmap.CreateScaledBitmap(this.signatureCaptureView.CanvasBitmap, (int)((decimal)this.signatureCaptureView.CanvasBitmap.Width * modifyScale), (int)((decimal)this.signatureCaptureView.CanvasBitmap.Height * modifyScale), true);

					using (MemoryStream memory = new MemoryStream())
					{
						image.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, memory);
						this.transactionSurveyQuestion.Signature = memory.ToArray();
					}
				}
			}

			private void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
			{
				// Reads the question again to map the spinner position to a list object by Index.
				// The blank first entry or an unmatched position stores an empty string.
				var find = DataAccess.Database.Table<MangoSurveyQuestion>().Where(d => d.ID == this.transactionSurveyQuestion.MangoSurveyQuestionID).FirstOrDefault();
				var listItem = find.ListObjects.Where(d => d.Index == e.Position).FirstOrDefault();
				this.transactionSurveyQuestion.FieldValue = listItem != null ? listItem.Text : "";
			}

			private void editText_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
			{
				// Stores the full current text after each change, including text set by code such
				// as the date picker or UpdateReportVariables.
				this.transactionSurveyQuestion.FieldValue = e.Text.ToString();
			}

			private void checkBox_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
			{
				// Stores 1 or 0, the same form OnCreate seeds.
				this.transactionSurveyQuestion.FieldValue = e.IsChecked ? "1" : "0";
			}

			private void ratingBar_Change(object sender, RatingBar.RatingBarChangeEventArgs e)
			{
				// Splices the new rating into this bar's character slot. With FieldValue 000,
				// position 1 and 4 stars, the parts are 0, 4 and 0, giving 040. A null FieldValue
				// leaves only the rating.
				var firstString = this.transactionSurveyQuestion.FieldValue != null && position > 0 ? this.transactionSurveyQuestion.FieldValue.Substring(0, position) : "";
				var secondString = this.transactionSurveyQuestion.FieldValue != null && (position + 1) < this.transactionSurveyQuestion.FieldValue.Length ? this.transactionSurveyQuestion.FieldValue.Substring((position + 1)) : "";
				this.transactionSurveyQuestion.FieldValue = firstString + e.Rating.ToString() + secondString;
			}

			private void autoComplete_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
			{
				// Sets FieldValue to the chosen row's key: a RouteId, serial number, product code
				// or initials. Each enabled detail is recorded under the same integer keys that
				// editText_ItemClick uses for the fields on screen.
				switch (this.question.AutocompleteSearchTable)
				{
					case AutocompleteSearchTable.CustomerStop:
						var customerStop = ((CustomerStopAdapter)this.autoCompleteTextView.Adapter)[e.Position];
						this.transactionSurveyQuestion.FieldValue = customerStop != null ? customerStop.RouteId : "";

						//store survey data
						if (this.question.AutocompleteSearchCustomerStopFieldAccountNumber)
							//Account Number
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(1), customerStop != null ? customerStop.AccountNumber : "");
						if (this.question.AutocompleteSearchCustomerStopFieldDeliveryName)
							//Delivery Name
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(2), customerStop != null ? customerStop.Name : "");
						if (this.question.AutocompleteSearchCustomerStopFieldContactName)
							//Contact Name
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(4), customerStop != null ? customerStop.ContactName : "");
						if (this.question.AutocompleteSearchCustomerStopFieldStopType)
							//Stop type
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(8), customerStop == null || !customerStop.StopTypeId.HasValue ? "" : DataAccess.Database.Table<StopType>().Where(d => d.ID == customerStop.StopTypeId.Value).FirstOrDefault().Description);
						break;

					case AutocompleteSearchTable.Equipment:
						Equipment equipment = ((EquipmentAdapter)this.autoCompleteTextView.Adapter)[e.Position];
						this.transactionSurveyQuestion.FieldValue = equipment != null ? equipment.SerialNumber : "";

						//store survey data
						if (this.question.AutocompleteSearchEquipmentFieldSerialNumber)
							//Serial Number
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(1), equipment != null ? equipment.SerialNumber : "");
						if (this.question.AutocompleteSearchEquipmentFieldAssetCode)
							//Asset Code
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(2), equipment != null ? equipment.AssetCode : "");
						if (this.question.AutocompleteSearchEquipmentFieldType)
							//Type
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(4), equipment == null || !equipment.EquipmentTypeID.HasValue ? "" : DataAccess.Database.Table<EquipmentType>().Where(d => d.ID == equipment.EquipmentTypeID.Value).FirstOrDefault().Description);
						if (this.question.AutocompleteSearchEquipmentFieldStyle)
							//Style
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(8), equipment == null || !equipment.EquipmentStyleID.HasValue ? "" : DataAccess.Database.Table<EquipmentStyle>().Where(d => d.ID == equipment.EquipmentStyleID.Value).FirstOrDefault().Description);
						if (this.question.AutocompleteSearchEquipmentFieldModel)
							//Model
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(16), equipment != null ? equipment.Model : "");
						if (this.question.AutocompleteSearchEquipmentFieldLocation)
							//Location
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(32), equipment != null ? equipment.Location : "");
						if (this.question.AutocompleteSearchEquipmentFieldSerialNumber2)
							//Serial Number 2
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(64), equipment != null ? equipment.SerialNumber2 : "");
						if (this.question.AutocompleteSearchEquipmentFieldStatus)
							//Status
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(128), equipment != null ? equipment.Status : "");
						if (this.question.AutocompleteSearchEquipmentFieldStatusDate)
							//Status date	
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(256), equipment == null || !equipment.StatusDate.HasValue ? "" : equipment.StatusDate.Value.ToShortDateString());
						if (this.question.AutocompleteSearchEquipmentFieldFirstInstalled)
							// First Installed
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(512), equipment == null || !equipment.FirstInstalledDate.HasValue ? "" : equipment.FirstInstalledDate.Value.ToShortDateString());
						break;

					case AutocompleteSearchTable.Product:
						Product product = ((ProductAdapter)this.autoCompleteTextView.Adapter)[e.Position];
						this.transactionSurveyQuestion.FieldValue = product != null ? product.Code : "";

						//store survey data
						if (this.question.AutocompleteSearchProductFieldCode)
							//Code
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(1), product != null ? product.Code : "");
						if (this.question.AutocompleteSearchProductFieldDescription)
							//Description
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(2), product != null ? product.Description : "");
						if (this.question.AutocompleteSearchProductFieldDefaultPrice)
							//Default Price
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(4), product != null ? "$" + Math.Round(product.RetailPrice, DataAccess.BranchSettings.PriceDecimals, MidpointRounding.AwayFromZero).ToString() : "");
						if (this.question.AutocompleteSearchProductFieldProductClass)
							//Product Class
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(8), product != null ? product.ProductClass.Description : "");
						break;

					case AutocompleteSearchTable.Employee:
						Employee employee = ((EmployeeAdapter)this.autoCompleteTextView.Adapter)[e.Position];
						this.transactionSurveyQuestion.FieldValue = employee != null ? employee.Initials : "";

						//store survey data
						if (this.question.AutocompleteSearchEmployeeFieldInitials)
							//Initials
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(1), employee != null ? employee.Initials : "");
						if (this.question.AutocompleteSearchEmployeeFieldName)
							//Name
							this.transactionSurveyQuestion.AddUpdateAutoCompleteFieldTransaction(Convert.ToInt32(2), employee != null ? employee.Name : "");
						break;
				}
			}
		}
		#endregion
	}
}
