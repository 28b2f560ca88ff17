/*
 * Drives the data service end to end through the shared HostFixture, posting as the administrator
 * or, with Post, as a given user with that user's id. Each test first creates the masters it
 * needs, usually with HostFixture.Unique names, and takes their ids from the IDValue of the save
 * or from IdOf. It then saves transactions or status changes that point at those ids and reads
 * them back through display, search, notification and dashboard calls. Because other tests share
 * the database, counts are taken against a baseline, scoped to a fresh department or user, or kept
 * in a month of their own.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZENDAFEN.Tests
{
    /// <summary>Asset and inventory transactions, field users, sites, notifications and dashboards.</summary>
    [Collection("host")]
    public class FieldTests
    {
        const string Data = "ZENDAFENDataService";
        readonly HostFixture host;

        public FieldTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// Creates an asset master with group, subgroup and manufacturer set to id 0 and an empty
        /// name. Returns the new id parsed from the IDValue string of the save response.
        /// </summary>
        int NewAsset(string name)
        {
            return int.Parse((string)host.Json0(host.PostAsAdmin(Data, "SaveUpdate_AssetMaster", new { master_type = ZENDAFENMenuMaster.MstAsset, new_mode = true, info = new { id = 0, name, Asset_Model_Number = "M7", Asset_Group = new { id = 0, name = "" }, Asset_SubGroup = new { id = 0, name = "" }, Asset_Manufacturer = new { id = 0, name = "" } } }))["IDValue"]);
        }

        /// <summary>
        /// Places a quantity of an asset on a logical site as a new asset transaction, with the
        /// quantity sent as a string and user-defined field 1 set to red. Returns the transaction
        /// id.
        /// </summary>
        int PlaceAsset(int logical_site_id, int asset_id, string quantity, string serial)
        {
            return int.Parse((string)host.Json0(host.PostAsAdmin(Data, "SaveUpdate_AssetTransaction", new { master_type = ZENDAFENMenuMaster.EtAsset, new_mode = true, info = new { id = 0, site_logical = new { id = logical_site_id }, asset_master = new { id = asset_id }, Assets_Quantity = quantity, Serial_Number = serial, Modified_Date = "2026-12-01 00:00:00", udf = new { udf_value_1 = "red" } } }))["IDValue"]);
        }

        [Fact]
        public void Asset_and_inventory_transactions_are_saved_edited_and_shown()
        {
            // Site() gives the physical and logical site ids in that order (the site test builds
            // the same pair by hand), so index 1 is the logical site.
            int site = host.Site()[1];
            int asset = NewAsset(HostFixture.Unique("Chiller"));
            int id = PlaceAsset(site, asset, "2", "SN-1");
            // Saving again with new_mode false and the same id edits the placement, changing
            // quantity, serial and the user-defined field from red to blue. The three asserts
            // check that each value was replaced.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_AssetTransaction", new { master_type = ZENDAFENMenuMaster.EtAsset, new_mode = false, info = new { id, site_logical = new { id = site }, asset_master = new { id = asset }, Assets_Quantity = "3", Serial_Number = "SN-2", Modified_Date = "2026-12-02 00:00:00", udf = new { udf_value_1 = "blue" } } }));
            JToken placed = host.Json(host.PostAsAdmin(Data, "Display_AssetTransaction", new { master_type = ZENDAFENMenuMaster.EtAsset, id }));
            Assert.Equal("3", (string)placed["Assets_Quantity"]);
            Assert.Equal("SN-2", (string)placed["Serial_Number"]);
            Assert.Equal("blue", (string)placed["udf"]["udf_value_1"]);

            int item = int.Parse((string)host.Json0(host.PostAsAdmin(Data, "SaveUpdate_InventoryItemMaster", new { master_type = ZENDAFENMenuMaster.MstInventoryItem, new_mode = true, info = new { id = 0, name = HostFixture.Unique("Filter"), inactive = true } }))["IDValue"]);
            // The inactive flag set when the item is created must come back as a boolean true.
            Assert.True((bool)host.Json(host.PostAsAdmin(Data, "Display_InventoryItemMaster", new { master_type = ZENDAFENMenuMaster.MstInventoryItem, id = item }))["inactive"]);
            int moved = int.Parse((string)host.Json0(host.PostAsAdmin(Data, "SaveUpdate_InventoryItemTransaction", new { master_type = ZENDAFENMenuMaster.EtMaterialInstance, new_mode = true, info = new { id = 0, item = new { id = item }, IMI_Serial_No = "F-1", IMI_Measure_Quantity = 4.5, IMI_Datetime = "2026-12-02 10:00:00" } }))["IDValue"]);
            JToken stock = host.Json(host.PostAsAdmin(Data, "Display_InventoryItemTransaction", new { master_type = ZENDAFENMenuMaster.EtMaterialInstance, id = moved }));
            Assert.Equal(item, (int)stock["item"]["id"]);
            // The fractional quantity 4.5 must come back unchanged, not rounded to a whole number.
            Assert.Equal(4.5, (double)stock["IMI_Measure_Quantity"]);
        }

        [Fact]
        public void A_field_users_status_is_updated_shown_and_ranks_them_by_distance()
        {
            string login = HostFixture.Unique("f");
            int user_id = int.Parse((string)host.Json0(host.PostAsAdmin(Data, "SaveUpdate_UserMaster", new { master_type = ZENDAFENMenuMaster.MstUser, new_mode = true, info = new { id = 0, Name = "Field Two", Userid = login } }))["IDValue"]);
            // The first status puts the user at latitude 25, longitude 55, with a status time of
            // 08:00.
            host.Json(host.PostAsAdmin(Data, "UpdateUserStatus", new { update_type = 1, info = new { user_id, workorder_id = 0, status = new { id = (int)ZENDAFENUserStatus.ArrivedAtSite, name = "ArrivedAtSite" }, Latitude = 25.0, Longitude = 55.0, Status_date = "2026-12-14 08:00:00", active_on_shift = true, assistance_required = false, vehicle = new { id = 0 } } }));

            JToken status = host.Json(host.PostAsAdmin(Data, "DisplayUserStatus", new { user_id }));
            Assert.Equal((int)ZENDAFENUserStatus.ArrivedAtSite, (int)status["status"]["id"]);
            Assert.True((bool)status["active_on_shift"]);
            Assert.False((bool)status["assistance_required"]);
            // The assistance flag has a call of its own, taking 1 for true, and is read back
            // through the same status display.
            host.Json(host.PostAsAdmin(Data, "UpdateUserAssistanceStatus", new { user_id, assistance_required = 1 }));
            Assert.True((bool)host.Json(host.PostAsAdmin(Data, "DisplayUserStatus", new { user_id }))["assistance_required"]);

            // A status of an earlier time, sent late: the list keeps the latest status and position.
            // One degree of latitude is about 111 km.
            host.Json(host.PostAsAdmin(Data, "UpdateUserStatus", new { update_type = 1, info = new { user_id, workorder_id = 0, status = new { id = (int)ZENDAFENUserStatus.TravellingToSite, name = "TravellingToSite" }, Latitude = 20.0, Longitude = 55.0, Status_date = "2026-12-14 07:00:00", active_on_shift = true, assistance_required = false, vehicle = new { id = 0 } } }));
            JToken listed = host.Json(host.PostAsAdmin(Data, "GetUserSelectionList", new { longitude = 55.0, latitude = 26.0 })).Single(u => (int)u["id"] == user_id);
            // From the query point at latitude 26, the 08:00 position at latitude 25 is one degree
            // away, inside 110 to 112.5 km. Had the 07:00 report at latitude 20 been kept, the
            // distance would be six degrees, about 666 km, and the status would read
            // TravellingToSite.
            Assert.InRange((double)listed["distance"], 110.0, 112.5);
            Assert.Equal("ArrivedAtSite", (string)listed["Status"]);
        }

        [Fact]
        public void A_site_shows_its_detail_assets_history_and_is_found_by_search()
        {
            string address = HostFixture.Unique("1 Harbour Road");
            string physical_name = HostFixture.Unique("PS");
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_SitePhysicalMaster", new { master_type = ZENDAFENMenuMaster.MstSitePhysical, new_mode = true, info = new { id = 0, Name = physical_name, Address = address } }));
            // The physical site's save response is not used. Its id is found by name in the
            // physical site list, which is why the name must be unique.
            int physical = host.IdOf(ZENDAFENMasterListType.fltSitePhysical, physical_name);
            int logical = int.Parse((string)host.Json0(host.PostAsAdmin(Data, "SaveUpdate_SiteLogicalMaster", new { master_type = ZENDAFENMenuMaster.MstSiteLogical, new_mode = true, info = new { id = 0, Name = HostFixture.Unique("LS"), SitePhysical = new { id = physical }, Building_Name = "B7" } }))["IDValue"]);
            // Searching by the unique address must return exactly one row, the logical site built
            // on that physical site.
            Assert.Equal(logical, (int)host.Json(host.PostAsAdmin(Data, "SearchSiteDetail", new { input = new { address } })).Single()["log_site_id"]);
            string asset_name = HostFixture.Unique("Pump");
            PlaceAsset(logical, NewAsset(asset_name), "5", "P-5");

            JToken detail = host.Json(host.PostAsAdmin(Data, "Get_SiteDetail", new { logical_site_id = logical }));
            Assert.Equal(address, (string)detail["address"]);
            Assert.Equal("B7", (string)detail["building"]);
            Assert.Equal(asset_name, (string)detail["asset_list"].Single()["item"]["name"]);
            // The quantity placed as the string 5 comes back from the site's asset list as the
            // number 5.
            Assert.Equal(5.0, (double)host.Json(host.PostAsAdmin(Data, "Get_AssetForSite", new { logical_site_id = logical })).Single()["qty"]);
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "GetSiteSelectionList", new { })), s => (int?)s["logical_site_id"] == logical);

            // A request logged now on this site pair and closed as resolved is what the site
            // history must then list, by its id in vid.
            int request = host.NewRequest(new[] { physical, logical }, "History", 1, 1, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            host.Json(host.PostAsAdmin(Data, "UpdateRequestStatus", new { info = new { request_id = request, status = ZENDAFENRequestStatus.Closed, closure_type = ZENDAFENClosureType.ClosedAndResolved, time_stamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), status_id = 0, status_remark = "done" } }));
            Assert.Equal(request, (int)host.Json(host.PostAsAdmin(Data, "Get_SiteHistoryDetail", new { logical_site_id = logical })).Single()["vid"]);
        }

        [Fact]
        public void Notifications_count_the_users_rejected_requests_and_colleagues_needing_assistance_and_auto_text_offers_entered_values()
        {
            // Reads the single count row for one notification type as the administrator.
            int Count(ZENDAFENNotificationType notification_type)
            {
                return (int)host.Json(host.PostAsAdmin(Data, "GetNotification", new { notification_type })).Single()["cnt"];
            }

            // Other tests also reject requests, so the count is taken first and the check is that
            // it grows by exactly one.
            int rejected = Count(ZENDAFENNotificationType.RequestRejected);
            int request = host.NewRequest(host.Site(), "To reject", 1, 1, "2026-12-14 10:00:00");
            host.Json(host.PostAsAdmin(Data, "UpdateRequestStatus", new { info = new { request_id = request, status = ZENDAFENRequestStatus.Rejected, time_stamp = "2026-12-14 11:00:00", status_id = 0, status_remark = "no" } }));
            Assert.Equal(rejected + 1, Count(ZENDAFENNotificationType.RequestRejected));

            // Colleagues are counted in the department of the signed-in user.
            string department = HostFixture.Unique("Dept");
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_DepartmentMaster", new { master_type = ZENDAFENMenuMaster.MstUserDepartment, new_mode = true, info = new { id = 0, name = department } }));
            // The department id is looked up by name and then given, with the name, to both users
            // so that they share the department.
            var dept = new { id = host.IdOf(ZENDAFENMasterListType.fltDepartment, department), name = department };
            string lead = HostFixture.Unique("l");
            int lead_id = int.Parse((string)host.Json0(host.PostAsAdmin(Data, "SaveUpdate_UserMaster", new { master_type = ZENDAFENMenuMaster.MstUser, new_mode = true, info = new { id = 0, Name = "Lead", Userid = lead, department = dept } }))["IDValue"]);
            int colleague = int.Parse((string)host.Json0(host.PostAsAdmin(Data, "SaveUpdate_UserMaster", new { master_type = ZENDAFENMenuMaster.MstUser, new_mode = true, info = new { id = 0, Name = "Colleague", Userid = HostFixture.Unique("c"), department = dept } }))["IDValue"]);
            object assistance = new { notification_type = ZENDAFENNotificationType.UserDepartmentAssistanceRequired };
            // Posting as the lead, with the lead's own id, counts colleagues in the fresh
            // department. Nobody there needs help yet, so the count is 0.
            Assert.Equal(0, (int)host.Json(host.Post(Data, "GetNotification", assistance, lead, "123456", lead_id)).Single()["cnt"]);
            host.Json(host.PostAsAdmin(Data, "UpdateUserAssistanceStatus", new { user_id = colleague, assistance_required = 1 }));
            // Flagging the colleague raises the lead's count to exactly 1, because the department
            // holds only these two users.
            Assert.Equal(1, (int)host.Json(host.Post(Data, "GetNotification", assistance, lead, "123456", lead_id)).Single()["cnt"]);

            string region = HostFixture.Unique("Region");
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_SitePhysicalMaster", new { master_type = ZENDAFENMenuMaster.MstSitePhysical, new_mode = true, info = new { id = 0, Name = HostFixture.Unique("PS"), Region = region } }));
            // The auto-text list, keyed by table and column, must offer the region just entered on
            // a physical site.
            Assert.Contains(region, host.Json(host.PostAsAdmin(Data, "GetAutoText", new { }))["mst_site_physical___Region"].ToObject<string[]>());
        }

        [Fact]
        public void Dashboards_count_the_records_made()
        {
            string department = HostFixture.Unique("Dept");
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_DepartmentMaster", new { master_type = ZENDAFENMenuMaster.MstUserDepartment, new_mode = true, info = new { id = 0, name = department } }));
            // A fresh department scopes the dashboard counts below to this test's work orders
            // alone.
            int department_id = host.IdOf(ZENDAFENMasterListType.fltDepartment, department);
            int[] site1 = host.Site(), site2 = host.Site();
            // One work order over two logical sites, given as a comma-separated list, is counted
            // below as two orders, both open.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_WorkOrder", new { master_type = ZENDAFENMenuMaster.EtWorkOrder, new_mode = true, info = new { id = 0, logical_site_ids = site1[1] + "," + site2[1], description = department, department = new { id = department_id }, status = new { id = 0 } } }));
            // The window runs from yesterday to two days ahead, so that records made now fall
            // inside it.
            string from_date = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), to_date = DateTime.Now.AddDays(2).ToString("yyyy-MM-dd");
            JArray counts = (JArray)host.Json(host.PostAsAdmin(Data, "GetWorkOrderDashboardCount", new { from_date, to_date, department_id }));
            Assert.Equal(2, (int)counts.Single(c => (string)c["CountType"] == "Total Orders")["Value"]);
            Assert.Equal(2, (int)counts.Single(c => (string)c["CountType"] == "Open")["Value"]);
            Assert.Equal(0, (int)counts.Single(c => (string)c["CountType"] == "Closed")["Value"]);
            Assert.Contains(host.Json(host.PostAsAdmin(Data, "GetWorkOrderDashboard", new { })), d => (string)d["status"] == "Created");
            host.NewRequest(site1, department, date_logged: DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), assigned_to_user_ids: "1");
            JObject mobile = host.Json0(host.PostAsAdmin(Data, "GetWorkOrderDashboardMobile", new { }));
            // The mobile dashboard returns its two tables as JSON strings, and each must have a
            // row for the current month in MM-yyyy form.
            Assert.Contains(JArray.Parse((string)mobile["JsonDataTable"]), d => (string)d["month"] == DateTime.Now.ToString("MM-yyyy"));
            Assert.Contains(JArray.Parse((string)mobile["JsonDataTableExtn"]), d => (string)d["month"] == DateTime.Now.ToString("MM-yyyy"));

            // Another user's mobile dashboard closes only what is assigned to that user: someone
            // else's work order and request closed this month are not counted.
            string login = HostFixture.Unique("m"), now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            int user = int.Parse((string)host.Json0(host.PostAsAdmin(Data, "SaveUpdate_UserMaster", new { master_type = ZENDAFENMenuMaster.MstUser, new_mode = true, info = new { id = 0, Name = "Mobile User", Userid = login } }))["IDValue"]);
            host.Json0(host.PostAsAdmin(Data, "SaveUpdate_WorkOrder", new { master_type = ZENDAFENMenuMaster.EtWorkOrder, new_mode = true, info = new { id = 0, logical_site_ids = site1[1].ToString(), description = login, status = new { id = 0 }, UserList = new[] { new { user = new { id = user, name = "Mobile User" }, workunits = 1.0 } } } }));
            host.NewRequest(site1, login, date_logged: now, assigned_to_user_ids: user.ToString());
            // Finds one of the department-tagged work orders saved earlier by the administrator,
            // which is not assigned to the new user.
            int other_order = (int)((JArray)host.Json(host.PostAsAdmin(Data, "List_WorkOrder", new { status = 0 }))).First(w => (string)w["description"] == department)["id"];
            // The order is moved to Confirmed and then to Closed, so it counts as closed this
            // month.
            foreach (ZENDAFENWorkOrderStatus status in new[] { ZENDAFENWorkOrderStatus.Confirmed, ZENDAFENWorkOrderStatus.Closed })
                host.Json(host.PostAsAdmin(Data, "UpdateWorkorderStatus", new { workorder_id = other_order, status = new { id = (int)status, name = status.ToString() }, closure_type = ZENDAFENClosureType.ClosedAndResolved, time_stamp = now, status_id = 0, status_remark = "" }));
            // This request has no assigned user and is closed now, which adds a closure this month
            // that belongs to someone else.
            int other_request = host.NewRequest(site1, department, date_logged: now);
            host.Json(host.PostAsAdmin(Data, "UpdateRequestStatus", new { info = new { request_id = other_request, status = ZENDAFENRequestStatus.Closed, closure_type = ZENDAFENClosureType.ClosedAndResolved, time_stamp = now, status_id = 0, status_remark = "" } }));
            // The new user logs in first, and the dashboard is then read with that user's login
            // and id.
            host.Json(host.Post(Data, "LoginUser", new { login_id = login, password = "123456" }, login, "123456"));
            JObject own = host.Json0(host.Post(Data, "GetWorkOrderDashboardMobile", new { }, login, "123456", user));
            // Each table has a single row whose TotalClosed is 0, even though a work order and a
            // request were closed this month by the administrator.
            Assert.Equal(0, (int)JArray.Parse((string)own["JsonDataTable"]).Single()["TotalClosed"]);
            Assert.Equal(0, (int)JArray.Parse((string)own["JsonDataTableExtn"]).Single()["TotalClosed"]);

            // Requests logged in a month of their own: two P1 affecting, one P2 non-affecting pending.
            int[] site = host.Site();
            const int year = 2199;
            string logged = year + "-06-20 10:00:00";
            int[] requests = { host.NewRequest(site, "Dash 1", 1, 1, logged), host.NewRequest(site, "Dash 2", 1, 1, logged), host.NewRequest(site, "Dash 3", 2, 2, logged) };
            int pending = requests[2];
            // Only the P2 request is set to Pending, so the status view below has one row counting
            // 1.
            host.Json(host.PostAsAdmin(Data, "UpdateRequestStatus", new { info = new { request_id = pending, status = ZENDAFENRequestStatus.Pending, time_stamp = logged, status_id = 0, status_remark = "parts" } }));
            // All three requests share one logged time, and this range covers that whole month, so
            // only they fall inside it.
            object range(ZENDAFENRequestDashboardType DashboardType) => new { DashboardType, from_date = year + "-06-01 00:00:00", to_date = year + "-06-30 23:59:59" };

            JObject byPriority = host.Json0(host.PostAsAdmin(Data, "GetRequestDashboard", range(ZENDAFENRequestDashboardType.BasedOnPriority)));
            JArray priorities = JArray.Parse((string)byPriority["JsonDataTable"]);
            Assert.Equal(2, (int)priorities.Single(p => (string)p["priority"] == "P1")["cnt"]);
            Assert.Equal(1, (int)priorities.Single(p => (string)p["priority"] == "P2")["cnt"]);
            // The second table of the priority view holds one row, with a count of 2.
            Assert.Equal(2, (int)JArray.Parse((string)byPriority["JsonDataTableExtn"]).Single()["cnt"]);
            Assert.Equal(1, (int)host.Json(host.PostAsAdmin(Data, "GetRequestDashboard", range(ZENDAFENRequestDashboardType.BasedOnSatus))).Single()["cnt"]);
            // The severity view counts P1 and P2 requests that are affecting or power alarms.
            Assert.Equal(2, (int)host.Json(host.PostAsAdmin(Data, "GetRequestDashboard", range(ZENDAFENRequestDashboardType.BasedOnServity))).Single(s => (string)s["servity"] == "affecting")["cnt"]);
            // The requests are deleted so that the next run finds the month empty again. Left in
            // place, a second run would count P1 as 4.
            foreach (int id in requests)
                host.Json(host.PostAsAdmin(Data, "Delete_Master", new { master_type = ZENDAFENMenuMaster.EtRequest, id }));
        }
    }
}
