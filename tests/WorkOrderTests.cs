/*
 * Exercises work orders through the data service: saving, editing and listing by site, user and
 * request, status changes that depend on completed tasks and create snags, saving as a template,
 * batch operations, FLM templates that generate work orders for their sites, and the per-document
 * sub-lists. NewWorkOrders is the entry point: it saves one order per logical site and finds the
 * new ids by a description made unique with a Guid, so each test's orders stay apart in the shared
 * database. Later steps feed those ids to Display, UpdateStatus, SaveTask and the sub-list calls.
 * host.Site() yields a pair whose first entry is a physical site id and whose second is a logical
 * site on it.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZENDAFEN.Tests
{
    [Collection("host")]
    public class WorkOrderTests
    {
        const string Data = "ZENDAFENDataService";
        const ZENDAFENMenuMaster WO = ZENDAFENMenuMaster.EtWorkOrder;
        readonly HostFixture host;

        public WorkOrderTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>Saves a new work order on each of the logical sites; the ids of the new ones.</summary>
        int[] NewWorkOrders(string logical_site_ids, string description, int request_id = 0, bool assign_admin = false)
        {
            // With assign_admin the order carries the admin as its only user at one work unit,
            // which the first test shows makes it start as Assigned; otherwise no user list is
            // sent.
            var users = assign_admin ? new[] { new { user = new { id = 1, name = "Administrator" }, workunits = 1.0 } } : null;
            JObject saved = host.Json0(host.PostAsAdmin(Data, "SaveUpdate_WorkOrder", new
            {
                master_type = WO,
                new_mode = true,
                info = new { id = 0, logical_site_ids, description, request = new { id = request_id }, Date_Scheduled = "2026-12-15 09:00:00", status = new { id = 0 }, UserList = users }
            }));
            // Finds the new orders by description in list filter 0, so several ids come back only
            // when several logical sites were given; their order is not fixed.
            return ((JArray)host.Json(host.PostAsAdmin(Data, "List_WorkOrder", new { status = 0 }))).Where(w => (string)w["description"] == description).Select(w => (int)w["id"]).ToArray();
        }

        JToken Display(int id)
        {
            // Unlike the survey helper, the work order display is used as a single object, with no
            // Single call.
            return host.Json(host.PostAsAdmin(Data, "Display_WorkOrder", new { master_type = WO, id }));
        }

        JObject UpdateStatus(int workorder_id, ZENDAFENWorkOrderStatus status, ZENDAFENClosureType closure_type, string time_stamp, string[] snag_description_list = null)
        {
            // The status goes as an object holding the enum's value and its name, and status_id is
            // always 0.
            return host.PostAsAdmin(Data, "UpdateWorkorderStatus", new { workorder_id, status = new { id = (int)status, name = status.ToString() }, closure_type, snag_description_list, time_stamp, status_id = 0, status_remark = "" });
        }

        /// <summary>
        /// Saves one text-response task with order 1; tests that close the order must first
        /// complete it by this same instruction text.
        /// </summary>
        void SaveTask(int vid, string instruction)
        {
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_DocumentTask", new { vtype = WO, vid, info_list = new[] { new { id = 0, instruction, task_order = 1, type = new { id = (int)ZENDAFENWorkOrderTaskType.response_text, name = "text" } } } }));
        }

        [Fact]
        public void A_work_order_is_saved_edited_shown_and_listed_for_its_site_user_and_request()
        {
            int[] site = host.Site();
            string description = "Service AC " + Guid.NewGuid().ToString("N");
            int id = NewWorkOrders(site[1].ToString(), description, 0, true).Single();
            JToken created = Display(id);
            Assert.Equal("Assigned", (string)created["status"]["name"]);
            // The work order reports the physical site that site[1] belongs to, site[0].
            Assert.Equal(site[0], (int)created["site_info"]["site_physical"]["id"]);
            // A work order on a physical site alone, with no logical site, is refused.
            Assert.Equal((int)APIReturnCode.InvalidData, (int)host.PostAsAdmin(Data, "SaveUpdate_WorkOrder", new { master_type = WO, new_mode = true, info = new { id = 0, physical_site_ids = site[0].ToString(), description, status = new { id = 0 } } })["ReturnCode"]);

            // The edit sends Date_Created as displayed and keeps status Assigned, so only the
            // description and schedule change.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_WorkOrder", new { master_type = WO, new_mode = false, info = new { id, logical_site_ids = site[1].ToString(), description = description + " B", Date_Created = (string)created["Date_Created"], Date_Scheduled = "2026-12-16 09:00:00", status = new { id = (int)ZENDAFENWorkOrderStatus.Assigned } } }));
            JToken edited = Display(id);
            Assert.Equal(description + " B", (string)edited["description"]);
            Assert.Equal("2026-12-16 09:00:00", (string)edited["Date_Scheduled"]);

            // The list carries the coordinates of the listed work orders' sites beside it.
            JObject list = host.Json0(host.PostAsAdmin(Data, "List_WorkOrder", new { status = 0 }));
            // JsonDataTableExtn is a separate JSON string beside the data, holding one entry per
            // listed site keyed by site_l_pk.
            Assert.Contains(JArray.Parse((string)list["JsonDataTableExtn"]), s => (int)s["site_l_pk"] == site[1]);
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "Get_WorkOrderForUser", new { })), w => (int)w["id"] == id);
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "Get_WorkOrderForSite", new { logical_site_id = site[1] })), w => (int)w["id"] == id);
            // The admin assigned at creation is the order's only user.
            Assert.Equal(1, (int)host.Json(host.PostAsAdmin(Data, "Get_UserForWorkOrder", new { workorder_id = id })).Single()["user"]["id"]);

            int request_id = host.NewRequest(site, "For a work order");
            int for_request = NewWorkOrders(site[1].ToString(), description + " R", request_id).Single();
            // Only the order saved with request_id is listed for that request, so orders without a
            // request are not returned.
            Assert.Equal(new[] { for_request }, host.Json(host.PostAsAdmin(Data, "List_WorkOrderForRequest", new { request_id })).Select(w => (int)w["id"]));
        }

        [Fact]
        public void A_work_order_starts_closes_only_with_its_tasks_done_and_leaves_its_snags()
        {
            int[] site = host.Site();
            int id = NewWorkOrders(site[1].ToString(), "Repair door " + Guid.NewGuid().ToString("N")).Single();
            SaveTask(id, "Check hinge");

            // Confirmed starts the order, and its timestamp becomes Date_Started.
            host.Json(UpdateStatus(id, ZENDAFENWorkOrderStatus.Confirmed, ZENDAFENClosureType.NotApplicable, "2026-12-15 10:00:00"));
            Assert.Equal("2026-12-15 10:00:00", (string)Display(id)["Date_Started"]);

            JObject refused = UpdateStatus(id, ZENDAFENWorkOrderStatus.Closed, ZENDAFENClosureType.ClosedAndSnag, "2026-12-15 12:00:00", new[] { "Hinge worn" });
            // While one task is incomplete the close is refused, and the message gives the count
            // of open tasks.
            Assert.Equal("Workorder Cannot closed as 1 task not completed", (string)refused["Message"]);

            // The task is found by its instruction text, which must match the one saved by
            // SaveTask.
            host.Json(host.PostAsAdmin(Data, "UpdateDocumentTaskStatus", new { vid = id, vtype = WO, task_instruction = "Check hinge", resp_type = ZENDAFENWorkOrderTaskType.response_text, resp_text = "oiled", completed = true, completed_datetime = "2026-12-15 11:00:00", task_comment = "ok" }));
            JToken task = host.Json(host.PostAsAdmin(Data, "Display_DocumentTask", new { vtype = WO, vid = id })).Single();
            Assert.True((bool)task["completed"]);
            Assert.Equal("oiled", (string)task["response_text"]);

            // The same close is accepted once the task is done, and its snag description creates a
            // snag on this order.
            host.Json(UpdateStatus(id, ZENDAFENWorkOrderStatus.Closed, ZENDAFENClosureType.ClosedAndSnag, "2026-12-15 12:00:00", new[] { "Hinge worn" }));
            JToken closed = Display(id);
            Assert.Equal("Closed", (string)closed["status"]["name"]);
            Assert.Equal("2026-12-15 12:00:00", (string)closed["Date_Closed"]);
            // List filter 1 includes closed orders.
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "List_WorkOrder", new { status = 1 })), w => (int)w["id"] == id);
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "List_Snag", new { })), s => (int)s["document_id"] == id && (string)s["description"] == "Hinge worn");
            // The site's history shows the new snag under the group description "Open Sang".
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "Get_SiteHistoryDetail", new { logical_site_id = site[1] })), h => (string)h["GroupDescription"] == "Open Sang" && (string)h["description"] == "Hinge worn");
        }

        [Fact]
        public void A_work_order_is_saved_as_a_template_with_its_tasks_and_items()
        {
            int id = NewWorkOrders(host.Site()[1].ToString(), "Template source " + Guid.NewGuid().ToString("N")).Single();
            SaveTask(id, "Inspect pump");
            // One part (quantity 2) is added so the template can be checked for items as well as
            // tasks.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_DocumentSTC", new { vtype = WO, vid = id, item_type = ZENDAFENItemType.Part, info_list = new[] { new { item = new { id = 7, name = "Seal" }, qty = 2.0, item_model_no = "S1", item_part_no = "P1" } } }));

            string template_name = "Pump PM " + Guid.NewGuid().ToString("N");
            host.Json(host.PostAsAdmin(Data, "WorkOrderSaveAsTemplate", new { workorder_id = id, template_name }));
            // The template's id is looked up by its unique name through the template master list.
            int template_id = host.IdOf(ZENDAFENMasterListType.fltWorkOrderTemplate, template_name);

            // The template is read with the work order menu type and its own id as vid, and it
            // holds the copied task.
            Assert.Equal("Inspect pump", (string)host.Json(host.PostAsAdmin(Data, "Display_DocumentTask", new { vtype = WO, vid = template_id })).Single()["instruction"]);
            // With item_type 0 the display still returns the part saved under
            // ZENDAFENItemType.Part.
            Assert.Equal(2.0, (double)host.Json(host.PostAsAdmin(Data, "Display_DocumentSTC", new { vtype = WO, vid = template_id, item_type = 0 })).Single()["qty"]);
        }

        [Fact]
        public void Several_work_orders_are_assigned_updated_and_deleted_at_once()
        {
            int[] site1 = host.Site(), site2 = host.Site();
            string description = "Batch " + Guid.NewGuid().ToString("N");
            int[] ids = NewWorkOrders(site1[1] + "," + site2[1], description);
            // Two logical sites in one save give two separate work orders.
            Assert.Equal(2, ids.Length);

            host.Json(host.PostAsAdmin(Data, "AssignedUserTo_MultiWorkOrder", new { user_list = new[] { 1 }, workorder_list = ids }));
            host.Json(host.PostAsAdmin(Data, "Update_MultiWorkOrder", new { workorder_list = ids, info = new { description = description + " updated" } }));
            foreach (int id in ids)
            {
                Assert.Equal(description + " updated", (string)Display(id)["description"]);
                Assert.Equal(1, (int)host.Json(host.PostAsAdmin(Data, "Get_UserForWorkOrder", new { workorder_id = id })).Single()["user"]["id"]);
            }

            // The print only has to succeed; its content is not checked.
            host.Json0(host.PostAsAdmin(Data, "GetDocumentPrint", new { print_type = ZENDAFENPrintType.WorkOrder, voucher_ids = string.Join(",", ids), copies = 1 }));

            host.Json(host.PostAsAdmin(Data, "Delete_MultiWorkOrder", new { workorder_list = ids }));
            // After the batch delete, neither id remains in list filter 0.
            Assert.DoesNotContain(host.Json(host.PostAsAdmin(Data, "List_WorkOrder", new { status = 0 })), w => ids.Contains((int)w["id"]));
        }

        [Fact]
        public void An_FLM_template_keeps_its_sites_and_makes_their_work_orders()
        {
            int[] site1 = host.Site(), site2 = host.Site();
            string name = "FLM " + Guid.NewGuid().ToString("N");
            // A category is created first because the FLM template refers to it by id and name.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_CommonMaster", new { master_type = ZENDAFENMenuMaster.MstWorkOrderCategory, new_mode = true, info = new { id = 0, name, inactive = false } }));
            var category = new { id = host.IdOf(ZENDAFENMasterListType.fltWorkOrderCategory, name), name };
            // Saved under the template menu type with no physical sites and a frequency of 30; the
            // new id comes back as a string in IDValue.
            JObject saved = host.Json0(host.PostAsAdmin(Data, "SaveUpdate_WorkOrder", new { master_type = ZENDAFENMenuMaster.EtWorkOrderTemplate, new_mode = true, info = new { id = 0, description = name, physical_site_ids = "", frequency = 30, template = new { id = 0, name }, category, status = new { id = 0 } } }));
            int template_id = int.Parse((string)saved["IDValue"]);
            // List filter 2 shows the template with its category's name.
            Assert.Equal(name, (string)host.Json(host.PostAsAdmin(Data, "List_WorkOrder", new { status = 2 })).Single(t => (int)t["id"] == template_id)["workorder_category_name"]);

            host.Json(host.PostAsAdmin(Data, "AddSiteToFLMTemplate", new { TempOrderID = template_id, LogicalSiteIDList = new[] { site1[1], site2[1] } }));
            // Adding both sites and then removing site2 leaves site1 as the template's only site.
            host.Json(host.PostAsAdmin(Data, "RemoveSiteToFLMTemplate", new { TempOrderID = template_id, LogicalSiteIDList = new[] { site2[1] } }));
            JToken listed = host.Json(host.PostAsAdmin(Data, "List_FLMTemplate", new { template_id })).Single();
            Assert.Equal(site1[1], (int)listed["logical_site_id"]);
            // Before any order is made from the template, the site shows "No" open work order.
            Assert.Equal("No", (string)listed["has_open_work_order"]);

            // Makes one work order from the template for site1, with scheduled and due dates.
            host.Json(host.PostAsAdmin(Data, "CreateFLMWorkOrder", new { logical_site_ids = site1[1].ToString(), template_id, scheduled_date = "2026-12-20 09:00:00", due_date = "2026-12-21 09:00:00" }));
            Assert.Equal("Yes", (string)host.Json(host.PostAsAdmin(Data, "List_FLMTemplate", new { template_id })).Single()["has_open_work_order"]);
            // site1 is fresh from host.Site(), so the order made from the template is its only
            // one.
            JToken made = host.Json(host.PostAsAdmin(Data, "Get_WorkOrderForSite", new { logical_site_id = site1[1] })).Single();
            Assert.Equal(name, (string)made["description"]);
            // The generated order takes the template's description, and due_date becomes its
            // Date_Due.
            Assert.Equal("2026-12-21 09:00:00", (string)made["Date_Due"]);
        }

        [Fact]
        public void The_sub_lists_of_a_document_are_saved_and_shown()
        {
            int id = NewWorkOrders(host.Site()[1].ToString(), "Sub-lists " + Guid.NewGuid().ToString("N")).Single();
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_DocumentAsset", new { vtype = WO, vid = id, info_list = new[] { new { item = new { id = 3, name = "Pump" }, qty = 1.0, item_model_no = "M", item_part_no = "P" } } }));
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_DocumentUser", new { vtype = WO, vid = id, info_list = new[] { new { user = new { id = 1, name = "Administrator" }, workunits = 2.5 } } }));
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_DocumentNotes", new { vtype = WO, vid = id, info_list = new[] { new { note = "Parts ordered", description = "", Note_Type = "User", insert_date = "2026-12-15 08:00:00" } } }));
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_DocumentSTC", new { vtype = WO, vid = id, item_type = ZENDAFENItemType.Consumable, info_list = new[] { new { item = new { id = 5, name = "Grease" }, qty = 0.5, item_model_no = "", item_part_no = "" } } }));

            // Each sub-list reads back its single saved entry, matched on the field that entry
            // set.
            Assert.Equal(3, (int)host.Json(host.PostAsAdmin(Data, "Display_DocumentAsset", new { vtype = WO, vid = id })).Single()["item"]["id"]);
            Assert.Equal(2.5, (double)host.Json(host.PostAsAdmin(Data, "Display_DocumentUser", new { vtype = WO, vid = id })).Single()["workunits"]);
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "Display_DocumentNotes", new { vtype = WO, vid = id })), n => (string)n["note"] == "Parts ordered");
            // Passing the Consumable item type returns only the grease line.
            Assert.Equal(0.5, (double)host.Json(host.PostAsAdmin(Data, "Display_DocumentSTC", new { vtype = WO, vid = id, item_type = (int)ZENDAFENItemType.Consumable })).Single()["qty"]);

            // A task sent without its type is saved, and an empty list removes the tasks.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_DocumentTask", new { vtype = WO, vid = id, info_list = new[] { new { id = 0, instruction = "Read meter", task_order = 1 } } }));
            Assert.Equal("Read meter", (string)host.Json(host.PostAsAdmin(Data, "Display_DocumentTask", new { vtype = WO, vid = id })).Single()["instruction"]);
            // Saving an empty task list removes the task saved above.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_DocumentTask", new { vtype = WO, vid = id, info_list = new object[0] }));
            // With no tasks left, the display data is JSON null rather than an empty array.
            Assert.Equal(JTokenType.Null, host.Json(host.PostAsAdmin(Data, "Display_DocumentTask", new { vtype = WO, vid = id })).Type);
        }
    }
}
