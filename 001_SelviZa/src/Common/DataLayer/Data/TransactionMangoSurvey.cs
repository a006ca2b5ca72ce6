/*
 * Models a survey result as three kinds of SQLite rows: a header, its questions, and the
 * auto-complete values of each question. Questions point back to the header by ID and GUID, and
 * auto-complete values point back to their question the same way; all three carry an iteration
 * count. The in-memory lists on the header and the question are marked Ignore, so they are not
 * stored as columns. A question's list is filled through its upsert method, keyed by field number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionMangoSurveyHeader : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }
        public string Code { get; set; }

        [Indexed]
        public long MangoSurveyHeaderID { get; set; }

        [Indexed]
        public string RouteId { get; set; }
        
        [Indexed]
        public string SerialNumber { get; set; }

        [Indexed]
        public string HeaderKey { get; set; }

        /// <summary>
        /// Starts empty on every new or read instance and is not a column.
        /// </summary>
        [Ignore]
        public List<TransactionMangoSurveyQuestion> TransactionMangoSurveyQuestions { get; set; } = new List<TransactionMangoSurveyQuestion>();

        public int PrintWidth { get; set; }
        public DateTime Completed { get; set; }

        [Indexed]
        public Guid TransactionInvoiceHeaderGuid { get; set; }
        public int Iteration { get; set; }
    }

    public class TransactionMangoSurveyQuestion : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }

        [Indexed]
        public long TransactionMangoSurveyHeaderID { get; set; }
        public int Iteration { get; set; }

        [Indexed]
        public long MangoSurveyQuestionID { get; set; }

        [Indexed]
        public string DetailKey { get; set; }

        public string Code { get; set; }
        public string FieldValue { get; set; }
        public MangoSurveyQuestionType QuestionType { get; set; }
        public byte[] Signature { get; set; }

        public byte [] Bitmap { get; set; }

        [Indexed]
        public Guid TransactionMangoSurveyHeaderGuid { get; set; }

        /// <summary>
        /// Unlike the header's list, this one starts null; the method below creates it on first
        /// use.
        /// </summary>
        [Ignore]
        public List<TransactionMangoSurveyAutoCompleteField> AutoCompleteFieldList { get; set; }

        /// <summary>
        /// Upserts by field number: the first entry with that number gets the new value, and
        /// otherwise one entry is added. Calling (3, "A") and then (3, "B") leaves a single entry
        /// for field 3 holding "B".
        /// </summary>
        public void AddUpdateAutoCompleteFieldTransaction(int mangoSurveyField, string value)
        {
            if (AutoCompleteFieldList == null)
            {
                AutoCompleteFieldList = new List<TransactionMangoSurveyAutoCompleteField>();
            }

            if (AutoCompleteFieldList.Any(d => d.MangoSurveyField == mangoSurveyField))
            {
                var autoCompleteField = AutoCompleteFieldList.Where(d => d.MangoSurveyField == mangoSurveyField).First();
                autoCompleteField.Value = value;
            }
            else
            {
                // The question's ID is copied at the time of the call, so an entry added before
                // this question has been inserted carries 0.
                AutoCompleteFieldList.Add(new TransactionMangoSurveyAutoCompleteField()
                {
                    MangoSurveyField = mangoSurveyField,
                    TransactionMangoSurveyQuestionID = ID,
                    Value = value
                });
            }
        }
    }
    
    public class TransactionMangoSurveyAutoCompleteField : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }

        [Indexed]
        public long TransactionMangoSurveyQuestionID { get; set; }

        public int Iteration { get; set; }

        public int MangoSurveyField { get; set; }
        public string Value { get; set; }
        public Guid TransactionMangoSurveyQuestionGuid { get; set; }
    }
}
