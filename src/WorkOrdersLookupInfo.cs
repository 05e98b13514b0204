/*
 * Read-only row of a work-orders lookup, built from a reader positioned on a row. It adds display
 * helpers for the address and for sorting by street, then house number. Dates are held in
 * SmartDate fields and returned as text in month/day/two-digit-year form.
 */
using System.Data.SqlServerCe;
using Csla.Data;
using QuateRio.Mobile.Core;
using QuateRio.Mobile.Core.MobileRules;
using Csla;

namespace QuateRio.Mobile.Supports.Business
{           
	public class WorkOrdersLookupInfo : ReadOnlyBase<WorkOrdersLookupInfo>
    {       
		#region Business Methods

        private int oid;
        private string iD = string.Empty;
        private double? hOUSENUM = null;
        private string sTREETNAME = string.Empty;
        private string issue = string.Empty;
        private string priority = string.Empty;
        private string assignedTo = string.Empty;
        private string department = string.Empty;
        private string activity = string.Empty;
        private SmartDate startDateActual = new SmartDate();
        private SmartDate stopDateActual = new SmartDate();
        private string status = string.Empty;

        private WorkOrdersLookupInfo()
        {
            // prevent direct creation
        }

        /// <summary>
        /// FormatString is set after Fetch; it shapes the strings that StartDateActual and
        /// StopDateActual return.
        /// </summary>
        internal WorkOrdersLookupInfo(SafeDataReader dr)
        {
            Fetch(dr);
            startDateActual.FormatString = "MM'/'dd'/'yy";
            stopDateActual.FormatString = "MM'/'dd'/'yy";
        }

        /// <summary>
        /// House number, then street, so 120 with Oak St gives "120 Oak St"; with no house number,
        /// only the street is returned.
        /// </summary>
        public string Entry
        {
            get
            {
                if (hOUSENUM != null)
                    return hOUSENUM.ToString() + " " + sTREETNAME;
                else
                    return sTREETNAME;
            }
        }

        /// <summary>
        /// Street first, then the house number zero-padded to seven digits, so text sorting follows
        /// numeric order: 9 gives "Main 0000009", which sorts before "Main 0000120" for 120, while
        /// unpadded "9" would sort after "120".
        /// </summary>
        public string SortDriveBy
        {
            get
            {
                if (hOUSENUM == null)
                    return sTREETNAME;
                else return sTREETNAME + " " + string.Format("{0:0000000}", hOUSENUM);
            }
        }
        
        public int Oid
        {
            get { return oid; }
        }

        public string ID
        {
            get { return iD; }
        }

        public double? HOUSENUM
        {
            get { return hOUSENUM; }
        }

        public string STREETNAME
        {
            get { return sTREETNAME; }
        }

        public string Issue
        {
            get { return issue; }
        }
        
        public string Priority
        {
            get { return priority; }
        }
        
        public string AssignedTo
        {
            get { return assignedTo; }
        }
        
        public string Department
        {
            get { return department; }
        }
        
        public string Activity
        {
            get { return activity; }
        }
        
        public string StartDateActual
        {
            get { return startDateActual.Text; }
        }
        
        public string StopDateActual
        {
            get { return stopDateActual.Text; }
        }
        
        public string Status
        {
            get { return status; }
        }

        /// <summary>
        /// SafeDataReader.GetString yields empty text for null columns, and the two date columns
        /// are handed to SmartDate as text.
        /// </summary>
        private void Fetch(SafeDataReader dr)
        {
            oid = dr.GetInt32("_cgWorkOrdersOid");
            iD = dr.GetString("_ID");
            hOUSENUM = DatabaseUtilities.GetDouble(dr, "_HOUSENUM");
            sTREETNAME = dr.GetString("_STREETNAME");
            issue = dr.GetString("_Issue");
            priority = dr.GetString("_Priority");
            assignedTo = dr.GetString("_AssignedTo");
            department = dr.GetString("_Department");
            activity = dr.GetString("_Activity");
            startDateActual.Text = dr.GetString("_StartDateActual");
            stopDateActual.Text = dr.GetString("_StopDateActual");
            status = dr.GetString("_Status");
        }

        /// <summary>
        /// Return the business object's Id value
        /// </summary>
        /// <returns></returns>
        protected override object GetIdValue()
        {
            return oid;
        }

		#endregion
	}
}
