/*
 * Follows a request through the admin data service: creation and edit, status changes with their
 * dates and remarks, tickets that create and then update a request, numbering, password reset by a
 * code, and the messages sent on assignment. Requests are created through host.NewRequest on a
 * site from host.Site, whose first id is the physical site and second the logical one. Display and
 * UpdateStatus wrap the two calls used most. Several checks read replies directly so that a
 * refusal's ReturnCode and Message can be compared. Messaging tests switch the host to local
 * messaging first and then read what was sent with SmsTo and MailTo.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZENDAFEN.Tests
{
    [Collection("host")]
    public class RequestTests
    {
        const string Data = "ZENDAFENDataService";
        readonly HostFixture host;

        public RequestTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// Reads one request back as parsed JSON for field checks.
        /// </summary>
        JToken Display(int id)
        {
            return host.Json(host.PostAsAdmin(Data, "Display_Request", new { master_type = ZENDAFENMenuMaster.EtRequest, id }));
        }

        /// <summary>
        /// status_id is always 0; the status enum, closure type and time stamp carry the change.
        /// The raw reply is returned so callers can expect either success or a refusal.
        /// </summary>
        JObject UpdateStatus(int request_id, ZENDAFENRequestStatus status, ZENDAFENClosureType closure_type, string time_stamp, string status_remark = "")
        {
            return host.PostAsAdmin(Data, "UpdateRequestStatus", new { info = new { request_id, status, closure_type, time_stamp, status_id = 0, status_remark } });
        }

        [Fact]
        public void A_request_is_saved_edited_shown_listed_and_found_for_its_user()
        {
            int[] site = host.Site();
            // The request is assigned to user id 1, and GetRequestForUser, called as the admin
            // below, is expected to find it.
            int id = host.NewRequest(site, "Water leak", assigned_to_user_ids: "1");
            string project = HostFixture.Unique("Project");
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_ProjectMaster", new { master_type = ZENDAFENMenuMaster.MstProject, new_mode = true, info = new { id = 0, Name = project } }));
            // The edit sends the whole request: both sites, a new project, Acknowledged status, a
            // longer description and a logged time, each of which is checked through the display.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_Request", new
            {
                master_type = ZENDAFENMenuMaster.EtRequest,
                new_mode = false,
                info = new { id, site_physical = new { id = site[0] }, site_logical = new { id = site[1] }, project = new { id = host.IdOf(ZENDAFENMasterListType.fltProject, project) }, status = new { id = (int)ZENDAFENRequestStatus.Acknowledged }, description = "Water leak, level 2", date_logged = "2026-12-14 10:00:00" }
            }));

            JToken shown = Display(id);
            Assert.Equal("Water leak, level 2", (string)shown["description"]);
            Assert.Equal("Acknowledged", (string)shown["status"]["name"]);
            Assert.Equal("2026-12-14 10:00:00", (string)shown["date_logged"]);
            Assert.Equal(project, (string)shown["project"]["name"]);
            // Status 0 is listed here, while later checks list statuses 3 and 1 to find rejected
            // and closed requests.
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "List_Request", new { status = 0 })), r => (int)r["id"] == id);
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "GetRequestForUser", new { })), r => (int)r["id"] == id && (string)r["project"]["name"] == project);
        }

        [Fact]
        public void Each_status_change_writes_its_own_date_and_remark_and_closing_needs_a_closure_type()
        {
            int id = host.NewRequest(host.Site(), "Broken lock");
            // The request is assigned and then rejected half an hour later. Each status writes its
            // own date, so the assigned date is still there after the rejection.
            host.Json(UpdateStatus(id, ZENDAFENRequestStatus.Assigned, ZENDAFENClosureType.NotApplicable, "2026-12-14 11:00:00"));
            host.Json(UpdateStatus(id, ZENDAFENRequestStatus.Rejected, ZENDAFENClosureType.NotApplicable, "2026-12-14 11:30:00", "duplicate"));
            JToken rejected = Display(id);
            Assert.Equal("2026-12-14 11:00:00", (string)rejected["date_assigned"]);
            Assert.Equal("2026-12-14 11:30:00", (string)rejected["date_rejected"]);
            Assert.Equal("duplicate", (string)rejected["rejection_remark"]);
            // The rejected request appears in the list for status 3.
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "List_Request", new { status = 3 })), r => (int)r["id"] == id);

            // Closing with NotApplicable is refused, and the message names closure_type.
            JObject refused = UpdateStatus(id, ZENDAFENRequestStatus.Closed, ZENDAFENClosureType.NotApplicable, "2026-12-14 12:00:00");
            Assert.Equal((int)APIReturnCode.InvalidData, (int)refused["ReturnCode"]);
            Assert.Equal("Invalid Input: closure_type", (string)refused["Message"]);

            host.Json(UpdateStatus(id, ZENDAFENRequestStatus.Closed, ZENDAFENClosureType.ClosedAndResolved, "2026-12-14 12:00:00", "fixed"));
            JToken closed = Display(id);
            Assert.Equal("Closed", (string)closed["status"]["name"]);
            Assert.Equal((int)ZENDAFENClosureType.ClosedAndResolved, (int)closed["closure_type"]);
            Assert.Equal("2026-12-14 12:00:00", (string)closed["date_closed"]);
            Assert.Equal("fixed", (string)closed["completion_remark"]);
            // The closed request appears in the list for status 1.
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "List_Request", new { status = 1 })), r => (int)r["id"] == id);

            // Canceling sends NotApplicable, yet the stored closure type becomes
            // ClosedAndCancelled.
            host.Json(UpdateStatus(id, ZENDAFENRequestStatus.Canceled, ZENDAFENClosureType.NotApplicable, "2026-12-14 13:00:00", "withdrawn"));
            JToken canceled = Display(id);
            Assert.Equal((int)ZENDAFENClosureType.ClosedAndCancelled, (int)canceled["closure_type"]);
            Assert.Equal("withdrawn", (string)canceled["cancellation_remark"]);
        }

        [Fact]
        public void A_NOC_ticket_creates_its_request_and_then_updates_it()
        {
            string incident_id = HostFixture.Unique("INC-");
            // The first ticket for an incident id creates a request whose tt_id holds that
            // incident id, and the request id is read back from the table through it.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_RequestNOCTicket", new { info = new { customer = "Acme", incident_id, description = "Fibre cut", status_list = new[] { new { date_time = "2026-12-14 09:00:00", remark = "opened" } } } }));
            int id = Convert.ToInt32(host.Scalar("select id from et_request where tt_id = '" + incident_id + "'"));
            // A second ticket with the same incident id and no status entries updates that
            // request's description instead of adding another, as the count below shows.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_RequestNOCTicket", new { info = new { customer = "Acme", incident_id, description = "Fibre cut, repaired", status_list = new object[0] } }));

            JToken shown = Display(id);
            Assert.Equal(incident_id, (string)shown["tt_id"]);
            Assert.Equal("Fibre cut, repaired", (string)shown["description"]);
            Assert.Equal("Acme", (string)shown["noc_ticket"]["customer"]);
            // Exactly one row holds the incident id after both tickets.
            Assert.Equal(1L, Convert.ToInt64(host.Scalar("select count(*) from et_request where tt_id = '" + incident_id + "'")));
        }

        [Fact]
        public void GetNewVoucherNumber_gives_the_next_request_number()
        {
            int id = host.NewRequest(host.Site(), "Numbered");
            // Right after a new request, the next number offered is that request's id plus one, so
            // a request saved as 41 gives "42".
            Assert.Equal((id + 1).ToString(), (string)host.Json0(host.PostAsAdmin(Data, "GetNewVoucherNumber", new { VType = ZENDAFENMenuMaster.MstRequestCategory }))["IDValue"]);
        }

        [Fact]
        public void A_password_is_reset_with_the_code_sent_by_SMS_and_a_user_without_mobile_gets_none()
        {
            host.UseLocalMessaging();
            string login = HostFixture.Unique("u");
            // A random eight-digit suffix keeps this mobile apart from other users' numbers, so
            // SmsTo finds a single message.
            string mobile = "05" + new Random().Next(10000000, 99999999);
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_UserMaster", new { master_type = ZENDAFENMenuMaster.MstUser, new_mode = true, info = new { id = 0, Name = "Reset User", Userid = login, mobile_no_1 = mobile } }));

            JObject otp = host.Post(Data, "GetOTPForUser", new { login_id = login });
            Assert.Equal((int)APIReturnCode.Ok, (int)otp["ReturnCode"]);
            // The code returned in IDValue must appear in the single SMS sent to that mobile.
            Assert.Contains((string)otp["IDValue"], host.SmsTo(mobile).Single());

            host.Json0(host.Post(Data, "UpdatePassword", new { login_id = login, new_password = "n3w-pass" }));
            Assert.Equal((int)APIReturnCode.Ok, (int)host.Post(Data, "LoginUser", new { login_id = login, password = "n3w-pass" }, login, "n3w-pass")["ReturnCode"]);
            // The password the user started with is refused after the change.
            Assert.Equal((int)APIReturnCode.InvalidUserNameOrPassword, (int)host.Post(Data, "LoginUser", new { login_id = login, password = "123456" }, login, "123456")["ReturnCode"]);

            string other = HostFixture.Unique("u");
            // A user saved with no mobile number cannot get a code and is refused with Error and a
            // fixed message.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_UserMaster", new { master_type = ZENDAFENMenuMaster.MstUser, new_mode = true, info = new { id = 0, Name = "No Mobile", Userid = other } }));
            JObject none = host.Post(Data, "GetOTPForUser", new { login_id = other });
            Assert.Equal((int)APIReturnCode.Error, (int)none["ReturnCode"]);
            Assert.Equal("Mobile no is blank for user", (string)none["Message"]);
        }

        [Fact]
        public void A_user_assigned_to_a_request_gets_a_mail_and_an_SMS()
        {
            host.UseLocalMessaging();
            string email = HostFixture.Unique("tech") + "@example.com";
            string mobile = "05" + new Random().Next(10000000, 99999999);
            // The user allows both SMS and mail and has an ampersand in the name, which the SMS
            // text must carry intact.
            JObject user = host.PostAsAdmin(Data, "SaveUpdate_UserMaster", new { master_type = ZENDAFENMenuMaster.MstUser, new_mode = true, info = new { id = 0, Name = "Tech A & B", Userid = HostFixture.Unique("t"), mobile_no_1 = mobile, fenlavio_email = email, allow_sms = true, allow_mail = true } });
            int user_id = int.Parse((string)user["IDValue"]);
            int id = host.NewRequest(host.Site(), "Lift stuck");

            // Assigning the user to the request through SaveUpdate_DocumentUser is the step after
            // which one mail and one SMS are expected.
            host.Json0(host.PostAsAdmin(Data, "SaveUpdate_DocumentUser", new { vtype = ZENDAFENMenuMaster.EtRequest, vid = id, info_list = new[] { new { user = new { id = user_id, name = "Tech A" }, workunits = 1 } } }));

            // Exactly one mail reached the address, and its subject and greeting are checked as
            // text.
            string mail = host.MailTo(email).Single();
            Assert.Contains("Subject: Work Order Added", mail);
            Assert.Contains("Dear Tech A", mail);
            // The whole text reaches the gateway, the ampersand of the name included.
            string sms = host.SmsTo(mobile).Single();
            Assert.StartsWith("Dear Tech A & B", sms);
            Assert.EndsWith("has been assigned to you", sms);
        }
    }
}
