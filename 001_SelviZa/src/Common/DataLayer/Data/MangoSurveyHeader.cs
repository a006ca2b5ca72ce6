/*
 * Holds a survey definition as a SQLite row and prints a completed survey to a receipt printer.
 * PrintMangoSurvey walks the given questions in list order and matches each one to its answer in
 * the transaction header. Depending on the question type, it prints text answers right-aligned
 * beside the question, star rows for matrix items, headings in a font chosen by depth, signature
 * images, or selected autocomplete fields. Before that loop it reads the route's customer stop and
 * that stop's equipment from the database. MangoSurveyReportVariableList parses the
 * newline-separated MangoSurveyReportVariables column into objects on first read and caches them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.BusinessLayer.Interface;
using SelviZa.BusinessLayer;
using SelviZa.Common.BusinessLayer;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Common.Utilities;
using SQLite;
using static SelviZa.BusinessLayer.Printer;

namespace SelviZa.Common.DataLayer.Data
{
    public class MangoSurveyHeader : IData
    {
        /// <summary>
        /// Cache behind MangoSurveyReportVariableList. It stays null until the first get or an
        /// explicit set.
        /// </summary>
        private List<MangoSurveyReportVariable> mangoSurveyReportVariableList;

        [PrimaryKey] [AutoIncrement] public long ID { get; set; }
        [Indexed] public string HeaderKey { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool Required { get; set; }
        public bool SignatureRequired { get; set; }
        public long? CustomerTypeID { get; set; }
        public long? StopTypeId { get; set; }
        public string Notes { get; set; }
        public string Disclaimer { get; set; }
        public bool ShowAfterQuickSaleScreen { get; set; }
        public bool CustomerLevel { get; set; }
        public bool ShowUntilCompleted { get; set; }
        /// <summary>
        /// Newline-separated variable names, stored as one column and parsed by
        /// MangoSurveyReportVariableList.
        /// </summary>
        public string MangoSurveyReportVariables { get; set; }

        /// <summary>
        /// Excluded from the table by [Ignore]. It is built once from MangoSurveyReportVariables
        /// and never rebuilt, so later changes to the string column are not seen after the first
        /// read. MangoSurveyReportVariables must be non-null at that first read, because Split is
        /// called on it.
        /// </summary>
        [Ignore]
        public List<MangoSurveyReportVariable> MangoSurveyReportVariableList
        {
            get
            {
                if (this.mangoSurveyReportVariableList == null)
                {
                    this.mangoSurveyReportVariableList = new List<MangoSurveyReportVariable>();
                    // Splitting on both '\r' and '\n' with RemoveEmptyEntries handles CRLF and LF
                    // alike. For example, "Total\r\nScore" gives "Total" and "Score". A line of
                    // only spaces survives the split and becomes an entry with an empty Name after
                    // Trim.
                    foreach (string mangoSurveyReportVariable in this.MangoSurveyReportVariables.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        this.mangoSurveyReportVariableList.Add(new MangoSurveyReportVariable { Name = mangoSurveyReportVariable.Trim()});
                    }
                }

                return this.mangoSurveyReportVariableList;
            }
            // Replaces the cached list directly and does not write back to
            // MangoSurveyReportVariables, so the stored column is unchanged.
            set { this.mangoSurveyReportVariableList = value; }
        }

        /// <summary>
        /// Prints the survey title, an optional account block, then each question in
        /// surveyQuestions order, and ends with a blank line. Answers come from
        /// transactionMangoSurveyHeader. When printingInvoice is true, the account number and name
        /// lines are left out. A customer stop for the transaction's route must exist, since the
        /// equipment lookup uses it in both cases.
        /// </summary>
        public void PrintMangoSurvey(Printer printer, TransactionMangoSurveyHeader transactionMangoSurveyHeader, List<MangoSurveyQuestion> surveyQuestions, bool printingInvoice = false)
        {
            // Answers are found per question by matching MangoSurveyQuestionID to the question's
            // ID, not by position.
            List<TransactionMangoSurveyQuestion> transactionMangoSurveyQuestions = transactionMangoSurveyHeader.TransactionMangoSurveyQuestions;

            printer.PrintWrap(Font.P, Justification.Center, this.Name);
            printer.NewLine();

            // Takes the first CustomerStop whose RouteId equals the transaction's RouteId. The
            // same stop supplies the account block and filters the equipment lookup below.
            var customerStop = DataAccess.Database.Table<CustomerStop>().Where(d => d.RouteId == transactionMangoSurveyHeader.RouteId).FirstOrDefault();
            if (!printingInvoice)
            {
                // An empty label setting falls back to "Account #".
                var accountNo = DataAccess.HandheldClassSettings.AlternateAccountNumberLabel.Length == 0 ? "Account #" : DataAccess.HandheldClassSettings.AlternateAccountNumberLabel;
                printer.Print(Font.L, Justification.Left, accountNo.Trim() + " " + customerStop.AccountNumber);
                printer.Print(Font.A, Justification.Left, "Name: " + customerStop.Name);
                printer.NewLine();
            }

            // Max throws on an empty sequence, so an empty question list uses depth 0 instead.
            int maxSubHeaderDepth = surveyQuestions.Count > 0
                ? surveyQuestions.Max(d => d.SubHeaderDepth)
                : 0;

            // Maps this stop's equipment IDs to serial numbers. Only the EquipmentService
            // autocomplete branch reads it.
            Dictionary<long, string> equipmentSerialNumbers = DataAccess.Database.Table<Equipment>()
                .Where(d => d.CustomerStopID == customerStop.ID)
                .ToDictionary(d => d.ID, d => d.SerialNumber);

            foreach (var question in surveyQuestions)
            {
                // Null when the question has no answer. Each branch below checks for that before
                // it prints a value.
                TransactionMangoSurveyQuestion tmsq = transactionMangoSurveyQuestions.Where(d => d.MangoSurveyQuestionID == question.ID).FirstOrDefault();
                switch (question.QuestionType)
                {
                    case MangoSurveyQuestionType.Numeric:
                    case MangoSurveyQuestionType.Text:
                    case MangoSurveyQuestionType.List:
                    case MangoSurveyQuestionType.YesNo:
                    case MangoSurveyQuestionType.Date:
                        {
                            // The question text is printed with false so the line stays open and a
                            // short answer can share it. The unanswered path ends the line with
                            // NewLine.
                            printer.Print(Font.B, Justification.Left, question.Text, false);
                            if (tmsq != null && tmsq.FieldValue != null)
                            {
                                // For YesNo questions, only a trimmed "1" prints "Yes"; any other
                                // value, such as "0" or "", prints "No".
                                string displayText = question.QuestionType == MangoSurveyQuestionType.YesNo
                                    ? tmsq.FieldValue.Trim() == "1" ? "Yes" : "No"
                                    : tmsq.FieldValue;
                                // The answer goes on the same line when answer + question + a
                                // 10-character margin is less than the Font A width. For example,
                                // with 32 characters per line, a 12-character question and an
                                // 8-character answer give 30 < 32. The answer is then padded left
                                // to 20 characters, so it ends at the right edge.
                                if (displayText.Length + question.Text.Length + 10 < printer.GetCharactersPerLine(Font.A))
                                {
                                    printer.Print(Font.A, Justification.Left, displayText.PadLeft(printer.GetCharactersPerLine(Font.A) - question.Text.Length));
                                }
                                else
                                {
                                    // Too long to share the line, so the question line is ended
                                    // and the answer is wrapped right-justified below it.
                                    printer.NewLine();
                                    printer.PrintWrap(Font.A, Justification.Right, displayText, 10, 0);
                                }
                            }
                            else
                            {
                                // No answer: only the question line is ended.
                                printer.NewLine();
                            }
                        }
                        break;
                    case MangoSurveyQuestionType.Matrix:
                        {
                            // The matrix title gets its own line; each matrix row follows on its
                            // own line.
                            printer.Print(Font.B, Justification.Left, question.Text);
                            if (tmsq != null && tmsq.FieldValue != null)
                            {
                                // FieldValue holds one digit per matrix row, in row order, and
                                // each digit is the number of stars for that row. For example,
                                // "302" with three rows prints 3, 0 and 2 stars. Rows past the end
                                // of FieldValue get 0 stars. A non-digit character makes
                                // Convert.ToInt32 throw a FormatException.
                                int matrixValueIndex = 0;
                                foreach (var matrix in question.MatrixList)
                                {
                                    // Rows are indented three spaces. The padding on the next
                                    // lines subtracts another 3, so stars end three characters
                                    // short of the right edge. For example, with 32 characters per
                                    // line, "   Taste" (8 characters) and 3 stars: 3 + 8 + 10 = 21
                                    // < 32, and the stars are padded to 21 characters, so they end
                                    // at column 29.
                                    string matrixText = "   " + matrix.Text;
                                    printer.Print(Font.A, Justification.Left, matrixText, false);
                                    int matrixValue = matrixValueIndex < tmsq.FieldValue.Length ? Convert.ToInt32(tmsq.FieldValue.Substring(matrixValueIndex, 1)) : 0;
                                    string displayText = new string('*', matrixValue);
                                    if (displayText.Length + matrixText.Length + 10 < printer.GetCharactersPerLine(Font.A))
                                    {
                                        printer.Print(Font.A, Justification.Left, displayText.PadLeft(printer.GetCharactersPerLine(Font.A) - matrixText.Length - 3));
                                    }
                                    else
                                    {
                                        // A row too wide for the stars moves them to a
                                        // right-justified wrap on the next line.
                                        printer.NewLine();
                                        printer.PrintWrap(Font.A, Justification.Right, displayText, 10, 0);
                                    }
                                    matrixValueIndex++;
                                }
                            }
                            else
                            {
                                printer.NewLine();
                            }

                            break;
                        }
                    case MangoSurveyQuestionType.CategoryHeading:
                        {
                            Font font = Font.A;
                            // When the deepest heading depth is 4 or less, the font depends on
                            // distance from the deepest level: deepest gets T, one level up gets
                            // X, two up gets F, and any shallower level gets N. For example, with
                            // a maximum depth of 2, depth 2 uses T, depth 1 uses X and depth 0
                            // uses F.
                            if (maxSubHeaderDepth <= 4)
                            {
                                int index = maxSubHeaderDepth - question.SubHeaderDepth;
                                switch (index)
                                {
                                    case 0:
                                        font = Font.T;
                                        break;
                                    case 1:
                                        font = Font.X;
                                        break;
                                    case 2:
                                        font = Font.F;
                                        break;
                                    default:
                                        font = Font.N;
                                        break;

                                }
                            }
                            else
                            {
                                // With a maximum depth above 4, the font depends on absolute depth
                                // instead: 0 gets N, 1 gets F, 2 gets X, and 3 or more gets T.
                                switch (question.SubHeaderDepth)
                                {
                                    case 0:
                                        font = Font.N;
                                        break;
                                    case 1:
                                        font = Font.F;
                                        break;
                                    case 2:
                                        font = Font.X;
                                        break;
                                    default:
                                        font = Font.T;
                                        break;
                                }
                            }

                            printer.Print(font, Justification.Left, question.Text);
                            break;
                        }
                    case MangoSurveyQuestionType.SignatureBox:
                        {
                            printer.Print(Font.B, Justification.Left, question.Text);
                            // A signature question with no transaction answer prints no
                            // image.
                            if (tmsq != null && tmsq.Signature != null && tmsq.Signature.Length > 0)
                            {
                                // NumericInputMaximum carries the signature size for this question
                                // type. Medium gives 50, Small gives 75, and any other size leaves
                                // 0, which is passed to PrintImage as it is.
                                int maxWidthPercent = 0;
                                MangoSurveySigantureType size;
                                try
                                {
                                    // The decimal-to-int cast throws OverflowException when the
                                    // value is outside the int range, and that case falls back to
                                    // Medium. The int-to-enum cast itself does not throw, so an
                                    // undefined number reaches the switch and keeps width 0.
                                    size = (MangoSurveySigantureType)((int)question.NumericInputMaximum);
                                }
                                catch (Exception)
                                {
                                    size = MangoSurveySigantureType.Medium;
                                }

                                switch (size)
                                {
                                    case MangoSurveySigantureType.Medium:
                                        maxWidthPercent = 50;
                                        break;
                                    case MangoSurveySigantureType.Small:
                                        maxWidthPercent = 75;
                                        break;
                                }

                                printer.PrintImage(tmsq.Signature, false, false, maxWidthPercent);
                            }

                            // A blank line follows every signature question, whether an image was
                            // printed or not.
                            printer.NewLine();
                            break;
                        }
                    case MangoSurveyQuestionType.AutoComplete:
                        {
                            printer.Print(Font.B, Justification.Left, question.Text);
                            // Without an answer this is an empty list, so the bit-mask loop below
                            // prints no fields. The EquipmentService branch does not use this
                            // list.
                            List<TransactionMangoSurveyAutoCompleteField> fieldList = tmsq?.AutoCompleteFieldList ?? new List<TransactionMangoSurveyAutoCompleteField>();
                            // CustomerStop fields are the starting value, so a table value not
                            // listed in the switch, such as None, is read with the CustomerStop
                            // field set.
                            Type enumType = typeof(AutocompleteSearchFieldsCustomerStop);
                            switch (question.AutocompleteSearchTable)
                            {
                                case AutocompleteSearchTable.CustomerStop:
                                    enumType = typeof(AutocompleteSearchFieldsCustomerStop);
                                    break;
                                case AutocompleteSearchTable.Equipment:
                                    enumType = typeof(AutocompleteSearchFieldsEquipment);
                                    break;
                                case AutocompleteSearchTable.EquipmentService:
                                    {
                                        // EquipmentService output comes from the current invoice
                                        // in QuickEntryInvoice, not from the stored answer. For
                                        // each equipment item, the serial number prints only when
                                        // the item belongs to this stop, its flag is set and it
                                        // has at least one service. Each service then prints the
                                        // code, fault and parts fields whose flags are set.
                                        foreach (InvoiceDetailData id in QuickEntryInvoice.Instance.CustomerInvoice.Data)
                                        {
                                            foreach (CustomerEquipmentListItem cei in id.CustomerEquipment)
                                            {
                                                if (equipmentSerialNumbers.TryGetValue(cei.EquipmentID, out string sn) &&
                                                    question.AutocompleteSearchEquipmentServiceFieldSerialNumber &&
                                                    cei.Services.Any())
                                                {
                                                    PrintAutoCompleteField<AutocompleteSearchFieldsEquipmentService>(printer, AutocompleteSearchFieldsEquipmentService.SerialNumber, sn);

                                                }

                                                foreach (EquipmentService se in cei.Services)
                                                {
                                                    if (question.AutocompleteSearchEquipmentServiceFieldServiceCode)
                                                    {
                                                        PrintAutoCompleteField<AutocompleteSearchFieldsEquipmentService>(printer, AutocompleteSearchFieldsEquipmentService.ServiceCode, se.Code);
                                                    }
                                                    if (question.AutocompleteSearchEquipmentServiceFieldsFaultCode)
                                                    {
                                                        // When IsMango is set, all codes in FaultList are
                                                        // printed, one per line; otherwise only the single
                                                        // Fault's code is printed.
                                                        PrintAutoCompleteField<AutocompleteSearchFieldsEquipmentService>(printer, AutocompleteSearchFieldsEquipmentService.FaultCode, DataAccess.TodaysRouteSettings.IsMango
                                                            ? string.Join(Environment.NewLine, se.FaultList.Select(d => d.Code))
                                                            : se.Fault.Code);
                                                    }
                                                    if (question.AutocompleteSearchEquipmentServiceFieldServiceParts)
                                                    {
                                                        var parts = string.Join(Environment.NewLine, se.PartList.Select(d => d.PartCode));
                                                        PrintAutoCompleteField<AutocompleteSearchFieldsEquipmentService>(printer , AutocompleteSearchFieldsEquipmentService.EquipmentParts, parts);
                                                    }
                                                }
                                            }
                                        }

                                        // continue skips the bit-mask loop and moves straight to
                                        // the next question, so the EquipmentService fields print
                                        // only from the loop above.
                                        continue;
                                    }
                                case AutocompleteSearchTable.Product:
                                    enumType = typeof(AutocompleteSearchFieldsProduct);
                                    break;
                                case AutocompleteSearchTable.Employee:
                                    enumType = typeof(AutocompleteSearchFieldsEmployee);
                                    break;
                            }

                            // NumericInputMaximum, truncated to int, is a bit mask of fields to
                            // print. Each enum value whose bits are all set is printed when the
                            // answer has a field with that number. For example, a mask of 5 with
                            // values 1, 2 and 4 prints fields 1 and 4.
                            foreach (var value in enumType.GetEnumValues())
                            {
                                if (((int)question.NumericInputMaximum & (int)value) == (int)value)
                                {
                                    var field = fieldList.Where(d => d.MangoSurveyField == (int)value).FirstOrDefault();
                                    if (field != null)
                                    {
                                        // The two CustomerStop address fields print a label line,
                                        // then each address line wrapped on its own line, instead
                                        // of the side-by-side layout.
                                        if (enumType == typeof(AutocompleteSearchFieldsCustomerStop) && ((AutocompleteSearchFieldsCustomerStop)value == AutocompleteSearchFieldsCustomerStop.StopAddress || (AutocompleteSearchFieldsCustomerStop)value == AutocompleteSearchFieldsCustomerStop.CustomerAddress))
                                        {
                                            string addressLabel = new String(' ', 4) + value.ToDescription();
                                            printer.Print(Font.A, Justification.Left, addressLabel);
                                            foreach (var address in field.Value.Trim().Split(Environment.NewLine.ToCharArray()))
                                            {
                                                printer.PrintWrap(Font.A, Justification.Left, address.Trim(), 20, 0);
                                            }
                                        }
                                        else
                                        {
                                            PrintAutoCompleteField(printer, value, field.Value);
                                        }
                                    }
                                }
                            }

                            break;
                        }
                }
            }

            // Ends the survey with a blank line after all questions.
            printer.NewLine();
        }

        /// <summary>
        /// Prints a field as a label indented four spaces using the enum value's description, with
        /// the value split into lines. The first line goes right-aligned beside the label if it
        /// fits; otherwise the label line is ended and the value wrapped right-justified. Each
        /// later line is right-aligned across the full width. value must be non-null, since Trim is
        /// called on it.
        /// </summary>
        void PrintAutoCompleteField<TEnum>(Printer printer, TEnum enumValue, string value)
        {
            value = value.Trim();
            var name = new String(' ', 4) + enumValue.ToDescription();

            printer.Print(Font.A, Justification.Left, name, false);
            bool firstLine = true;
            foreach (var line in value.Split(Environment.NewLine.ToCharArray()))
            {
                // The label length counts only for the first line. For example, with 32 characters
                // per line, a 14-character label and a 5-character first line give 29 < 32, so
                // that line is padded to 18 characters. A later 5-character line is padded to the
                // full 32.
                if (line.Length + (firstLine ? name.Length : 0) + 10 < printer.GetCharactersPerLine(Font.A))
                {
                    printer.Print(Font.A, Justification.Left, line.PadLeft(printer.GetCharactersPerLine(Font.A) - (firstLine ? name.Length : 0)));
                }
                else
                {
                    // Only the first line shares the label's open line, so only it needs NewLine
                    // before wrapping.
                    if (firstLine)
                    {
                        printer.NewLine();
                    }
                    printer.PrintWrap(Font.A, Justification.Right, line, 10, 0);
                }
                firstLine = false;
            }
        }
    }
}
