/*
 * Builds report and dashboard-widget data for a reporting API. GetReportData validates the request
 * and widens the date range to whole days. For each report type it then picks a DataAccess query
 * sub-type, appends SQL filter fragments built by AddFilter, and collects QueryParamML values
 * together with either a grid column list or a widget description. It runs the query, writes the
 * dataset schema and serializes both kinds of metadata. When rows exist, it passes them through
 * ModifyDataset and returns them as JSON. AddFilter, ToSqlValueList, EscapeSqlText and IsBlank
 * turn filter strings into SQL text, and GetSurveyTemplateFields turns a survey template's JSON
 * into json_extract select items. GetViewID finds or creates a named view row, and
 * SaveUpdate_ReportView then refills that view's stored column layout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Globalization;
using System.Threading.Tasks;  
using System.Reflection;
using System.Xml.Serialization;
using System.Drawing;

namespace ZENDAFEN
{
    /// <summary>
    /// Every member is static and there are no fields, so calls share nothing except the database
    /// reached through the apiData they are given.
    /// </summary>
    internal static class FCMRIReportService
    { 
        /// <summary>
        /// Returns one ABServiceRetObject that carries the schema, the column list, the widget
        /// description and, when rows exist, the row JSON; ReturnCode becomes Ok only on the
        /// success paths at the end. When structure_only is true the query is forced to return no
        /// rows, so the caller gets the schema and metadata without data.
        /// </summary>
        internal static ABServiceRetObject GetReportData(ZENDAFENMenuMaster report_type, ZENDAFENReportFilter filter_data, bool structure_only)
        {
            // A None report type and a null filter are rejected first with InvalidData rather than
            // Error, so callers can tell bad input apart from a failed query.
            if (report_type == ZENDAFENMenuMaster.None)
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input : report_type");

            if (filter_data == null)
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input : filter_data");

            // Starts as a generic Error and is switched to Ok only at the very end, so any early
            // return of oReturn (no API data, report type without a case) reports failure.
            ABServiceRetObject oReturn = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                // GetExtendedData is handed oReturn; when it yields null, oReturn is returned as
                // it stands, carrying whatever code and message it holds at that point.
                APIExtendedData apiData = APIExtendedData.GetExtendedData(oReturn, false);
                if (apiData == null)
                    return oReturn;

                string errorMessage = string.Empty;
                DataSet ds = null;

                // Stays None unless a switch case below sets it; None after the switch means this
                // method has no query for the report type and it returns early.
                DataAccess.GetQuerySubType getQueryType = DataAccess.GetQuerySubType.None;
                // Values are handed to DataAccess.GetData in the order they are added here, and
                // that order differs between cases. Some cases add the WHERE text first and then
                // the dates, others the dates first, so the Add calls inside a case should not be
                // reordered.
                List<QueryParamML> lstParam = new List<QueryParamML>();

                // Collects SQL fragments that each start with " And ", so the whole string can be
                // appended after an existing condition. It is passed as ReplaceInQuery text, which
                // means it becomes part of the statement itself rather than a bound value.
                string cmdWhere = string.Empty;
                string dateColumn = string.Empty;
                string exportFileName = string.Empty;
                string templatePath = string.Empty;
                string reportName = string.Empty;
                string reportHeader = string.Empty;

                // Only the dashboard-widget cases fill this object; for the register reports it is
                // serialized in its default state.
                ZENDAFENWebDashboardItem DashboardWidgetItem = new ZENDAFENWebDashboardItem();

                // Widens the chosen period to whole days. The start moves to 00:00:00 and the end
                // to 23:59:59 of the same day, so an end time of 14:20 becomes 23:59:59 and later
                // rows that day are included. The normalised strings are written back into
                // filter_data, so the caller's filter object is changed too.
                if (filter_data.period_from != null)
                {
                    // The string is parsed and then rebuilt from Year, Month and Day only, which
                    // drops any time part the caller sent.
                    DateTime dtFrom = ABConvert.ToDateTimeFromString(filter_data.period_from.value);
                    dtFrom = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day, 0, 0, 0);
                    filter_data.period_from.value = ABConvert.ToDateTimeString(dtFrom);
                }
                if (filter_data.period_to != null)
                {
                    DateTime dtTo = ABConvert.ToDateTimeFromString(filter_data.period_to.value);
                    dtTo = new DateTime(dtTo.Year, dtTo.Month, dtTo.Day, 23, 59, 59);
                    filter_data.period_to.value = ABConvert.ToDateTimeString(dtTo);
                }

                // Appending an always-false condition makes every query return zero rows while
                // keeping its columns. It is added before the switch so every case carries it,
                // including the inventory and asset cases that pass cmdWhere on without adding
                // filters of their own.
                if (structure_only)
                    cmdWhere += " And 1=2";

                // Grid column definitions, serialized into JsonDataTableExtn in the order they are
                // added; the widget cases leave the list empty.
                List<ZENDAFENReportColumn> lstColumns = new List<ZENDAFENReportColumn>();

                // Each case sets the query sub-type, builds filters and parameters, and describes
                // the output. A report type without a case leaves getQueryType at None and
                // everything below the switch is skipped.
                switch (report_type)
                {
                    // Physical site register: only owner and category filters apply, and no date
                    // parameters are added, so the chosen period does not narrow this report.
                    case ZENDAFENMenuMaster.Rpt_PhysicalSiteRegister:
                        {
                            getQueryType = DataAccess.GetQuerySubType.Rpt_PhysicalSiteRegister;

                            // AddFilter returns an empty string for a null or blank item, so only
                            // selected filters narrow the result. The aliases in each template (s,
                            // mst_site_categories) are inserted as written and must match the
                            // aliases the query for this sub-type uses.
                            cmdWhere += AddFilter(report_type, filter_data.site_owner, " And s.Owner_PK IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.site_category, " And mst_site_categories.id IN ({0}) ");
                            // The WHERE text is captured once, after all filters are appended, so
                            // anything added to cmdWhere later in this case would not reach the
                            // query.
                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));
                            // Every entry uses the same trailing arguments 100, false, 0. Only
                            // updated_at is given the DateTime column type; all other columns are
                            // strings.
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Owner_name", "Owner", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Site_Category", "Site Category", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Site_Type", "Site Type", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "name", "Site Code", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Latitude", "Latitude", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Longitude", "Longitude", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "country_name", "Country", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Region", "Region", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Area", "Area", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Address", "Address", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Road_access", "Road Access", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Access_Procedure", "Access Procedure", 100, false, 0));                            
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Notes", "Notes", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "site_p_created_by_user", "Created By", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Active", "Active", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "updated_at", "Updated At", 100, false, 0)); 
                        }
                        break;
                     // Logical site register: same two filters as the physical register, but the
                     // owner filter is on alias p, and there are again no date parameters.
                     case ZENDAFENMenuMaster.Rpt_LogicalSiteRegister:
                        {
                            getQueryType = DataAccess.GetQuerySubType.Rpt_LogicalSiteRegister;

                            cmdWhere += AddFilter(report_type, filter_data.site_owner, " And p.Owner_PK IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.site_category, " And mst_site_categories.id IN ({0}) ");
                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));

                            // PAT_Date, RFS_Date and GPON_Migration_Date use the Date column type
                            // and all other columns are strings. Several names repeat from the
                            // physical register (Site_Type, country_name, Region, Active); the
                            // physical-side fields carry captions such as Physical Latitude so the
                            // two sets can be told apart in the grid.
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "id", "Site Code", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Gen2", "Gen2", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Gen3", "Gen3", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "LTE", "LTE", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "L_latitude", "Logical Latitude", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "L_longitude", "Logical Longitude", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "GID", "GID", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "DPAS_Code", "DPAS Code", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Sub_Area", "Sub Area", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "L_Address", "Logical Address", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "L_Road_Access", "Logical Road Access", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.Date, "PAT_Date", "PAT Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Building_Name", "Building", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Floor_Number", "Floor No.", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Room_Type", "Room Type", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Site_Boundary", "Site Boundary", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Shared", "Shared", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "ETC_Site_ID", "ETC Site", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "L_Access_Procedure", "Logical Access Procedure", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Site_Priority", "Site Priority", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Entry_Key", "Entry Key", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "EKMS", "EKMS", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "HONEYWELL", "Honey Well", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "MANUAL_KEY", "Manual Key", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "ACCESS_CARD", "Acsess Card", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "PRIORITY", "Priority", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Cabinet_Location", "Cabinet Location", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Power_Source", "Power Source", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Account_Number", "Account Number", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Meter_Number", "Meter Number", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Counter", "Counter", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Room_Maintenance_Scope", "Room Maintenance Scope", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.Date, "RFS_Date", "RFS Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.Date, "GPON_Migration_Date", "GPON Migration Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "GPON_Migration_Planned", "GPON Migration Planned", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "PERMIT", "Permit", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "SECURITY", "Security", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "ROOM_DIMENSION", "Room Dimension", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "RAISED_FLOOR", "Raised Floor", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "STANDBY_OULET", "Standby Outlet", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "CONTACT_DETAILS", "Contact Details", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "PROJECT_TYPE", "Project Type", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "REMARKS_CANCELLED_SITES", "Remarks Cancelled Sites", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Store_Manager", "Store Manager", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Mobile_Number", "Mobile No", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Email", "Email", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Store_Timing", "Store Timing", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "FM_Company_Name", "FM Company Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "FM_Company_Contact", "FM Company Contact", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Security_Number_Email", "Secutiry Number Email", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Remarks", "Remarks", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "ring_number", "Ring Number", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "moc_id", "MOC ID", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "owner_access_ring_id", "Owner Acces Ring ID", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "candidate_code", "Candidate Code", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "candidate_status_name", "Candidate Status Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "L_Site_Type", "Logical Site Type", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "site_l_created_by_user", "Created By", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Active", "Active", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Site_P_name", "Physical Site Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "p_site_code", "Physical Site Code", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "owner_name", "Owner", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Site_Category", "Site Category", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Site_Type", "Site Type", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "p_latitude", "Physical Latitude", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "p_Longitude", "Pysical Lognitude", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "country_name", "Country", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Region", "Region", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Area", "Area", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Address", "Address", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Road_access", "Road Access", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Access_Procedure", "Access Procedure", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "p_notes", "Physical Notes", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "site_p_created_by_user", "Physical Site Created By", 100, false, 0));
 
                        }
                        break;
                    // Site time-related register: the owner filter is on mst_site_physical and the
                    // category filter on mst_site_categories, with no period parameters.
                    case ZENDAFENMenuMaster.Rpt_SiteTimeRelatedRegister:
                        {
                            getQueryType = DataAccess.GetQuerySubType.Rpt_SiteTimeRelatedRegister;

                            cmdWhere += AddFilter(report_type, filter_data.site_owner, " And mst_site_physical.Owner_PK IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.site_category, " And mst_site_categories.id IN ({0}) ");
                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));

                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "id", "Site Code", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Site_p_name", "Physical Site Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "physical_site_id", "Physical Site ID", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "name", "Name", 100, false, 0));
                            // expirydate is the only date-typed column in this report.
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.Date, "expirydate", "Expiry Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "fileattachment", "File Attachment", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Active", "Active", 100, false, 0));  
                        }
                        break;
					// Request register: it has the largest set of filters, an SLA outcome choice
					// and a selectable date column for the period.
					case ZENDAFENMenuMaster.Rpt_RequestRegister:
						{
							getQueryType = DataAccess.GetQuerySubType.Rpt_RequestRegister;                            

                            cmdWhere += AddFilter(report_type, filter_data.organization, " And r.organization_pk IN ({0}) ");
                            // txt_misc1 is a free-text search. Because this template contains
                            // '%{0}%', AddFilter escapes the typed text instead of splitting it
                            // into a list, so O'Neil becomes like '%O''Neil%'.
                            cmdWhere += AddFilter(report_type, filter_data.txt_misc1, " And r.req_user_id like '%{0}%' ");
							// Matches requests that have any chosen user in et_document_users.
							// vtype is written into the SQL as the GetHashCode value of EtRequest;
							// the same subquery pattern, keyed on other tables, is used below for
							// notes, tasks, stock lines, assets and surveys.
							cmdWhere += AddFilter(report_type, filter_data.user, " And r.id IN (Select vid from et_document_users where vtype = " + ZENDAFENMenuMaster.EtRequest.GetHashCode() + " And user_id in ({0}) ) ");
							cmdWhere += AddFilter(report_type, filter_data.site_owner, " And r.owner_pk IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.site_physical, " And r.site_p_pk IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.site_logical, " And r.site_l_pk IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.request_priority, " And r.priority_pk IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.request_severity, " And r.severity_pk IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.request_category, " And r.category_pk IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.request_sub_category, " And r.request_description_type_id IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.project, " And r.project_pk IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.request_type, " And r.request_type_pk IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.request_status, " And r.status_pk IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.rejection_code, " And r.rejection_reason_id IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.solution_code, " And r.completion_code_id IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.closure_type, " And r.closure_type IN ({0}) ");

                            // An sla value of 1 keeps closed requests that finished within their
                            // SLA minutes. A value of 2 keeps closed requests with no completion
                            // time or one over the SLA. Any other value adds nothing. Both
                            // branches test the closed status through ifnull(r.status_pk, 0), so
                            // open requests never match either choice.
                            if (ABConvert.ToInt32(filter_data.sla.value) == 1)
                                cmdWhere += " And ifnull(r.status_pk, 0) = " + ZENDAFENRequestStatus.Closed.GetHashCode() + " and completion_minute is not null and completion_minute <= sla ";
                            else if (ABConvert.ToInt32(filter_data.sla.value) == 2)
                                cmdWhere += " And ifnull(r.status_pk, 0) = " + ZENDAFENRequestStatus.Closed.GetHashCode() + " and (completion_minute is null or completion_minute > sla) ";

							// txt_misc2 searches note text and txt_misc3 searches task
							// instructions; both use the LIKE template, so the text is escaped
							// rather than split on commas.
							cmdWhere += AddFilter(report_type, filter_data.txt_misc2, " And r.id in (select vid from et_document_notes where vtype = " + ZENDAFENMenuMaster.EtRequest.GetHashCode() + " and note like '%{0}%') ");
                            cmdWhere += AddFilter(report_type, filter_data.txt_misc3, " And r.id IN (Select vid from et_document_tasks where vtype = " + ZENDAFENMenuMaster.EtRequest.GetHashCode() + " And instruction like '%{0}%' ) ");
                            // IMM_Type_FK is fixed to the Item type, so this inventory picker only
                            // matches stock lines of that kind, not parts, tools or consumables.
                            cmdWhere += AddFilter(report_type, filter_data.inventory, " And r.id IN (Select vid from et_document_stc where vtype = " + ZENDAFENMenuMaster.EtRequest.GetHashCode() + " And IMM_Type_FK = " + ZENDAFENItemType.Item.GetHashCode() + " And IMM_PK in ({0}) ) ");

                            cmdWhere += AddFilter(report_type, filter_data.asset, " And r.id IN (Select vid from et_document_asset where vtype = " + ZENDAFENMenuMaster.EtRequest.GetHashCode() + " And asset_id in ({0}) ) ");
                            cmdWhere += AddFilter(report_type, filter_data.survey_template, " And r.id IN (Select vid from et_survey where vtype = " + ZENDAFENMenuMaster.EtRequest.GetHashCode() + " And survey_template_id in ({0}) ) ");

                            // The order here is WHERE text, period start as Date, period end as
                            // DateTime, and then the date column name. Unlike the null checks at
                            // the top, these lines read period_from.value and period_to.value
                            // directly, so a missing period throws and the catch turns that into
                            // an error result.
                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));                             
                            lstParam.Add(new QueryParamML(ParamTypeML.Date, filter_data.period_from.value));
                            lstParam.Add(new QueryParamML(ParamTypeML.DateTime, filter_data.period_to.value));
                            
                            // Chooses which date column the period applies to, based on the
                            // cmb_misc1 text; an unlisted or empty choice keeps date_logged. Only
                            // these fixed names can reach the statement through this parameter.
                            string dtColumn = "date_logged";
                            switch (filter_data.cmb_misc1.value)
                            {
                                case "Requested":
                                    dtColumn = "date_requested";
                                    break;
                                case "Logged":
                                    dtColumn = "date_logged";
                                    break;
                                case "Confirmed":
                                    dtColumn = "date_confirmed";
                                    break;
                                case "Due":
                                    dtColumn = "date_due";
                                    break;
                                case "Resolved":
                                    dtColumn = "date_resolved";
                                    break;
                                case "Closed":
                                    dtColumn = "date_closed";
                                    break;
                                case "Assigned":
                                    dtColumn = "date_assigned";
                                    break;
                                case "Rejected":
                                    dtColumn = "date_rejected";
                                    break;
                                case "Arrived":
                                    dtColumn = "date_arrived";
                                    break;
                                
                            }
                            // Added last, after the two dates, as the fourth parameter of this
                            // case.
                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, dtColumn));

                            // The six request date columns use the DateTime type; sla, sla_transit
                            // and TimeRemaining are shown as strings.
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "site_l_pk", "Logical Site Code", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "tt_id", "TT ID", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "description", "Description", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "sla", "SLA", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "date_requested", "Requested Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "date_logged", "Logged Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "date_confirmed", "Cnfirmed Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "date_due", "Due Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "date_resolved", "Resolved Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "date_closed", "Closed Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "sla_transit", "SLA Transit", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "closure_type", "Closure Type", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "snag_description", "Snag Description", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "site_p_name", "Physical Site Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "request_type_name", "Request Type Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "category_name", "Category Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "organization_name", "Organization Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "priority_name", "Priority Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "severity_name", "Severity Name", 100, false, 0));
                            
                            
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "owner_name", "Owner Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "status_name", "Status", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "project_name", "Project", 100, false, 0)); 
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "candidate_status_name", "Cadodate Status", 100, false, 0)); 
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "request_description_type_name", "Sub Category", 100, false, 0)); 
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "TimeRemaining", "Time Remaining", 100, false, 0));
						}
						break;  
                    // Snag register: filters use alias s, and the inventory, asset, task and
                    // survey lookups use EtSnag as their vtype.
                    case ZENDAFENMenuMaster.Rpt_SnagRegister:
                        {
                            getQueryType = DataAccess.GetQuerySubType.Rpt_SnagRegister;

                            cmdWhere += AddFilter(report_type, filter_data.document_type, " And s.document_type IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.snag_status, " And s.status IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.request_category, " And s.category_pk IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.request_sub_category, " And s.sub_category_pk IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.request_priority, " And s.priority_pk IN ({0}) ");
                            // As in the request register, only stock lines of the Item type are
                            // matched.
                            cmdWhere += AddFilter(report_type, filter_data.inventory, " And s.id IN (Select vid from et_document_stc where vtype = " + ZENDAFENMenuMaster.EtSnag.GetHashCode() + " And IMM_Type_FK = " + ZENDAFENItemType.Item.GetHashCode() + " And IMM_PK in ({0}) ) ");
                            cmdWhere += AddFilter(report_type, filter_data.asset, " And s.id IN (Select vid from et_document_asset where vtype = " + ZENDAFENMenuMaster.EtSnag.GetHashCode() + " And asset_id in ({0}) ) ");
                            // In this report txt_misc1 searches task instructions rather than a
                            // user id, because the same filter slot is reused with a different
                            // template per report.
                            cmdWhere += AddFilter(report_type, filter_data.txt_misc1, " And s.id IN (Select vid from et_document_tasks where vtype = " + ZENDAFENMenuMaster.EtSnag.GetHashCode() + " And instruction like '%{0}%' ) ");
                            cmdWhere += AddFilter(report_type, filter_data.survey_template, " And s.id IN (Select vid from et_survey where vtype = " + ZENDAFENMenuMaster.EtSnag.GetHashCode() + " And survey_template_id in ({0}) ) ");

                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));
                            lstParam.Add(new QueryParamML(ParamTypeML.Date, filter_data.period_from.value));
                            lstParam.Add(new QueryParamML(ParamTypeML.DateTime, filter_data.period_to.value));
                             
                            // The snag date defaults to updated_at. Closed and Assigned map to
                            // closed_date and assigned_date, which differ from the request names
                            // date_closed and date_assigned; the other choices use the request
                            // names.
                            string dtColumn = "updated_at";
                            switch (filter_data.cmb_misc1.value)
                            {
                                case "Closed":
                                    dtColumn = "closed_date";
                                    break;
                                case "Assigned":
                                    dtColumn = "assigned_date";
                                    break;
                                case "Requested":
                                    dtColumn = "date_requested";
                                    break;
                                case "Logged":
                                    dtColumn = "date_logged";
                                    break;
                                case "Confirmed":
                                    dtColumn = "date_confirmed";
                                    break;
                                case "Due":
                                    dtColumn = "date_due";
                                    break;
                                case "Resolved":
                                    dtColumn = "date_resolved";
                                    break;
                                case "Rejected":
                                    dtColumn = "date_rejected";
                                    break;
                                case "Arrived":
                                    dtColumn = "date_arrived";
                                    break;
                                
                            }
                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, dtColumn));
                             
                            // assigned_date and closed_date are the only DateTime columns here,
                            // matching two of the selectable period columns.
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "document_type_name", "Document Type", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "vno", "VNo", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "description", "Description", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "status", "Status", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "user_name", "User Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "assigned_to", "Assigned To", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "assigned_date", "Assigned Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "closed_date", "Closed Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "site_l_name", "Logical Site", 100, false, 0)); 
                        }
                        break; 
                    // Inventory transaction register: no filters are built, so cmdWhere holds only
                    // the structure-only condition or nothing. It is added after the two dates,
                    // the reverse of the order used by the request and snag registers.
                    case ZENDAFENMenuMaster.Rpt_InventoryTransactionRegister:
                        {
                            getQueryType = DataAccess.GetQuerySubType.Rpt_InventoryTransactionRegister;
                             
                            lstParam.Add(new QueryParamML(ParamTypeML.Date, filter_data.period_from.value));
                            lstParam.Add(new QueryParamML(ParamTypeML.DateTime, filter_data.period_to.value));
                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));

                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "description", "Description", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "manufacturer", "Manufacturer", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "IMM_Model_Number", "Model Number", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "IMM_Part_Number", "Part Number", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "inv_type_name", "Inv. Type", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "inv_status_name", "Status", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "IMI__Supplier", "Supplier", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "warehouse_name", "Warehouse", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "IMI_Pick_Location", "Pick Location", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "IMI_Serial_No", "Serial No", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "IMI_Measure_Quantity", "Measure Qty", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "workorder_no", "Workorder No", 100, false, 0));
                        }
                        break;
                    // Asset transaction register: like the inventory case it has no filters of its
                    // own and sends the dates before cmdWhere.
                    case ZENDAFENMenuMaster.Rpt_AssetTransactionRegister:
                        {
                            getQueryType = DataAccess.GetQuerySubType.Rpt_AssetTransactionRegister;
                             
                            lstParam.Add(new QueryParamML(ParamTypeML.Date, filter_data.period_from.value));
                            lstParam.Add(new QueryParamML(ParamTypeML.DateTime, filter_data.period_to.value));
                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));

                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Site_L_PK", "Logical Site Code", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "owner_name", "Owner Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "site_p_code", "Physical Site Code", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "asset_name", "Asset Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "asset_type", "Asset Type", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Asset_Manufacturer", "Manufacturer", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Asset_Supplier", "Asset Supplier", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Asset_Model_Number", "Model No.", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Asset_Part_Number", "Part No.", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Asset_Group", "Group", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Asset_SubGroup", "Sub Group", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Serial_Number", "Serial No", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Label", "Label", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Assets_Quantity", "Asset Qty", 100, false, 0));
                            // The ten user-defined values are listed as fixed string columns
                            // udf_value_1 to udf_value_10 with generic captions.
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "udf_value_1", "UDF 1", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "udf_value_2", "UDF 2", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "udf_value_3", "UDF 3", 100, false, 0));
                             lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "udf_value_4", "UDF 4", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "udf_value_5", "UDF 5", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "udf_value_6", "UDF 6", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "udf_value_7", "UDF 7", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "udf_value_8", "UDF 8", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "udf_value_9", "UDF 9", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "udf_value_10", "UDF 10", 100, false, 0));
                            

                        }
                        break;
                    // User document submission register: department, sub-department and
                    // designation filter the user alias u.
                    case ZENDAFENMenuMaster.Rpt_UserDocumentSubmissionRegister:
                        {
                            getQueryType = DataAccess.GetQuerySubType.Rpt_UserDocumentSubmissionRegister;
                            cmdWhere += AddFilter(report_type, filter_data.department, " And u.department_id IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.sub_department, " And u.subdepartment_id IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.designation, " And u.designation_id IN ({0}) ");
                            // The "Expired Only" choice keeps documents whose expiry is set and
                            // not later than now(); any other choice shows all documents, whether
                            // or not they have expired.
                            if (filter_data.cmb_misc1.value == "Expired Only")
                                cmdWhere += " And doc.date_expiry is not null and doc.date_expiry <= now() ";  
                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));

                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "user", "User", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "mobile_no_1", "Mobile No", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "fenlavio_email", "Email", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "department", "Department", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "sub_department", "Sub Department", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "designation", "Designation", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "document_type", "Document Type", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "date_expiry", "Expiry Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "date_issued", "Issue Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "issuing_authority", "Issuing Authority", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "attachment", "Attachment", 100, false, 0));
                        }
                        break; 
					 // Widget cases fill DashboardWidgetItem instead of lstColumns: a title, an
					 // Argument naming the category field and its caption, and a SeriesList naming
					 // the value fields.
					 case ZENDAFENMenuMaster.Rpt_DashboardWidget_Request_PrioritySubCategoryBasedCount:
						{
							getQueryType = DataAccess.GetQuerySubType.Rpt_DashboardWidget_Request_PrioritySubCategoryBasedCount;

                            // The title begins with the names of the chosen request type and
                            // priority from GetMasterName, each followed by a space; later lines
                            // append to it.
                            DashboardWidgetItem.Title += FCMRIDataService.GetMasterName(apiData, ZENDAFENMenuMaster.MstRequestType, ABConvert.ToInt32(filter_data.request_type)) + " " + FCMRIDataService.GetMasterName(apiData, ZENDAFENMenuMaster.MstRequestPriority, ABConvert.ToInt32(filter_data.request_priority)) + " ";

                            // Dates go first in the widget cases, and the WHERE text is added
                            // last, after the service-impact choice has been appended.
                            lstParam.Add(new QueryParamML(ParamTypeML.Date, filter_data.period_from.value));
							lstParam.Add(new QueryParamML(ParamTypeML.DateTime, filter_data.period_to.value));

                            cmdWhere += AddFilter(report_type, filter_data.request_type, " And r.request_type_pk in ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.request_priority, " And r.priority_pk in ({0}) ");

                            // A cmb_misc1 value of "No" selects requests without service impact
                            // and marks the title with "(N) ". Any other value, including empty,
                            // selects service_impact = 1. A full title is then "<type> <priority>
                            // (N) Total Count" or "<type> <priority> Total Count".
                            if (filter_data.cmb_misc1.value == "No")
                            {
                                cmdWhere += " and ifnull(r.service_impact, 0) = 0 ";
                                DashboardWidgetItem.Title += "(N) ";
                            }
                            else
                                cmdWhere += " and ifnull(r.service_impact, 0) = 1 ";

                            DashboardWidgetItem.Title += "Total Count";

                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));

                            // The query's sub_category_name column becomes the category axis and
                            // cnt the single series, each with its display caption.
                            DashboardWidgetItem.Argument = new ZENDAFENWebDashboardItemFieldCaption("sub_category_name", "Sub Category");
                            DashboardWidgetItem.SeriesList = new List<ZENDAFENWebDashboardItemFieldCaption>() { new ZENDAFENWebDashboardItemFieldCaption("cnt", "Count") };
                        }
                        break;
					 // Weekly widget: same filters and service-impact choice as the previous
					 // widget, grouped by week instead of sub-category.
					 case ZENDAFENMenuMaster.Rpt_DashboardWidget_Request_WeeklyCountWithSLA:
						{
							getQueryType = DataAccess.GetQuerySubType.Rpt_DashboardWidget_Request_WeeklyCountWithSLA;

                            DashboardWidgetItem.Title += FCMRIDataService.GetMasterName(apiData, ZENDAFENMenuMaster.MstRequestType, ABConvert.ToInt32(filter_data.request_type)) + " " + FCMRIDataService.GetMasterName(apiData, ZENDAFENMenuMaster.MstRequestPriority, ABConvert.ToInt32(filter_data.request_priority)) + " ";

                            lstParam.Add(new QueryParamML(ParamTypeML.Date, filter_data.period_from.value));
							lstParam.Add(new QueryParamML(ParamTypeML.DateTime, filter_data.period_to.value));
                            cmdWhere += AddFilter(report_type, filter_data.request_type, " And r.request_type_pk in ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.request_priority, " And r.priority_pk in ({0}) ");

                            if (filter_data.cmb_misc1.value == "No")
                            {

                                cmdWhere += " and ifnull(r.service_impact, 0) = 0 ";
                                DashboardWidgetItem.Title += "(N) ";
                            }
                            else
                                cmdWhere += " and ifnull(r.service_impact, 0) = 1 ";

                            DashboardWidgetItem.Title += "Weekly Count with SLA";
                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));

                            DashboardWidgetItem.Argument = new ZENDAFENWebDashboardItemFieldCaption("week_no", "Week");
                            // There are two series: the count per week_no and sla_acheived,
                            // captioned as a percentage. The field names must match the query's
                            // result columns exactly, spelling included.
                            DashboardWidgetItem.SeriesList = new List<ZENDAFENWebDashboardItemFieldCaption>() { new ZENDAFENWebDashboardItemFieldCaption("cnt", "Count"), new ZENDAFENWebDashboardItemFieldCaption("sla_acheived", "SLA %") };
                        }
                        break;
					 // This widget has no service-impact choice. Affecting and non-affecting
					 // counts come back as separate series, so the title is completed in a single
					 // step.
					 case ZENDAFENMenuMaster.Rpt_DashboardWidget_Request_PriorityCategoryBasedSerNonSerCount:
						{
							getQueryType = DataAccess.GetQuerySubType.Rpt_DashboardWidget_Request_PriorityCategoryBasedSerNonSerCount;

                            DashboardWidgetItem.Title += FCMRIDataService.GetMasterName(apiData, ZENDAFENMenuMaster.MstRequestType, ABConvert.ToInt32(filter_data.request_type)) + " " + FCMRIDataService.GetMasterName(apiData, ZENDAFENMenuMaster.MstRequestPriority, ABConvert.ToInt32(filter_data.request_priority)) + " Service/Non-Service Count";

                            lstParam.Add(new QueryParamML(ParamTypeML.Date, filter_data.period_from.value));
							lstParam.Add(new QueryParamML(ParamTypeML.DateTime, filter_data.period_to.value));
                            cmdWhere += AddFilter(report_type, filter_data.request_type, " And r.request_type_pk in ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.request_priority, " And r.priority_pk in ({0}) ");
							lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));

							DashboardWidgetItem.Argument = new ZENDAFENWebDashboardItemFieldCaption("category_name", "Category");
							DashboardWidgetItem.SeriesList = new List<ZENDAFENWebDashboardItemFieldCaption>() { new ZENDAFENWebDashboardItemFieldCaption("cntAffecting", "Affecting"), new ZENDAFENWebDashboardItemFieldCaption("cntNonAffecting", "Non Affecting") };
						}
						break;
					 // Open/close widget: same service-impact switch as the count widgets, with
					 // open and closed counts per category as its two series.
					 case ZENDAFENMenuMaster.Rpt_DashboardWidget_Request_PriorityCategoryBasedOpenCloseCount:
						{
							getQueryType = DataAccess.GetQuerySubType.Rpt_DashboardWidget_Request_PriorityCategoryBasedOpenCloseCount;

                            DashboardWidgetItem.Title += FCMRIDataService.GetMasterName(apiData, ZENDAFENMenuMaster.MstRequestType, ABConvert.ToInt32(filter_data.request_type)) + " " + FCMRIDataService.GetMasterName(apiData, ZENDAFENMenuMaster.MstRequestPriority, ABConvert.ToInt32(filter_data.request_priority)) + " ";

                            lstParam.Add(new QueryParamML(ParamTypeML.Date, filter_data.period_from.value));
							lstParam.Add(new QueryParamML(ParamTypeML.DateTime, filter_data.period_to.value));

                            cmdWhere += AddFilter(report_type, filter_data.request_type, " And r.request_type_pk in ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.request_priority, " And r.priority_pk in ({0}) ");

                            if (filter_data.cmb_misc1.value == "No")
                            {

                                cmdWhere += " and ifnull(r.service_impact, 0) = 0 ";
                                DashboardWidgetItem.Title += "(N) ";
                            }
                            else
                                cmdWhere += " and ifnull(r.service_impact, 0) = 1 ";

                            DashboardWidgetItem.Title += "Open/Close Count";

                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));

							DashboardWidgetItem.Argument = new ZENDAFENWebDashboardItemFieldCaption("category_name", "Category");
							DashboardWidgetItem.SeriesList = new List<ZENDAFENWebDashboardItemFieldCaption>() { new ZENDAFENWebDashboardItemFieldCaption("cntOpen", "Open"), new ZENDAFENWebDashboardItemFieldCaption("cntClosed", "Closed") };
						}
						break;

                    // Survey register: a selected survey template adds one result column per
                    // template field, on top of the usual site, asset and status filters.
                    case ZENDAFENMenuMaster.Rpt_SurveyRegister:
                        {
                            getQueryType = DataAccess.GetQuerySubType.Rpt_SurveyRegister;

                            // Single quotes are stripped before conversion, so a selection of '7'
                            // gives 7. That id decides which dynamic columns
                            // GetSurveyTemplateFields adds, and 0 adds none. A null
                            // survey_template or value throws here, and the catch returns an error
                            // result.
                            int surveyID = ABConvert.ToInt32(filter_data.survey_template.value.Replace("'", ""));

                            string surveyTemplateFields = GetSurveyTemplateFields(apiData, surveyID);

                            // The same survey_template value is also used as an ordinary IN filter
                            // on sv.survey_template_id.
                            cmdWhere += AddFilter(report_type, filter_data.survey_template, " And sv.survey_template_id IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.site_owner, " And mst_site_physical.Owner_PK IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.site_physical, " And mst_site_physical.id IN ({0}) ");
                            cmdWhere += AddFilter(report_type, filter_data.site_logical, " And mst_site_logical.id IN ({0}) ");
                            // Asset matching uses EtSurvey as vtype and is keyed on survey.id
                            // rather than sv.
                            cmdWhere += AddFilter(report_type, filter_data.asset, " And survey.id IN (Select vid from et_document_asset where vtype = " + ZENDAFENMenuMaster.EtSurvey.GetHashCode() + " And asset_id in ({0}) ) ");
                            cmdWhere += AddFilter(report_type, filter_data.survey_status, " And survey.status IN ({0}) ");

                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));
                            lstParam.Add(new QueryParamML(ParamTypeML.Date, filter_data.period_from.value));
                            lstParam.Add(new QueryParamML(ParamTypeML.DateTime, filter_data.period_to.value));

                            // The choices mirror the work order register, except that Approved
                            // maps to approval_datetime for the survey's own date.
                            string dtColumn = "Date_Created";
                            switch (filter_data.cmb_misc1.value)
                            {
                                case "Created":
                                    dtColumn = "Date_Created";
                                    break;
                                case "Scheduled":
                                    dtColumn = "Date_Scheduled";
                                    break;
                                case "Started":
                                    dtColumn = "Date_Started";
                                    break;
                                case "Due":
                                    dtColumn = "Date_Due";
                                    break;
                                case "Closed":
                                    dtColumn = "Date_Closed";
                                    break;
                                case "Assigned":
                                    dtColumn = "date_assigned";
                                    break;
                                case "Rejected":
                                    dtColumn = "date_rejected";
                                    break;
                                case "Arrived":
                                    dtColumn = "date_arrived";
                                    break;
                                case "Approved":
                                    dtColumn = "approval_datetime";
                                    break;
                            }
                            // Three ReplaceInQuery entries follow the dates in this order: the
                            // survey date column, the json_extract select list, and the work-order
                            // date column.
                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, dtColumn));

                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, surveyTemplateFields));
                            // The same date of a work order; it keeps its approval in date_approved.
                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, dtColumn == "approval_datetime" ? "date_approved" : dtColumn));

                            // Only five fixed columns are listed; the per-field survey columns
                            // produced by surveyTemplateFields are not added to lstColumns.
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "document_type", "Document Type", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "document_no", "Document No", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "logical_site_code", "Logical Site Code", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "physical_site_code", "Physical Site Code", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "owner_name", "Owner Name", 100, false, 0));

                        }
                        break;

                    // User pending document report: same department filters and "Expired Only"
                    // choice as the submission register, with fewer output columns.
                    case ZENDAFENMenuMaster.Rpt_UserPendingDocument:
						{
							getQueryType = DataAccess.GetQuerySubType.Rpt_UserPendingDocument;

                            cmdWhere += AddFilter(report_type, filter_data.department, " And u.department_id IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.sub_department, " And u.subdepartment_id IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.designation, " And u.designation_id IN ({0}) ");

                            if (filter_data.cmb_misc1.value == "Expired Only")
                                cmdWhere += " And doc.date_expiry is not null and doc.date_expiry <= now() "; 
                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));

                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "name", "Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "mobile_no_1", "Mobile No", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "fenlavio_email", "Email", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "department", "Department", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "sub_department", "Sub Department", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "designation", "Designation", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "document_type", "Document Type", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "date_expiry", "Expiry Date", 100, false, 0));
                           
						}
						break;
					// User status report: it has no date parameters, so the chosen period does not
					// narrow it; user_status filters ust.status_id.
					case ZENDAFENMenuMaster.Rpt_UserStatus:
						{
							getQueryType = DataAccess.GetQuerySubType.Rpt_UserStatus;

                            cmdWhere += AddFilter(report_type, filter_data.department, " And u.department_id IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.sub_department, " And u.subdepartment_id IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.user_status, " And ust.status_id IN ({0}) ");
							lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));  

                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "active_on_shift", "Active on Shift", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "assistance_required", "Assistance Required", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "name", "Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "open_work_order", "Open Work Order", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "department_name", "Department", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "sub_department_name", "Sub Department", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "designation_name", "Designation", 100, false, 0));

                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "mobile_no_1", "Mobile 1", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "mobile_no_2", "Mobile 2", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "team", "Team", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "fenlavio_email", "Email", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "vehicle", "Vehicle", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "function", "Function", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "main_proficiency_name", "Main Proficiency", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "alt_proficiency_name", "Alt. Proficiency", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Longitude", "Longitude", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Latitude", "Latitude", 100, false, 0));

                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Status", "Status", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "Status_date", "Status Date", 100, false, 0));
						}
						break; 

                    // User status log: same filters as the status report, but the two dates are
                    // added before the WHERE text so the log can be cut to the period.
                    case ZENDAFENMenuMaster.Rpt_UserStatusLog:
						{
							getQueryType = DataAccess.GetQuerySubType.Rpt_UserStatusLog;
                            lstParam.Add(new QueryParamML(ParamTypeML.Date, filter_data.period_from.value));
                            lstParam.Add(new QueryParamML(ParamTypeML.DateTime, filter_data.period_to.value));

                            cmdWhere += AddFilter(report_type, filter_data.department, " And u.department_id IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.sub_department, " And u.subdepartment_id IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.user_status, " And ust.status_id IN ({0}) ");
							lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));  

                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "name", "Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "department_name", "Department", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "sub_department_name", "Sub Department", 100, false, 0));
 
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Status", "Status", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "Status_date", "Status Date", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Longitude", "Longitude", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "Latitude", "Latitude", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "vehicle", "Vehicle", 100, false, 0)); 
                        }
						break;
					// Work order register: filters use alias w, except the owner filter, which is
					// on the joined mst_site_physical.
					case ZENDAFENMenuMaster.Rpt_WorkOrderRegister:
						{
							getQueryType = DataAccess.GetQuerySubType.Rpt_WorkOrderRegister;                            

                            cmdWhere += AddFilter(report_type, filter_data.workorder_category, " And w.wo_category_pk IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.department, " And w.Department_PK IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.sub_department, " And w.Sub_Department_PK IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.business_category, " And w.Business_Category_PK IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.project, " And w.Project_PK IN ({0}) ");							
							cmdWhere += AddFilter(report_type, filter_data.site_owner, " And mst_site_physical.Owner_PK IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.site_physical, " And w.Site_PK IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.site_logical, " And w.Site_L_PK IN ({0}) ");
							cmdWhere += AddFilter(report_type, filter_data.workorder_status, " And w.wo_status_pk IN ({0}) ");
							// User, asset and stock lookups here use EtWorkOrder as vtype, so only
							// links recorded against work orders match.
							cmdWhere += AddFilter(report_type, filter_data.user, " And w.id IN (Select vid from et_document_users where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() + " And user_id in ({0}) ) ");
							cmdWhere += AddFilter(report_type, filter_data.asset, " And w.id IN (Select vid from et_document_asset where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() + " And asset_id in ({0}) ) ");
							// Parts, tools, consumables and inventory share the et_document_stc
							// lookup and differ only in IMM_Type_FK, so each picker matches only
							// stock lines of its own item type.
							cmdWhere += AddFilter(report_type, filter_data.parts, " And w.id IN (Select vid from et_document_stc where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() + " And IMM_Type_FK = " + ZENDAFENItemType.Part.GetHashCode() + " And IMM_PK in ({0}) ) ");
							cmdWhere += AddFilter(report_type, filter_data.tools, " And w.id IN (Select vid from et_document_stc where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() + " And IMM_Type_FK = " + ZENDAFENItemType.Tool.GetHashCode() + " And IMM_PK in ({0}) ) ");
							cmdWhere += AddFilter(report_type, filter_data.consumable, " And w.id IN (Select vid from et_document_stc where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() + " And IMM_Type_FK = " + ZENDAFENItemType.Consumable.GetHashCode() + " And IMM_PK in ({0}) ) ");
							cmdWhere += AddFilter(report_type, filter_data.inventory, " And w.id IN (Select vid from et_document_stc where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() + " And IMM_Type_FK = " + ZENDAFENItemType.Item.GetHashCode() + " And IMM_PK in ({0}) ) ");
                            cmdWhere += AddFilter(report_type, filter_data.txt_misc1, " And w.id IN (Select vid from et_document_tasks where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() + " And instruction like '%{0}%' ) ");
                            cmdWhere += AddFilter(report_type, filter_data.txt_misc2, " And w.id in (select vid from et_document_notes where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() + " and note like '%{0}%') ");
                            cmdWhere += AddFilter(report_type, filter_data.survey_template, " And w.id IN (Select vid from et_survey where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() + " And survey_template_id in ({0}) ) ");

                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, cmdWhere));                             
                            lstParam.Add(new QueryParamML(ParamTypeML.Date, filter_data.period_from.value));
                            lstParam.Add(new QueryParamML(ParamTypeML.DateTime, filter_data.period_to.value));
                            
                            // Defaults to Date_Created; Approved maps to date_approved, the same
                            // column the survey register passes as its third text parameter.
                            string dtColumn = "Date_Created";
                            switch (filter_data.cmb_misc1.value)
                            {
                                case "Created":
                                    dtColumn = "Date_Created";
                                    break;
                                case "Scheduled":
                                    dtColumn = "Date_Scheduled";
                                    break;
                                case "Started":
                                    dtColumn = "Date_Started";
                                    break;
                                case "Due":
                                    dtColumn = "Date_Due";
                                    break;
                                case "Closed":
                                    dtColumn = "Date_Closed";
                                    break;
                                case "Assigned":
                                    dtColumn = "date_assigned";
                                    break;
                                case "Rejected":
                                    dtColumn = "date_rejected";
                                    break;
                                case "Arrived":
                                    dtColumn = "date_arrived";
                                    break;
                                case "Approved":
                                    dtColumn = "date_approved";
                                    break;
                            }
                            lstParam.Add(new QueryParamML(ParamTypeML.ReplaceInQuery, dtColumn));

                            // Five DateTime columns give each work order date, while counts such
                            // as no_of_user, total_task and open_task are shown as strings.
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "vno", "VNo", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "tag", "Tag", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "owner_name", "Owner Name", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "site_code", "Site Code", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "status", "Status", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "wo_category", "WO Category", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "department_name", "Department", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "sub_department_name", "Sub Department", 100, false, 0));
                            
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "project_name", "Project", 100, false, 0));
							lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "description", "Description", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "Date_Created", "Date Created", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "Date_Scheduled", "Date Scheduled", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "Date_Due", "Date Due", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "Date_Started", "Date Started", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.DateTime, "Date_Closed", "Date Closed", 100, false, 0));

                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "created_by_user", "Created By", 100, false, 0));
                           
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "no_of_user", "No. of User", 100, false, 0));
                             
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "assigned_users", "Assigned User", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "total_task", "Total Task", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "open_task", "Open Task", 100, false, 0));


                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "attachments", "Attachments", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "notes", "Notes", 100, false, 0));
                            lstColumns.Add(new ZENDAFENReportColumn(ZENDAFENReportGridColumnType.String, "inventory_nos", "Inventory Nos", 100, false, 0));
                             
                        }
						break; 
                } 

                // Reached when no case matched: oReturn still holds Error and the message "Error".
                if (getQueryType == DataAccess.GetQuerySubType.None)
                    return oReturn;
                 
                // Any non-blank errorMessage returns a fresh Error result with that text, so the
                // schema and metadata are dropped.
                ds = DataAccess.GetData(apiData, getQueryType, out errorMessage, lstParam.ToArray());
                if (!string.IsNullOrWhiteSpace(errorMessage))
                    return new ABServiceRetObject(APIReturnCode.Error, errorMessage); 

                // The schema and both metadata strings are written before rows are checked, so a
                // structure-only or empty result still carries them.
                oReturn.WriteDatasetSchema(ds);

                 oReturn.JsonDataTableExtn = ABConvert.ClassToJson(lstColumns);
                 oReturn.JsonDataTableExtn2 = ABConvert.ClassToJson(DashboardWidgetItem);
 
                // ModifyDataset runs only when rows exist, and only the first table is serialized
                // into JsonDataTable.
                if (!ABConvert.IsEmptyDataSet(ds))
                {
                    ModifyDataset(report_type, filter_data, getQueryType, ds);
                    oReturn.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);
                    oReturn.Message = "";
                    oReturn.ReturnCode = APIReturnCode.Ok;

                    return oReturn;
                }



                // An empty result still counts as Ok; JsonDataTable is left unset, and the caller
                // relies on the schema and metadata alone.
                oReturn.Message = "";
                oReturn.ReturnCode = APIReturnCode.Ok;

                return oReturn;
            }
            catch (Exception e)
            {
               // Any exception in the steps above becomes an Error result. Its message starts with
               // "API: GetReportData" and the report type name, followed by the exception text on
               // a new line.
               return new ABServiceRetObject(APIReturnCode.Error, "API: GetReportData " + report_type.ToString() + Environment.NewLine + e.Message.ToString());
            }
        }
         
        /// <summary>
        /// Builds a select fragment with one json_extract per template field. Captions "Room Temp
        /// (C)" and a field of type Attachment give " json_extract(survey_values, '$.RoomTempC') as
        /// `RoomTempC`, ". Every entry ends with ", ", so the fragment has to sit before further
        /// select items. Each failed step returns an empty string, and the report then runs without
        /// survey columns.
        /// </summary>
        private static string GetSurveyTemplateFields(APIExtendedData apiData, int survey_template_id)
        {
            // A zero id skips the database lookup entirely.
            if (survey_template_id == 0)
                return string.Empty;

            // survey_template_id is an int, so the text joined into this statement is only digits,
            // with at most a leading minus sign.
            DataSet ds = FCMRIDataService.GetMiscData(apiData, "Select json_data From mst_survey where id = " +survey_template_id);
            if (ZENDAFENValidateData.IsNotValidDataSet(ds))
                return string.Empty; 

            // Only the first row's json_data is read; a blank value ends the method with no
            // fields.
            string jsonData = ABConvert.ToString(ds.Tables[0].Rows[0]["json_data"]);
            if (string.IsNullOrWhiteSpace(jsonData))
                return string.Empty;

            // The JSON is turned into a table whose rows must provide FieldType and Caption
            // columns.
            DataTable dt = ABConvert.JsonToDataTable(jsonData);
            if (dt == null || dt.Rows.Count <= 0)
                return string.Empty;

            List<string> lstData = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                // Fields of type Attachment are left out of the select list.
                if (ABConvert.ToString(dr["FieldType"]) == "Attachment")
                    continue;

                string val = ABConvert.ToString(dr["Caption"]);
                // Duplicates are removed by raw caption before cleaning, so "A-B" and "AB" are
                // both kept and both produce the alias AB.
                if (!lstData.Contains(val))
                    lstData.Add(val);
            }

            if (lstData.Count <= 0)
                return string.Empty;

           string qry = string.Empty;

            foreach (string s in lstData)
            {
                // Removes spaces, brackets, commas, dots, slashes, hyphens, quotes, backquotes and
                // backslashes, so that the same string can serve as the JSON path key and the
                // backquoted alias; letters, digits, underscores and any other characters are
                // kept.
                string strField = s.Replace(" ", "").Replace("(", "").Replace(")", "").Replace("-", "").Replace("/", "").Replace("[", "").Replace("]", "").Replace(",", "").Replace(".", "").Replace("'", "").Replace("`", "").Replace("\\", "").Replace("\"", "");

               qry += " json_extract(survey_values, '$." + strField + "') as `" + strField  + "`, ";
                
            }
        
            // Entries are joined in template order, so the extra result columns appear in the
            // order the fields were defined.
            return qry;
        }


        /// <summary>
        /// Turns one filter item into SQL text by replacing {0} in the template. Null or blank
        /// items give an empty string, so callers can append the result every time without
        /// checking.
        /// </summary>
        private static string AddFilter(ZENDAFENMenuMaster report_type, ZENDAFENReportFilterItem filter, string query)
        {
            if (filter == null)
                return string.Empty;

            if (IsBlank(filter.value))
                return string.Empty;

            // LIKE templates get the whole value escaped as one piece of text. All other templates
            // get a comma list from ToSqlValueList, so "3,5" becomes 3,5 and "a,b" becomes
            // 'a','b'.
            if (query.Contains("'%{0}%'"))
                return query.Replace("{0}", EscapeSqlText(filter.value));

            return query.Replace("{0}", ToSqlValueList(filter.value));
        }

        /// <summary>
        /// Doubles each backslash and each single quote, so a\b'c becomes a\\b''c. The value goes
        /// through ABConvert.ToString first.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return ABConvert.ToString(value).Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Converts "12, 'abc', x'y, '5'" into 12,'abc','x''y','5'. Bare whole numbers, with an
        /// optional sign, stay unquoted. An item already wrapped in single quotes loses them and is
        /// quoted again, so '5' stays a string. Everything else is escaped and quoted; 1.5 fails
        /// the integer parse and is quoted.
        /// </summary>
        private static string ToSqlValueList(string value)
        {
            List<string> items = new List<string>();
            foreach (string part in ABConvert.ToString(value).Split(','))
            {
                string item = part.Trim();
                long number;
                // The length check of 2 stops a lone ' from counting as both the opening and the
                // closing quote.
                if (item.Length >= 2 && item.StartsWith("'") && item.EndsWith("'"))
                    item = item.Substring(1, item.Length - 2);
                else if (long.TryParse(item, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number))
                {
                    items.Add(item);
                    continue;
                }

                // Empty items, for instance from a trailing comma, become ''.
                items.Add("'" + EscapeSqlText(item) + "'");
            }

            return string.Join(",", items);
        }

        /// <summary>
        /// Treats a value as blank when nothing but whitespace is left once empty quote pairs are
        /// removed.
        /// </summary>
        private static bool IsBlank(string value)
        {
            // Every '' pair is removed first, so '' and '' '' count as blank while "," does not.
            value = ABConvert.ToString(value).Replace("''", "");
            if (string.IsNullOrWhiteSpace(value))
                return true;

            return false;
        } 
         
        /// <summary>
        /// Makes sure the first table has a RowType column and then passes the dataset to
        /// UpdateRowType. It is called only for non-empty datasets, so Tables[0] exists.
        /// </summary>
        private static void ModifyDataset(ZENDAFENMenuMaster ReportType, ZENDAFENReportFilter filter_data, DataAccess.GetQuerySubType QueryType, DataSet ds)
        {
            if (!ds.Tables[0].Columns.Contains("RowType"))
                ds.Tables[0].Columns.Add("RowType");

            UpdateRowType(ReportType, ds);
        }

        /// <summary>
        /// As written it changes nothing in the dataset, so any RowType values stay as
        /// ModifyDataset left them.
        /// </summary>
        private static void UpdateRowType(ZENDAFENMenuMaster ReportType, DataSet ds)
        {
        }


        /// <summary>
        /// Returns the id of the view with this name for the report type, creating the view when it
        /// is absent; 0 means the insert failed. The name is escaped for the lookup text but sent
        /// as a String parameter for the insert.
        /// </summary>
        internal static int GetViewID(APIExtendedData apiData, ZENDAFENMenuMaster report_type, string view_name)
        {
            string safeViewName = ABConvert.ToString(view_name).Replace("\\", "\\\\").Replace("'", "''");
            DataSet ds = FCMRIDataService.GetMiscData(apiData,
                "select id from con_report_views where report_type = " + report_type.GetHashCode() + " and name = '" + safeViewName + "'");

            // A valid dataset means a matching row exists; if the name appears more than once, the
            // first returned row's id is used.
            if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                return ABConvert.ToInt32(ds.Tables[0].Rows[0]["id"]);

            List<SetDataInfo> lstSetData = new List<SetDataInfo>();
            // Insert values in order: the current time, the report type's GetHashCode value, and
            // the raw view name.
            lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveNewReportView, new QueryParamML[] {
                new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                new QueryParamML(ParamTypeML.Int, report_type.GetHashCode()),
                new QueryParamML(ParamTypeML.String, view_name)
            }));

            ABServiceRetObject oReturn = DataAccess.SetData(apiData, lstSetData);
            if (oReturn.ReturnCode == APIReturnCode.Ok)
                return ABConvert.ToInt32(lstSetData[0].NewInsertedID);

            return 0;
        }
        /// <summary>
        /// Replaces a view's stored column layout with lstColumns. The batch starts with
        /// DeleteReportColumns for this report type and view, then adds one SaveUpdate_ReportView
        /// entry per column, and everything is sent in one SetData call. Keeping the delete first
        /// means saving replaces the columns rather than adding to them.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_ReportView(APIExtendedData apiData, ZENDAFENMenuMaster report_type, string view_name, List<ZENDAFENReportColumn> lstColumns)
        {
            ABServiceRetObject oReturn = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                int viewId = FCMRIReportService.GetViewID(apiData, report_type, view_name);
                // GetViewID returns 0 only when creating a missing view fails, so nothing is
                // deleted or written in that case.
                if (viewId == 0)
                    return new ABServiceRetObject(APIReturnCode.Error, "Unable to create new view");

                List<SetDataInfo> lstSetData = new List<SetDataInfo>();

                lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.DeleteReportColumns, new QueryParamML[] {
                new QueryParamML(ParamTypeML.Int, report_type.GetHashCode()),
                new QueryParamML(ParamTypeML.Int, viewId)
            }));

                // seq records each column's position starting at 1, so the stored order follows
                // lstColumns; three columns get 1, 2 and 3.
                int seq = 1;
                foreach (ZENDAFENReportColumn oColumn in lstColumns)
                {
                    // Values per column: the time, the report type number and name, the view id,
                    // the column name, caption, width and group index, total_required as 1 or 0,
                    // the sequence, and the column type's GetHashCode value.
                    lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_ReportView, new QueryParamML[] {
                            new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                            new QueryParamML(ParamTypeML.Int, report_type.GetHashCode()),
                            new QueryParamML(ParamTypeML.String, report_type.ToString()),
                            new QueryParamML(ParamTypeML.Int, viewId),
                            new QueryParamML(ParamTypeML.String, oColumn.name),
                            new QueryParamML(ParamTypeML.String, oColumn.caption),
                            new QueryParamML(ParamTypeML.Int, oColumn.width),
                            new QueryParamML(ParamTypeML.Int, oColumn.group_index),
                            new QueryParamML(ParamTypeML.Int, oColumn.total_required ? 1 : 0),
                            new QueryParamML(ParamTypeML.Int, seq ),
new QueryParamML(ParamTypeML.Int, oColumn.column_type.GetHashCode() ),
                        })); 

                    seq++;
                }
                // The SetData result is returned as it is. An empty lstColumns sends only the
                // delete, which leaves the view with no columns.
                return DataAccess.SetData(apiData, lstSetData);
            }
            catch (Exception e)
            {
                // The exception is logged with no API data and returned as Error under the method
                // name; a null lstColumns throws in the loop and ends up here.
                ZENDAFENLogger.LogException(null as APIExtendedData, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_ReportView " + Environment.NewLine + e.Message.ToString());
            }
        }

    }
}
