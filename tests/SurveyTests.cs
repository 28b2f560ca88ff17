/*
 * Drives surveys through the data service: templates, one survey per logical site, survey values
 * with attached photos, status changes that create snags, snag editing, approvals of surveys and
 * tasks, and the read-only ad-hoc query. Each test makes its own template with a Guid in its
 * description, so lookups by description or template id find only that test's records even though
 * the database is shared. The helpers chain in a fixed order: NewTemplate's id feeds NewSurveys,
 * whose ids feed Display and UpdateStatus.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZENDAFEN.Tests
{
    /// <summary>Surveys, snags, approvals and the ad-hoc query.</summary>
    [Collection("host")]
    public class SurveyTests
    {
        const string Data = "ZENDAFENDataService";
        const ZENDAFENMenuMaster Survey = ZENDAFENMenuMaster.EtSurvey;
        readonly HostFixture host;

        public SurveyTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// Creates a template (new mode, id 0) and finds its id through the template master list by
        /// description, so callers must pass a description no other template has.
        /// </summary>
        int NewTemplate(string description)
        {
            host.Json(host.PostAsAdmin(Data, "Save_Survey_Configuration", new { new_mode = true, info = new { id = 0, description, json_data = "[{\"Caption\":\"Temp\"}]" } }));
            return host.IdOf(ZENDAFENMasterListType.fltSurveyTemplate, description);
        }

        /// <summary>New stand-alone surveys on the logical sites; their ids, newest last.</summary>
        int[] NewSurveys(string logical_site_ids, int template_id)
        {
            // A single info entry whose logical_site_ids lists several sites yields one survey per
            // site; the listing then keeps only surveys of this template, which is unique to the
            // calling test, and sorts their ids ascending.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_SurveyTransaction", new { master_type = Survey, vid = 0, info_list = new[] { new { id = 0, logical_site_ids, user = new { id = 1 }, survey_template = new { id = template_id }, status = ZENDAFENSurveyStatus.Created, date_scheduled = "2026-12-20 09:00:00" } } }));
            return ((JArray)host.Json(host.PostAsAdmin(Data, "List_SurveyTransaction", new { status = 0 }))).Where(s => (int)s["survey_template"]["id"] == template_id).Select(s => (int)s["id"]).OrderBy(id => id).ToArray();
        }

        JToken Display(int id)
        {
            // Single requires the display answer to hold exactly one survey, so this helper suits
            // single-site surveys only; the first survey of a multi-site group displays the whole
            // group.
            return host.Json(host.PostAsAdmin(Data, "Display_SurveyTransaction", new { master_type = Survey, id })).Single();
        }

        JObject UpdateStatus(int survey_id, ZENDAFENSurveyStatus status, ZENDAFENClosureType closure_type, string time_stamp, string status_remark = "", string[] snag_description_list = null)
        {
            // Returns the raw response so a caller can either unwrap it with host.Json or inspect
            // a refusal; status_id 0 goes with every call.
            return host.PostAsAdmin(Data, "Update_SurveyStatus", new { survey_id, status, closure_type, snag_description_list, time_stamp, status_id = 0, status_remark });
        }

        [Fact]
        public void A_survey_template_is_saved_edited_and_shown()
        {
            string description = "Audit " + Guid.NewGuid().ToString("N");
            int id = NewTemplate(description);
            host.Json(host.PostAsAdmin(Data, "Save_Survey_Configuration", new { new_mode = false, info = new { id, description, json_data = "[{\"Caption\":\"Humidity\"}]" } }));
            JToken shown = host.Json(host.PostAsAdmin(Data, "Display_Survey_Configuration", new { id }));
            Assert.Equal(description, (string)shown["description"]);
            Assert.Contains("Humidity", (string)shown["json_data"]);
        }

        [Fact]
        public void A_survey_on_several_sites_makes_one_survey_a_site_with_its_values()
        {
            int template_id = NewTemplate("Audit " + Guid.NewGuid().ToString("N"));
            int[] site1 = host.Site(), site2 = host.Site();
            // Two sites in one call give two ids, ascending, so ids[1] is the survey on site2.
            int[] ids = NewSurveys(site1[1] + "," + site2[1], template_id);
            // They make one group, shown under the first one's id, newest first.
            JArray group() => (JArray)host.Json(host.PostAsAdmin(Data, "Display_SurveyTransaction", new { master_type = Survey, id = ids[0] }));
            // With newest first, the group lists site2's survey before site1's, the reverse of the
            // order the sites were given.
            Assert.Equal(new[] { site2[1], site1[1] }, group().Select(s => (int)s["logical_site"]["id"]));
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "List_SurveyTransactionForUser", new { user_id = 1 })), s => (int)s["id"] == ids[1]);
            // The surveys of a request whose number is that of a stand-alone survey leave that survey be.
            host.Json0(host.PostAsAdmin(Data, "SaveUpdate_SurveyTransaction", new { master_type = ZENDAFENMenuMaster.EtRequest, vid = ids[0], info_list = new[] { new { id = 0, logical_site_ids = site1[1].ToString(), user = new { id = 1 }, survey_template = new { id = template_id }, status = ZENDAFENSurveyStatus.Created } } }));
            // The group still holds exactly the two stand-alone surveys, newest first, so the
            // request's survey joined neither group.
            Assert.Equal(new[] { ids[1], ids[0] }, group().Select(s => (int)s["id"]));

            // This first save of the values sets Temp to 21; the saves below replace it.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_SurveyValues", new { info = new { survey_template_id = template_id, document_id = ids[0], document_type = Survey, user_id = 1, json_data = "{\"Temp\":\"21\"}" } }));
            // Its photos are written under the attachment root, and a path outside it is refused.
            host.UseLocalMessaging();
            // Both paths carry the survey id, so separate runs write to separate places.
            string photo = "/tmp/zendafen-attachments/survey/" + ids[0] + "/photo.txt", outside = "/tmp/zendafen-outside-" + ids[0];
            // Builds a values body with one attachment whose base64 content decodes to the text
            // "pic", letting the written file be read back as plain text.
            object values(string json_data, string url) => new { info = new { survey_template_id = template_id, document_id = ids[0], document_type = Survey, user_id = 1, json_data, lst_attachment = new[] { new { url, attachment_base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes("pic")) } } } };
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_SurveyValues", values("{\"Temp\":\"23\"}", photo)));
            Assert.Equal("pic", File.ReadAllText(photo));
            // A url outside the attachment root is refused as InvalidData, and the next assertion
            // shows no directory was made for it.
            Assert.Equal((int)APIReturnCode.InvalidData, (int)host.PostAsAdmin(Data, "SaveUpdate_SurveyValues", values("{\"Temp\":\"25\"}", outside + "/photo.txt"))["ReturnCode"]);
            Assert.False(Directory.Exists(outside));
            // The stored values are still those of the accepted save (23), so the refused call at
            // 25 stored neither its values nor its file.
            Assert.Equal("{\"Temp\":\"23\"}", (string)host.Json(host.PostAsAdmin(Data, "Display_SurveyValues", new { document_type = Survey, document_id = ids[0], survey_template_id = template_id }))["json_data"]);
        }

        [Fact]
        public void Each_survey_status_writes_its_date_and_remark_and_closing_with_snags_leaves_them_to_work_on()
        {
            // One site gives exactly one survey, so Single picks its id.
            int id = NewSurveys(host.Site()[1].ToString(), NewTemplate("Audit " + Guid.NewGuid().ToString("N"))).Single();
            host.Json(UpdateStatus(id, ZENDAFENSurveyStatus.Assigned, ZENDAFENClosureType.NotApplicable, "2026-12-20 10:00:00"));
            host.Json(UpdateStatus(id, ZENDAFENSurveyStatus.Rejected, ZENDAFENClosureType.NotApplicable, "2026-12-20 11:00:00", "wrong site"));
            JToken rejected = Display(id);
            // The assigned date survives the later rejection, so each status writes its own date
            // field and leaves the others as they were.
            Assert.Equal("2026-12-20 10:00:00", (string)rejected["date_assigned"]);
            Assert.Equal("wrong site", (string)rejected["rejection_remark"]);

            string snag = "Cracked tile " + Guid.NewGuid().ToString("N");
            // Closing with ClosedAndSnag and a snag description creates a snag tied to this
            // survey; the description gets a Guid so the list checks below find only this one.
            host.Json(UpdateStatus(id, ZENDAFENSurveyStatus.Closed, ZENDAFENClosureType.ClosedAndSnag, "2026-12-20 12:00:00", "done", new[] { snag }));
            JToken closed = Display(id);
            Assert.Equal((int)ZENDAFENSurveyStatus.Closed, (int)closed["status"]);
            Assert.Equal("2026-12-20 12:00:00", (string)closed["date_closed"]);
            Assert.Equal("done", (string)closed["completion_remark"]);
            Assert.Equal((int)ZENDAFENClosureType.ClosedAndSnag, (int)closed["closure_type"]);
            // Saved back as shown, it is taken, and its snag is not made a second time.
            host.Json0(host.PostAsAdmin(Data, "SaveUpdate_SurveyTransaction", new { master_type = Survey, vid = id, info_list = new[] { closed } }));
            // Single fails if the resave above made the snag a second time; the snag also names
            // its document type as "Survey".
            Assert.Single(host.Json(host.PostAsAdmin(Data, "List_Snag", new { status = 0 })), s => (string)s["description"] == snag && (int)s["document_id"] == id && (string)s["document_type_name"] == "Survey");
        }

        [Fact]
        public void A_snag_is_shown_assigned_to_a_user_and_its_status_changed()
        {
            int survey = NewSurveys(host.Site()[1].ToString(), NewTemplate("Audit " + Guid.NewGuid().ToString("N"))).Single();
            string description = "Leaking pipe " + Guid.NewGuid().ToString("N");
            host.Json(UpdateStatus(survey, ZENDAFENSurveyStatus.Closed, ZENDAFENClosureType.ClosedAndSnag, "2026-12-20 12:00:00", "", new[] { description }));
            // The new snag appears under list filter 0; its unique description picks it out and
            // yields its id.
            int id = (int)host.Json(host.PostAsAdmin(Data, "List_Snag", new { status = 0 })).Single(s => (string)s["description"] == description)["id"];

            // A client edits the snag it was shown.
            JObject snag = (JObject)host.Json(host.PostAsAdmin(Data, "Display_Snag", new { id }));
            Assert.Equal((int)Survey, (int)snag["document_type"]);
            // The status is sent back in the same id-and-name shape that Display_Snag returns.
            snag["status"] = JObject.FromObject(new { id = (int)ZENDAFENSnagStatus.Assigned, name = "Assigned" });
            snag["assigned_to_user_ids"] = "1";
            snag["sla_minutes"] = 90;
            host.Json(host.PostAsAdmin(Data, "Update_Snag", new { info = snag }));
            // sla_minutes comes back as a number read as 90.0, so the edit was stored.
            Assert.Equal(90.0, (double)host.Json(host.PostAsAdmin(Data, "Display_Snag", new { id }))["sla_minutes"]);
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "GetSnagListForUser", new { })), s => (int)s["id"] == id);
            // Once assigned, the snag is listed under filter 2.
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "List_Snag", new { status = 2 })), s => (int)s["id"] == id);

            // Closing goes through Update_SnagStatus rather than Update_Snag, with its timestamp
            // becoming the closed date.
            host.Json(host.PostAsAdmin(Data, "Update_SnagStatus", new { info = new { snag_id = id, status = ZENDAFENSnagStatus.Closed, closure_type = ZENDAFENClosureType.ClosedAndResolved, time_stamp = "2026-12-21 10:00:00", status_id = 0, status_remark = "fixed" } }));
            JToken closed = host.Json(host.PostAsAdmin(Data, "Display_Snag", new { id }));
            Assert.Equal("Closed", (string)closed["status"]["name"]);
            Assert.Equal("2026-12-21 10:00:00", (string)closed["closed_date"]);
            // List filter 1 includes the closed snag and gives its status as a plain name, where
            // Display_Snag gives an object with a name field.
            Assert.Equal("Closed", (string)host.Json(host.PostAsAdmin(Data, "List_Snag", new { status = 1 })).Single(s => (int)s["id"] == id)["status"]);
        }

        [Fact]
        public void Tasks_and_surveys_are_approved_or_rejected_and_no_other_kind_is()
        {
            int survey = NewSurveys(host.Site()[1].ToString(), NewTemplate("Audit " + Guid.NewGuid().ToString("N"))).Single();
            // Builds the approval info that both survey and task approvals below send, approved by
            // user 1.
            object approval(ZENDAFENApprovalStatus approval_status, string approval_remark) => new { approval_status, approval_remark, approval_datetime = "2026-12-21 11:00:00", approved_by = new { id = 1 } };
            host.Json(host.PostAsAdmin(Data, "Update_ApprovalStatus", new { approval_type = ZENDAFENApprovalType.Survey, id = survey, info = approval(ZENDAFENApprovalStatus.Approved, "fine") }));
            JToken surveyApproval = Display(survey)["approval_info"];
            Assert.Equal((int)ZENDAFENApprovalStatus.Approved, (int)surveyApproval["approval_status"]);
            // Only the approver's id was sent; the display fills in the name.
            Assert.Equal("Administrator", (string)surveyApproval["approved_by"]["name"]);

            // One task is saved on the survey so a task approval can be tried;
            // SaveUpdate_DocumentTask takes the survey's menu type as vtype.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_DocumentTask", new { vtype = Survey, vid = survey, info_list = new[] { new { id = 0, instruction = "Photo", task_order = 1, type = new { id = 2, name = "text" } } } }));
            int task = (int)host.Json(host.PostAsAdmin(Data, "Display_DocumentTask", new { vtype = Survey, vid = survey })).Single()["id"];
            host.Json(host.PostAsAdmin(Data, "Update_ApprovalStatus", new { approval_type = ZENDAFENApprovalType.Task, id = task, info = approval(ZENDAFENApprovalStatus.Reject, "blurred") }));
            JToken taskApproval = host.Json(host.PostAsAdmin(Data, "Display_DocumentTask", new { vtype = Survey, vid = survey })).Single()["approval_info"];
            Assert.Equal((int)ZENDAFENApprovalStatus.Reject, (int)taskApproval["approval_status"]);
            Assert.Equal("blurred", (string)taskApproval["approval_remark"]);

            // An approval type of None is refused with this exact message, and nothing is
            // approved.
            Assert.Equal("Invalid Input: approval_type", (string)host.PostAsAdmin(Data, "Update_ApprovalStatus", new { approval_type = ZENDAFENApprovalType.None, id = task, info = approval(ZENDAFENApprovalStatus.Approved, "") })["Message"]);
        }

        [Fact]
        public void Get_Data_answers_a_query_and_reports_a_failing_one()
        {
            // Rows come back keyed by column name, so the single row's Userid field holds the
            // login of user 1.
            Assert.Equal("admin", (string)host.Json(host.PostAsAdmin(Data, "Get_Data", new { query = "select Userid from mst_users where id = 1" })).Single()["Userid"]);
            JObject failed = host.PostAsAdmin(Data, "Get_Data", new { query = "select no_such_column from mst_users" });
            Assert.Equal((int)APIReturnCode.Error, (int)failed["ReturnCode"]);
            // The database's own error text for the bad column is passed back in Message alongside
            // the Error code.
            Assert.Contains("Unknown column", (string)failed["Message"]);
            // It reads; it changes nothing.
            JObject update = host.PostAsAdmin(Data, "Get_Data", new { query = "update mst_users set updated_at = updated_at where id = 1" });
            Assert.Equal((int)APIReturnCode.Error, (int)update["ReturnCode"]);
            // The update is refused by the database with a command-denied error, so Get_Data can
            // read but cannot write.
            Assert.Contains("command denied", (string)update["Message"]);
        }
    }
}
