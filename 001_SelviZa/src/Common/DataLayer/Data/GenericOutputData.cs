/*
 * Enums for survey printing, signature size, question and answer types, employee roles and survey
 * filters; the Mango survey enums extend plain survey enums with the same numbers.
 */
using SelviZa.Presentation;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace SelviZa.Common.DataLayer.Data
{
    public enum MangoSurveyPrintType
    {
        Survey = 0,
        Invoice = 1,
        Never = 2,
        Always = 3,
    }

    /// <summary>
    /// Value 1 is skipped: Large is 0, Medium 2, Small 3.
    /// </summary>
    public enum MangoSurveySigantureType
    {
        Large = 0,
        Medium = 2,
        Small = 3,
    }

    /// <summary>
    /// Values 1 to 6 match SurveyQuestionType; Date through Photo, 7 to 10, exist only here.
    /// </summary>
    public enum MangoSurveyQuestionType
    {
        YesNo = 1,
        Numeric = 2,
        Text = 3,
        List = 4,
        Matrix = 5,
        CategoryHeading = 6,
        Date = 7,
        SignatureBox = 8,
        AutoComplete = 9,
        Photo = 10,
    }

    public enum MangoCompletedValueType
    {
        Yes = 1,
        No = 2,
    }

    public enum EmployeeType
    {
        None = 0,
        Driver = 1,
        Checker = 2,
    }

    public enum CompletedValueType
    {
        Yes = 1,
        No = 2,
    }

    public enum SurveyQuestionType
    {
        YesNo = 1,
        Numeric = 2,
        Text = 3,
        List = 4,
        Matrix = 5,
        CategoryHeading = 6,        
    }
    
    public enum MangoSurveyFilter
    {
        /// <summary>
        /// All's Description is an asterisk while Assigned uses a word.
        /// </summary>
        [System.ComponentModel.Description("*")] All = 0,
        [System.ComponentModel.Description("Assigned")] Assigned = 1,
    }
}
