/*
 * Stores one survey question as a SQLite row and decodes its packed columns into typed views.
 * ListItems and MatrixItems hold newline-separated rows with tab-separated columns; each is parsed
 * on first read and cached. For autocomplete questions, NumericInputMinimum selects the search
 * table and NumericInputMaximum is a bit mask of fields. The boolean properties at the end each
 * test one bit of that mask. The survey header's print code reads these same columns, and it also
 * reads NumericInputMaximum as the signature size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class MangoSurveyQuestion : IData
    {
        /// <summary>
        /// Cache behind MatrixList, null until first read. There is no setter, so it is never reset
        /// after parsing.
        /// </summary>
        private List<MangoSurveyQuestionListItem> matrixList;
        /// <summary>
        /// Cache behind ListObjects, filled on first read in the same way.
        /// </summary>
        private List<MangoSurveyQuestionListItem> listItems;
        private List<MangoSurveyReportVariable> readMangoSurveyReportVariableList;

        [PrimaryKey] [AutoIncrement] public long ID { get; set; }
        [Indexed] public long MangoSurveyHeaderID { get; set; }
        public string DetailKey { get; set; }
        public string Text { get; set; }
        public MangoSurveyQuestionType QuestionType { get; set; }
        /// <summary>
        /// Besides the numeric limit, this holds the autocomplete field bit mask and the signature
        /// size code. It is truncated to int wherever it is read that way.
        /// </summary>
        public decimal NumericInputMaximum { get; set; }
        /// <summary>
        /// Besides the numeric limit, this holds the autocomplete table number, read through
        /// AutocompleteSearchTable.
        /// </summary>
        public decimal NumericInputMinimum { get; set; }
        public int TextInputMaxLength { get; set; }
        /// <summary>
        /// One row per line, with tab-separated text, integer value and an include flag, parsed by
        /// ListObjects.
        /// </summary>
        public string ListItems { get; set; }
        public string MatrixItems { get; set; }
        public bool Mandatory { get; set; }
        public MangoSurveyPrintType PrintType { get; set; }
        public MangoCompletedValueType CompletedValue { get; set; }
        public decimal CompletedValueFrom { get; set; }
        public decimal CompletedValueTo { get; set; }
        public long? MangoSurveyDetailParentId { get; set; }
        public int SortOrder { get; set; }
        /// <summary>
        /// Nesting depth of a heading. The header's print code compares it with the deepest depth
        /// in the list to pick a heading font.
        /// </summary>
        public int SubHeaderDepth { get; set; }
        public string WriteMangoSurveyReportVariable { get; set; }
        public string ReadMangoSurveyReportVariables { get; set; }
        public string DefaultValue { get; set; }
        public CalculationType CalculationType { get; set; }
        public string CustomCalculation { get; set; }
        [Indexed] public string ParentDetailKey { get; set; }

        /// <summary>
        /// Excluded from the table by [Ignore]. Only the first tab-separated column of each line is
        /// kept, and Index counts kept rows from 1. For example, "Taste\tx\r\nSmell" gives (Taste,
        /// 1) and (Smell, 2). MatrixItems must be non-null at the first read.
        /// </summary>
        [Ignore]
        public List<MangoSurveyQuestionListItem> MatrixList
        {
            get
            {
                if (this.matrixList == null)
                {
                    this.matrixList = new List<MangoSurveyQuestionListItem>();

                    int index = 1;
                    foreach (var listItem in this.MatrixItems.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] matrixItems = listItem.Split('\t');
                        if (matrixItems.Length > 0)
                        {
                            this.matrixList.Add(new MangoSurveyQuestionListItem { Text = matrixItems[0], Index = index});
                            index++;
                        }
                    }
                }

                return this.matrixList;
            }
        }

        /// <summary>
        /// Each line becomes text, value and include flag. A missing value column gives 0, and a
        /// value that is not an integer makes Convert.ToInt32 throw. IncludeInTotal is true only
        /// when the third column trims to "0". For example, "Good\t5\t0" gives Value 5 and
        /// IncludeInTotal true, while "Bad\t1" gives Value 1 and IncludeInTotal false.
        /// </summary>
        [Ignore]
        public List<MangoSurveyQuestionListItem> ListObjects
        {
            get
            {
                if (this.listItems == null)
                {
                    this.listItems = new List<MangoSurveyQuestionListItem>();

                    int index = 1;
                    foreach (var listItem in this.ListItems.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] listObject = listItem.Split('\t');
                        if (listObject.Length > 0)
                        {
                            this.listItems.Add(new MangoSurveyQuestionListItem { Text = listObject[0], Value = listObject.Length > 1 ? Convert.ToInt32(listObject[1]) : 0, IncludeInTotal = (listObject.Length > 2 ? listObject[2].Trim() == "0" : false), Index = index});
                            index++;
                        }
                    }
                }

                return this.listItems;
            }
        }

        /// <summary>
        /// Recomputed on every read, not cached. Null or whitespace gives an empty list, and each
        /// name is trimmed.
        /// </summary>
        [Ignore]
        public List<string> ReadMangoSurveyReportVariableList => !string.IsNullOrWhiteSpace(this.ReadMangoSurveyReportVariables)
            ? this.ReadMangoSurveyReportVariables.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(d => d.Trim()).ToList()
            : new List<string>();

        /// <summary>
        /// The decimal is truncated before the lookup, so 2.7 is read as table 2. A number not
        /// defined in the enum gives None.
        /// </summary>
        [Ignore]
        public AutocompleteSearchTable AutocompleteSearchTable =>
            !Enum.IsDefined(typeof(AutocompleteSearchTable), (int)this.NumericInputMinimum) ? AutocompleteSearchTable.None : (AutocompleteSearchTable)(int)this.NumericInputMinimum;

        /// <summary>
        /// Each of these flags is true when every bit of its enum value is set in the truncated
        /// NumericInputMaximum. For example, with a mask of 6, a flag valued 2 gives 6 &amp; 2 = 2,
        /// which is true. Which enum a flag uses depends on AutocompleteSearchTable.
        /// </summary>
        [Ignore] public bool AutocompleteSearchCustomerStopFieldAccountNumber => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsCustomerStop.AccountNumber) == (int)AutocompleteSearchFieldsCustomerStop.AccountNumber;
        [Ignore] public bool AutocompleteSearchCustomerStopFieldDeliveryName => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsCustomerStop.DeliveryName) == (int)AutocompleteSearchFieldsCustomerStop.DeliveryName;
        [Ignore] public bool AutocompleteSearchCustomerStopFieldContactName => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsCustomerStop.ContactName) == (int)AutocompleteSearchFieldsCustomerStop.ContactName;
        [Ignore] public bool AutocompleteSearchCustomerStopFieldStopType => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsCustomerStop.StopType) == (int)AutocompleteSearchFieldsCustomerStop.StopType;
        [Ignore] public bool AutocompleteSearchCustomerAddress => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsCustomerStop.CustomerAddress) == (int)AutocompleteSearchFieldsCustomerStop.CustomerAddress;
        [Ignore] public bool AutocompleteSearchCustomerStopAddress => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsCustomerStop.StopAddress) == (int)AutocompleteSearchFieldsCustomerStop.StopAddress;
        [Ignore] public bool AutocompleteSearchProductFieldCode => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsProduct.Code) == (int)AutocompleteSearchFieldsProduct.Code;
        [Ignore] public bool AutocompleteSearchProductFieldDescription => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsProduct.Description) == (int)AutocompleteSearchFieldsProduct.Description;
        [Ignore] public bool AutocompleteSearchProductFieldDefaultPrice => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsProduct.DefaultPrice) == (int)AutocompleteSearchFieldsProduct.DefaultPrice;
        [Ignore] public bool AutocompleteSearchProductFieldProductClass => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsProduct.ProductClass) == (int)AutocompleteSearchFieldsProduct.ProductClass;
        [Ignore] public bool AutocompleteSearchEquipmentFieldSerialNumber => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEquipment.SerialNumber) == (int)AutocompleteSearchFieldsEquipment.SerialNumber;
        [Ignore] public bool AutocompleteSearchEquipmentFieldAssetCode => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEquipment.AssetCode) == (int)AutocompleteSearchFieldsEquipment.AssetCode;
        [Ignore] public bool AutocompleteSearchEquipmentFieldType => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEquipment.Type) == (int)AutocompleteSearchFieldsEquipment.Type;
        [Ignore] public bool AutocompleteSearchEquipmentFieldStyle => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEquipment.Style) == (int)AutocompleteSearchFieldsEquipment.Style;
        [Ignore] public bool AutocompleteSearchEquipmentFieldModel => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEquipment.Model) == (int)AutocompleteSearchFieldsEquipment.Model;
        [Ignore] public bool AutocompleteSearchEquipmentFieldLocation => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEquipment.Location) == (int)AutocompleteSearchFieldsEquipment.Location;
        [Ignore] public bool AutocompleteSearchEquipmentFieldSerialNumber2 => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEquipment.SerialNumber2) == (int)AutocompleteSearchFieldsEquipment.SerialNumber2;
        [Ignore] public bool AutocompleteSearchEquipmentFieldStatus => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEquipment.Status) == (int)AutocompleteSearchFieldsEquipment.Status;
        [Ignore] public bool AutocompleteSearchEquipmentFieldStatusDate => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEquipment.StatusDate) == (int)AutocompleteSearchFieldsEquipment.StatusDate;
        [Ignore] public bool AutocompleteSearchEquipmentFieldFirstInstalled => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEquipment.FirstInstalled) == (int)AutocompleteSearchFieldsEquipment.FirstInstalled;
        /// <summary>
        /// The four EquipmentService flags are read directly by the header's print code to choose
        /// which serial, service, fault and parts lines to print.
        /// </summary>
        [Ignore] public bool AutocompleteSearchEquipmentServiceFieldSerialNumber => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEquipmentService.SerialNumber) == (int)AutocompleteSearchFieldsEquipmentService.SerialNumber;
        [Ignore] public bool AutocompleteSearchEquipmentServiceFieldServiceCode => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEquipmentService.ServiceCode) == (int)AutocompleteSearchFieldsEquipmentService.ServiceCode;
        [Ignore] public bool AutocompleteSearchEquipmentServiceFieldsFaultCode => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEquipmentService.FaultCode) == (int)AutocompleteSearchFieldsEquipmentService.FaultCode;
        [Ignore] public bool AutocompleteSearchEquipmentServiceFieldServiceParts => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEquipmentService.EquipmentParts) == (int)AutocompleteSearchFieldsEquipmentService.EquipmentParts;
        [Ignore] public bool AutocompleteSearchEmployeeFieldInitials => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEmployee.Initials) == (int)AutocompleteSearchFieldsEmployee.Initials;
        [Ignore] public bool AutocompleteSearchEmployeeFieldName => ((int)this.NumericInputMaximum & (int)AutocompleteSearchFieldsEmployee.Name) == (int)AutocompleteSearchFieldsEmployee.Name;
    }
}
