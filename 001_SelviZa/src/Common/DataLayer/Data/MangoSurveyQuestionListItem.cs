/*
 * One parsed row of a question's list or matrix text, with its position counted from 1.
 */
namespace SelviZa.Common.DataLayer.Data
{
    public class MangoSurveyQuestionListItem
    {
        public string Text { get; set; }
        public int Value { get; set; }
        public bool IncludeInTotal { get; set; }
        public int Index { get; set; }
    }
}
