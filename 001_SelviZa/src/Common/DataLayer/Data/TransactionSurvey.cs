/*
 * Defines stored survey rows: a header with a code, a route and signature bytes, and question rows
 * that each hold one answer as text together with its question type.
 */
using SelviZa.BusinessLayer.Interface;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    public class TransactionSurveyHeader : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }
        public string Code { get; set; }

        [Indexed]
        public long SurveyHeaderID { get; set; }

        public int Iteration { get; set; }

        [Indexed]  
        public string RouteId { get; set; }

        public byte [] Signature { get; set; }
    }

    public class TransactionSurveyQuestion : Transaction, IData
    {
        [PrimaryKey, AutoIncrement]  // This is required
        public long ID { get; set; }
        
        /// <summary>
        /// Indexed so that the questions of one header row can be found by that header's ID.
        /// </summary>
        [Indexed]
        public long TransactionSurveyHeaderID { get; set; }
        
        [Indexed]
        public long SurveyQuestionID { get; set; }
        
        public string Code { get; set; }
        public string FieldValue { get; set; }
        public SurveyQuestionType QuestionType { get; set; }
    }
}
