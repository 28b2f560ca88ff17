/*
 * Drives the report service as the admin. Every Rpt_ report is asked for its column structure and
 * its rows, filters are narrowed to data the test has just created, and saved column views are
 * created, made the default and deleted. Filter fetches the filter a report offers and fixes the
 * period to one whole year, and Data_ posts that filter to GetReportData and returns the reply
 * through host.Json0. Tests that need rows first save masters or documents through the data
 * service, then set a filter field's value to the new id as a string. Row data arrives as JSON
 * text in JsonDataTable and is parsed with JArray.Parse.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZENDAFEN.Tests
{
    /// <summary>Report data with its filters, and saved column views.</summary>
    [Collection("host")]
    public class ReportTests
    {
        /// <summary>
        /// Report operations go to the report service, while the masters and documents that the
        /// reports read are saved through the data service named below.
        /// </summary>
        const string Report = "ZENDAFENReportService";
        const string Data = "ZENDAFENDataService";
        readonly HostFixture host;

        public ReportTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>The filter GetReportFilter offers, over the whole of 2026 unless changed.</summary>
        JObject Filter(ZENDAFENMenuMaster report_type)
        {
            // The filter is the JSON the report offers, edited in place; callers overwrite further
            // values before sending it back to GetReportData.
            JObject filter = (JObject)host.Json(host.PostAsAdmin(Report, "GetReportFilter", new { report_type }));
            filter["period_from"]["value"] = "2026-01-01";
            filter["period_to"]["value"] = "2026-12-31";
            return filter;
        }

        /// <summary>
        /// With structure_only true the service is asked for columns without rows.
        /// </summary>
        JObject Data_(ZENDAFENMenuMaster report_type, JObject filter_data, bool structure_only = false)
        {
            return host.Json0(host.PostAsAdmin(Report, "GetReportData", new { report_type, filter_data, structure_only }));
        }

        [Fact]
        public void Every_report_gives_its_columns_and_its_data()
        {
            // Every enum member whose name starts with Rpt_ is treated as a report, so a newly
            // added report member is covered without changing this test.
            foreach (ZENDAFENMenuMaster report_type in Enum.GetValues(typeof(ZENDAFENMenuMaster)).Cast<ZENDAFENMenuMaster>().Where(m => m.ToString().StartsWith("Rpt_")))
            {
                JObject filter = Filter(report_type);
                JObject structure = Data_(report_type, filter, true);
                // A structure-only reply carries no rows, so JsonDataTable is null.
                Assert.Null((string)structure["JsonDataTable"]);
                // The full data call is made for each report, but its rows are not examined here.
                Data_(report_type, filter);
            }

            // Rpt_UserStatus is checked further. Its rows include a user named Administrator, and
            // the column list in JsonDataTableExtn has an open_work_order column.
            JArray users = JArray.Parse((string)Data_(ZENDAFENMenuMaster.Rpt_UserStatus, Filter(ZENDAFENMenuMaster.Rpt_UserStatus))["JsonDataTable"]);
            Assert.Contains(users, u => (string)u["name"] == "Administrator");
            Assert.Contains(JArray.Parse((string)Data_(ZENDAFENMenuMaster.Rpt_UserStatus, Filter(ZENDAFENMenuMaster.Rpt_UserStatus), true)["JsonDataTableExtn"]), c => (string)c["name"] == "open_work_order");
        }

        [Fact]
        public void A_report_filter_narrows_the_rows()
        {
            string department = "Dept " + Guid.NewGuid().ToString("N");
            // Only the one user saved next belongs to this new department, so a filter on it
            // should leave that user alone.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_DepartmentMaster", new { master_type = ZENDAFENMenuMaster.MstUserDepartment, new_mode = true, info = new { id = 0, name = department } }));
            int department_id = host.IdOf(ZENDAFENMasterListType.fltDepartment, department);
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_UserMaster", new { master_type = ZENDAFENMenuMaster.MstUser, new_mode = true, info = new { id = 0, Name = "Filtered User", Userid = Guid.NewGuid().ToString("N").Substring(0, 10), department = new { id = department_id, name = department } } }));

            JObject filter = Filter(ZENDAFENMenuMaster.Rpt_UserStatus);
            // Filter values are set as strings, ids included.
            filter["department"]["value"] = department_id.ToString();
            // Exactly one row is expected, the user saved above.
            Assert.Equal(new[] { "Filtered User" }, JArray.Parse((string)Data_(ZENDAFENMenuMaster.Rpt_UserStatus, filter)["JsonDataTable"]).Select(u => (string)u["name"]));
        }

        [Fact]
        public void The_survey_register_lists_the_values_of_the_chosen_template()
        {
            string description = "Register " + Guid.NewGuid().ToString("N");
            // The template's json_data is text holding a JSON list of two fields, and the survey
            // values saved below are keyed RoomTemp.
            host.Json(host.PostAsAdmin(Data, "Save_Survey_Configuration", new { new_mode = true, info = new { id = 0, description, json_data = "[{\"Caption\":\"Room Temp\",\"FieldType\":\"Text\"},{\"Caption\":\"Photo\",\"FieldType\":\"Attachment\"}]" } }));
            int template_id = host.IdOf(ZENDAFENMasterListType.fltSurveyTemplate, description);
            // host.Site returns a pair of ids, and index 1 is used as the logical site.
            int[] site = host.Site();
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_SurveyTransaction", new { master_type = ZENDAFENMenuMaster.EtSurvey, vid = 0, info_list = new[] { new { id = 0, logical_site_ids = site[1].ToString(), user = new { id = 1 }, survey_template = new { id = template_id }, status = ZENDAFENSurveyStatus.Created, date_created = "2026-06-01 09:00:00" } } }));
            // The survey id is read back with a query on the new template id, which matches
            // exactly one survey because the template was just created.
            int survey = (int)host.Json(host.PostAsAdmin(Data, "Get_Data", new { query = "select id from et_survey where survey_template_id = " + template_id })).Single()["id"];
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_SurveyValues", new { info = new { survey_template_id = template_id, document_id = survey, document_type = ZENDAFENMenuMaster.EtSurvey, user_id = 1, json_data = "{\"RoomTemp\":\"21\"}" } }));

            JObject filter = Filter(ZENDAFENMenuMaster.Rpt_SurveyRegister);
            filter["survey_template"]["value"] = template_id.ToString();
            JToken row = JArray.Parse((string)Data_(ZENDAFENMenuMaster.Rpt_SurveyRegister, filter)["JsonDataTable"]).Single();
            Assert.Equal(survey, (int)row["document_no"]);
            // The value is shown as JSON text, so it keeps its quotes.
            Assert.Equal("\"21\"", (string)row["RoomTemp"]);
            // Values kept for a work order are listed beside those of the survey.
            int order = int.Parse((string)host.Json0(host.PostAsAdmin(Data, "SaveUpdate_WorkOrder", new { master_type = ZENDAFENMenuMaster.EtWorkOrder, new_mode = true, info = new { id = 0, logical_site_ids = site[1].ToString(), description, status = new { id = 0 } } }))["IDValue"]);
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_SurveyValues", new { info = new { survey_template_id = template_id, document_id = order, document_type = ZENDAFENMenuMaster.EtWorkOrder, user_id = 1, json_data = "{\"RoomTemp\":\"19\"}" } }));
            // The register labels that row with the document type text Work Order.
            Assert.Contains(JArray.Parse((string)Data_(ZENDAFENMenuMaster.Rpt_SurveyRegister, filter)["JsonDataTable"]), r => (string)r["document_type"] == "Work Order" && (string)r["RoomTemp"] == "\"19\"");

            // Without a template the register lists the documents alone.
            filter["survey_template"]["value"] = "";
            // With the template cleared, the same survey is still found by its document number.
            Assert.Contains(JArray.Parse((string)Data_(ZENDAFENMenuMaster.Rpt_SurveyRegister, filter)["JsonDataTable"]), r => (int)r["document_no"] == survey);
            // A period of one day holds the whole of that day.
            filter["period_from"]["value"] = filter["period_to"]["value"] = "2026-06-01";
            Assert.Contains(JArray.Parse((string)Data_(ZENDAFENMenuMaster.Rpt_SurveyRegister, filter)["JsonDataTable"]), r => (int)r["document_no"] == survey);
        }

        [Fact]
        public void The_pending_document_register_goes_by_a_users_latest_document()
        {
            // Two unique names, one for a department and one for a user document type, which the
            // rule below ties together.
            string department = "Dept " + Guid.NewGuid().ToString("N"), type = "Permit " + Guid.NewGuid().ToString("N");
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_DepartmentMaster", new { master_type = ZENDAFENMenuMaster.MstUserDepartment, new_mode = true, info = new { id = 0, name = department } }));
            int department_id = host.IdOf(ZENDAFENMasterListType.fltDepartment, department);
            host.Json0(host.PostAsAdmin(Data, "SaveUpdate_UserDocumentTypeMaster", new { master_type = ZENDAFENMenuMaster.MstUserDocumentType, new_mode = true, info = new { id = 0, name = type } }));
            int type_id = host.IdOf(ZENDAFENMasterListType.fltUserDocumentType, type);
            // The rule links the department with the document type. The user saved next is placed
            // in that department so the register's department filter reaches them.
            host.Json0(host.PostAsAdmin(Data, "SaveUpdate_UserDocumentRuleMaster", new { master_type = ZENDAFENMenuMaster.MstUserDocumentRule, new_mode = true, info = new { id = 0, name = type, department = new { id = department_id }, user_document_type = new { id = type_id } } }));
            int user = int.Parse((string)host.Json0(host.PostAsAdmin(Data, "SaveUpdate_UserMaster", new { master_type = ZENDAFENMenuMaster.MstUser, new_mode = true, info = new { id = 0, Name = "Permit Holder", Userid = HostFixture.Unique("p"), department = new { id = department_id, name = department } } }))["IDValue"]);
            JObject filter = Filter(ZENDAFENMenuMaster.Rpt_UserPendingDocument);
            filter["department"]["value"] = department_id.ToString();
            // Builds a user document of the new type with a fixed issue date and the expiry passed
            // in.
            object document(string date_expiry) => new { master_type = ZENDAFENMenuMaster.EtUserDocument, new_mode = true, info = new { id = 0, user = new { id = user }, document_type = new { id = type_id }, date_issued = "2019-01-01", date_expiry } };

            host.Json(host.PostAsAdmin(Data, "SaveUpdate_UserDocument", document("2020-01-01")));
            // With only an expired document, the user is the single pending row.
            Assert.Equal(user, (int)JArray.Parse((string)Data_(ZENDAFENMenuMaster.Rpt_UserPendingDocument, filter)["JsonDataTable"]).Single()["id"]);
            // The renewal is the document that counts.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_UserDocument", document("2099-01-01")));
            // The later document with a distant expiry takes the user out of the register, which
            // then returns no rows and a null JsonDataTable even though the expired document is
            // still stored.
            Assert.Null((string)Data_(ZENDAFENMenuMaster.Rpt_UserPendingDocument, filter)["JsonDataTable"]);
        }

        [Fact]
        public void The_weekly_request_widget_numbers_the_weeks_of_its_period()
        {
            // The request is logged in a far year inside the period set below, away from the
            // periods other tests use, so it is the only request counted.
            host.NewRequest(host.Site(), "Weekly", date_logged: "2198-07-09 10:00:00");
            JObject filter = Filter(ZENDAFENMenuMaster.Rpt_DashboardWidget_Request_WeeklyCountWithSLA);
            filter["period_from"]["value"] = "2198-07-01";
            filter["period_to"]["value"] = "2198-07-31";
            filter["cmb_misc1"]["value"] = "No";
            // Only one week holds a request, so exactly one row comes back, numbered 1.
            Assert.Equal(1, (int)JArray.Parse((string)Data_(ZENDAFENMenuMaster.Rpt_DashboardWidget_Request_WeeklyCountWithSLA, filter)["JsonDataTable"]).Single()["week_no"]);
        }

        [Fact]
        public void A_report_view_keeps_its_columns_becomes_the_default_and_is_deleted()
        {
            var report_type = ZENDAFENMenuMaster.Rpt_UserStatusLog;
            string view_name = "View " + Guid.NewGuid().ToString("N");
            // Two columns differ in caption, width, group index and total flag, so each can be
            // told apart when read back.
            var lstColumns = new[]
            {
                new { name = "name", caption = "Name", width = 120, group_index = 0, total_required = false, column_type = ZENDAFENReportGridColumnType.String },
                new { name = "Status", caption = "State", width = 80, group_index = 1, total_required = true, column_type = ZENDAFENReportGridColumnType.String },
            };
            host.Json(host.PostAsAdmin(Report, "SaveUpdate_ReportView", new { report_type, view_name, lstColumns }));
            // The view id is not taken from the save reply; it is found by name in the report's
            // view list.
            int view_id = (int)host.Json(host.PostAsAdmin(Report, "GetReportViewList", new { report_type })).Single(v => (string)v["name"] == view_name)["id"];

            JArray columns = (JArray)host.Json(host.PostAsAdmin(Report, "GetReportColumn", new { report_type, view_id }));
            // Captions and total flags come back in the order the columns were saved.
            Assert.Equal(new[] { "Name", "State" }, columns.Select(c => (string)c["caption"]));
            Assert.Equal(new[] { false, true }, columns.Select(c => (bool)c["total_required"]));
            Assert.Equal(120, (int)columns[0]["width"]);
            // Columns of what is no report are refused, not answered empty.
            Assert.NotEqual((int)APIReturnCode.Ok, (int)host.PostAsAdmin(Report, "GetReportColumn", new { report_type = ZENDAFENMenuMaster.EtRequest, view_id = 0 })["ReturnCode"]);

            host.Json(host.PostAsAdmin(Report, "SetAsDefaultView", new { report_type, view_id }));
            JArray views = (JArray)host.Json(host.PostAsAdmin(Report, "GetReportViewList", new { report_type }));
            // After SetAsDefaultView this view is the only one flagged as default among the
            // report's views.
            Assert.Equal(new[] { view_id }, views.Where(v => (bool)v["is_default"]).Select(v => (int)v["id"]));

            host.Json(host.PostAsAdmin(Report, "Delete_ReportView", new { report_type, view_id }));
            // A null list is treated as empty, so the check still holds when no views remain.
            Assert.DoesNotContain(host.Json(host.PostAsAdmin(Report, "GetReportViewList", new { report_type })) ?? new JArray(), v => (int)v["id"] == view_id);
        }
    }
}
