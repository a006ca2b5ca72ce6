using System.Linq;
using SelviZa.BusinessLayer.Interface;
using SelviZa.Common.DataLayer.Utility;
using SQLite;

namespace SelviZa.Common.DataLayer.Data
{
    /// <summary>
    /// A propane setup.
    /// </summary>
    public class PropaneSetup : IData
    {
        /// <summary>
        /// A unique identifier of the propane setup.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long ID { get; set; }

        /// <summary>
        /// A unique code for the propane setup.
        /// </summary>
        public string Code { get; set; }
        
        /// <summary>
        /// Gets or set if serial number is required when selecting a propane asset from a stop.
        /// </summary>
        public bool SerialNumberRequireForRegulator { get; set; } = false;

        /// <summary>
        /// Gets or set if serial number is required when selecting a propane asset from a stop.
        /// </summary>
        public bool SerialNumberRequireForAppliance { get; set; }

        /// <summary>
        /// Gets or set if serial number is required when selecting a propane asset from a stop.
        /// </summary>
        public bool SerialNumberRequireForExtraParts { get; set; }

        /// <summary>
        /// If true, will not block print if UL bad warning check box is not checked.
        /// </summary>
        public bool DoNotRequireULCheck { get; set; }

        /// <summary>
        /// If true, will not prompt for entry of appliance and line times when doing lock up flow tests.
        /// </summary>
        public bool DisableTimeEntryForLockFlowTests { get; set; }        

        /// <summary>
        /// A specific report form to use for the transaction report.
        /// </summary>
        public string ReportFormName { get; set; }

        /// <summary>
        /// Optional title 1 to appear in the transaction report.
        /// </summary>
        public string ReportTitle1 { get; set; }

        /// <summary>
        /// Optional title 2 to appear in the transaction report.
        /// </summary>
        public string ReportTitle2 { get; set; }

        /// <summary>
        /// Optional title 3 to appear in the transaction report.
        /// </summary>
        public string ReportTitle3 { get; set; }

        /// <summary>
        /// Optional header 1 to appear in the transaction report.
        /// </summary>
        public string ReportHeader1 { get; set; }

        /// <summary>
        /// Optional header 2 to appear in the transaction report.
        /// </summary>
        public string ReportHeader2 { get; set; }

        /// <summary>
        /// Optional header 3 to appear in the transaction report.
        /// </summary>
        public string ReportHeader3 { get; set; }

        /// <summary>
        /// Optional header 4 to appear in the transaction report.
        /// </summary>
        public string ReportHeader4 { get; set; }

        /// <summary>
        /// Disclaimer defaults to empty text, so turning on printing without setting it prints
        /// nothing.
        /// </summary>
        public bool PrintDisclaimer { get; set; } = false;
        public string Disclaimer { get; set; } = "";

        /// <summary>
        /// Gets or sets if this setup uses duty to warn
        /// </summary>
        public bool UseDutyToWarn { get; set; }

        /// <summary>
        /// Gets or sets the header for the first half of the Duty To Warn Document
        /// </summary>
        public string DutyToWarnHeader1 { get; set; } = "";
        /// <summary>
        /// Gets or sets the header for the second half of the Duty To Warn Document
        /// </summary>
        public string DutyToWarnHeader2 { get; set; } = "";

        /// <summary>
        /// Gets or sets footer 1 for the Duty To Warn Document
        /// </summary>
        public string DutyToWarnFooter1 { get; set; } = "";
        /// <summary>
        /// Gets or sets footer 2 for the Duty To Warn Document
        /// </summary>
        public string DutyToWarnFooter2 { get; set; } = "";
        /// <summary>
        /// Gets or sets footer 3 for the Duty To Warn Document
        /// </summary>
        public string DutyToWarnFooter3 { get; set; } = "";
        /// <summary>
        /// Gets or sets footer 4 for the Duty To Warn Document
        /// </summary>
        public string DutyToWarnFooter4 { get; set; } = "";
        /// <summary>
        /// Gets or sets footer 5 for the Duty To Warn Document
        /// </summary>
        public string DutyToWarnFooter5 { get; set; } = "";
        /// <summary>
        /// Gets or sets footer 6 for the Duty To Warn Document
        /// </summary>
        public string DutyToWarnFooter6 { get; set; } = "";
        /// <summary>
        /// Gets or sets footer 7 for the Duty To Warn Document
        /// </summary>
        public string DutyToWarnFooter7 { get; set; } = "";
        /// <summary>
        /// Gets or sets footer 8 for the Duty To Warn Document
        /// </summary>
        public string DutyToWarnFooter8 { get; set; } = "";
        /// <summary>
        /// Gets or sets footer 9 for the Duty To Warn Document
        /// </summary>
        public string DutyToWarnFooter9 { get; set; } = "";
        /// <summary>
        /// Gets or sets footer 10 for the Duty To Warn Document
        /// </summary>
        public string DutyToWarnFooter10 { get; set; } = "";

        /// <summary>
        /// Gets or sets header for Duty To Warn Document Section 1
        /// </summary>
        public string DutyToWarnSection1Header { get; set; } = "";
        /// <summary>
        /// Gets or sets body for Duty To Warn Document Section 1
        /// </summary>
        public string DutyToWarnSection1Body { get; set; } = "";
        /// <summary>
        /// Gets or sets header for Duty To Warn Document Section 2
        /// </summary>
        public string DutyToWarnSection2Header { get; set; } = "";
        /// <summary>
        /// Gets or sets body for Duty To Warn Document Section 2
        /// </summary>
        public string DutyToWarnSection2Body { get; set; } = "";
        /// <summary>
        /// Gets or sets header for Duty To Warn Document Section 3
        /// </summary>
        public string DutyToWarnSection3Header { get; set; } = "";
        /// <summary>
        /// Gets or sets body for Duty To Warn Document Section 3
        /// </summary>
        public string DutyToWarnSection3Body { get; set; } = "";
        /// <summary>
        /// Gets or sets header for Duty To Warn Document Section 4
        /// </summary>
        public string DutyToWarnSection4Header { get; set; } = "";
        /// <summary>
        /// Gets or sets body for Duty To Warn Document Section 4
        /// </summary>
        public string DutyToWarnSection4Body { get; set; } = "";
        /// <summary>
        /// Gets or sets header for Duty To Warn Document Section 5
        /// </summary>
        public string DutyToWarnSection5Header { get; set; } = "";
        /// <summary>
        /// Gets or sets body for Duty To Warn Document Section 5
        /// </summary>
        public string DutyToWarnSection5Body { get; set; } = "";
        /// <summary>
        /// Gets or sets header for Duty To Warn Document Section 6
        /// </summary>
        public string DutyToWarnSection6Header { get; set; } = "";
        /// <summary>
        /// Gets or sets body for Duty To Warn Document Section 6
        /// </summary>
        public string DutyToWarnSection6Body { get; set; } = "";

        /// <summary>
        /// Gets or sets Duty to warn header image 1
        /// </summary>
        public byte[] DutyToWarnHeaderImage1 { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn header image 2
        /// </summary>
        public byte[] DutyToWarnHeaderImage2 { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn footer image 1
        /// </summary>
        public byte[] DutyToWarnFooterImage1 { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn footer image 2
        /// </summary>
        public byte[] DutyToWarnFooterImage2 { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn footer image 3
        /// </summary>
        public byte[] DutyToWarnFooterImage3 { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn footer image 4
        /// </summary>
        public byte[] DutyToWarnFooterImage4 { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn footer image 5
        /// </summary>
        public byte[] DutyToWarnFooterImage5 { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn footer image 6
        /// </summary>
        public byte[] DutyToWarnFooterImage6 { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn footer image 7
        /// </summary>
        public byte[] DutyToWarnFooterImage7 { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn footer image 8
        /// </summary>
        public byte[] DutyToWarnFooterImage8 { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn footer image 9
        /// </summary>
        public byte[] DutyToWarnFooterImage9 { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn footer image 10
        /// </summary>
        public byte[] DutyToWarnFooterImage10 { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn section 1 header image
        /// </summary>
        public byte[] DutyToWarnSection1HeaderImage { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn section 2 header image
        /// </summary>
        public byte[] DutyToWarnSection2HeaderImage { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn section 3 header image
        /// </summary>
        public byte[] DutyToWarnSection3HeaderImage { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn section 4 header image
        /// </summary>
        public byte[] DutyToWarnSection4HeaderImage { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn section 5 header image
        /// </summary>
        public byte[] DutyToWarnSection5HeaderImage { get; set; }
        /// <summary>
        /// Gets or sets Duty to warn section 6 header image
        /// </summary>
        public byte[] DutyToWarnSection6HeaderImage { get; set; }

        /// <summary>
        /// Verifies if there is a propane inspection for the specified line item. If not, returns default inspection.
        /// </summary>
        /// <param name="inspectionID">The inspection ID to look up.</param>
        /// <returns>A corresponding inspection.</returns>
        internal static PropaneSetup GetInspection(long? inspectionID)
        {
            // Returns the requested setup when its ID exists. Otherwise it falls back to the setup
            // whose Code sorts first. It returns null only when the table is empty.
            PropaneSetup inspection = null;

            if (inspectionID.HasValue)
            {
                inspection = DataAccess.Database.Table<PropaneSetup>().Where(d => d.ID == inspectionID.Value).FirstOrDefault();
            }

            // This covers both a missing ID and an ID that no longer matches a row.
            if (inspection == null)
            { inspection = DataAccess.Database.Table<PropaneSetup>().OrderBy(d => d.Code).FirstOrDefault(); }

            return inspection;
        }
    }
}
