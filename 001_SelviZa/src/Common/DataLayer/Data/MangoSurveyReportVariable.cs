/*
 * A named report variable holding decimal Total and MaxTotal values.
 */
namespace SelviZa.Common.DataLayer.Data
{
    public class MangoSurveyReportVariable
    {
        public string Name { get; set; }
        public decimal Total { get; set; }
        public decimal MaxTotal { get; set; }
    }
}
