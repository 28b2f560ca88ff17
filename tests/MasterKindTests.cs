/*
 * Exercises the admin data service for several master kinds: each record is saved in new mode,
 * saved again in edit mode, then read back through the matching Display operation so its fields
 * can be compared. Every class in the "host" collection shares one HostFixture, so records get
 * unique names and their ids are looked up by name instead of being assumed. Save fails the test
 * at once on a non-zero ReturnCode and puts the service Message in the assertion. Display returns
 * whatever host.Json makes of the reply. The last test posts inputs that each kind must refuse and
 * checks the exact message.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZENDAFEN.Tests
{
    /// <summary>One test a group of master kinds: save, edit and show one kind through the host.</summary>
    [Collection("host")]
    public class MasterKindTests
    {
        /// <summary>
        /// Service name passed to every post in this class, because all operations here belong to
        /// the data service.
        /// </summary>
        const string Data = "ZENDAFENDataService";
        /// <summary>
        /// One fixture instance is shared by every class in the "host" collection, so tests choose
        /// unique names and find ids by those names.
        /// </summary>
        readonly HostFixture host;

        public MasterKindTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// Posts a save as the admin, wrapping master_type, new_mode and info in the shape the
        /// SaveUpdate operations take. With new_mode true the record is created with id 0; with
        /// false the given id is edited. A non-zero ReturnCode fails the test with the service's
        /// Message as the reason, so later assertions never run against a failed save. The raw
        /// reply is returned so callers can read IDValue.
        /// </summary>
        JObject Save(string operation, ZENDAFENMenuMaster master_type, bool new_mode, object info)
        {
            JObject ret = host.PostAsAdmin(Data, operation, new { master_type, new_mode, info });
            Assert.True((int)ret["ReturnCode"] == 0, (string)ret["Message"]);
            return ret;
        }

        /// <summary>
        /// Posts a Display operation for one id and returns the payload as host.Json parses it,
        /// ready for indexing by field name.
        /// </summary>
        JToken Display(string operation, ZENDAFENMenuMaster master_type, int id)
        {
            return host.Json(host.PostAsAdmin(Data, operation, new { master_type, id }));
        }

        [Fact]
        public void Users_are_saved_with_their_master_rights_and_sign_in_with_their_groups_rights()
        {
            // The group is created through the common master save, and its id is then found by
            // name in the group short list.
            string group = HostFixture.Unique("Group");
            Save("SaveUpdate_CommonMaster", ZENDAFENMenuMaster.MstUserGroup, true, new { id = 0, name = group, inactive = false });
            int group_id = host.IdOf(ZENDAFENMasterListType.fltUserGroup, group);
            // Rights 1 and 2 are written and then read back in that order, so the display is
            // expected to keep the order of the list.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_UserGroupRights", new { user_group_id = group_id, right_list = new[] { 1, 2 } }));
            Assert.Equal(new[] { 1, 2 }, host.Json(host.PostAsAdmin(Data, "Display_UserGroupRights", new { user_group_id = group_id })).ToObject<int[]>());

            // Twelve hex digits of a new Guid make a login that is unlikely to clash with others
            // on the shared host.
            string login = Guid.NewGuid().ToString("N").Substring(0, 12);
            JObject saved = Save("SaveUpdate_UserMaster", ZENDAFENMenuMaster.MstUser, true, new { id = 0, Name = "Field One", Userid = login, user_group = new { id = group_id }, mobile_no_1 = "5550001", disallowed_project_list = new[] { 5, 6 } });
            // IDValue arrives as a string in the reply, so it is parsed before it is reused as the
            // id in the edit.
            int id = int.Parse((string)saved["IDValue"]);
            // The edit keeps the login and group but changes the name and mobile, and it narrows
            // the disallowed projects from 5 and 6 to 6 alone. The display then checks that the
            // list was replaced, not merged.
            Save("SaveUpdate_UserMaster", ZENDAFENMenuMaster.MstUser, false, new { id, Name = "Field One B", Userid = login, user_group = new { id = group_id }, mobile_no_1 = "5550002", disallowed_project_list = new[] { 6 } });

            JToken shown = Display("Display_UserMaster", ZENDAFENMenuMaster.MstUser, id);
            Assert.Equal("Field One B", (string)shown["Name"]);
            Assert.Equal("5550002", (string)shown["mobile_no_1"]);
            Assert.Equal(new[] { 6 }, shown["disallowed_project_list"].ToObject<int[]>());

            // A new user signs in with the first password; the group's rights as they are at sign-in.
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_UserGroupRights", new { user_group_id = group_id, right_list = new[] { 3 } }));
            // The login and password go both in the body and as the last two arguments of
            // host.Post, without admin credentials.
            JToken profile = host.Json(host.Post(Data, "LoginUser", new { login_id = login, password = "123456" }, login, "123456"));
            Assert.Equal(id, (int)profile["user_id"]);
            // The rights were changed to 3 just before this sign-in, so a profile showing 3 rather
            // than 1 and 2 shows that the rights are read at sign-in.
            Assert.Equal(new[] { 3 }, profile["right_list"].ToObject<int[]>());
        }

        [Fact]
        public void Physical_and_logical_sites_are_saved_edited_and_shown()
        {
            string physical = HostFixture.Unique("PS");
            // The physical site carries a udf object, and its value is read back through the
            // physical display at the end of the test.
            Save("SaveUpdate_SitePhysicalMaster", ZENDAFENMenuMaster.MstSitePhysical, true, new { id = 0, Name = physical, Region = "North", Latitude = 25.1, Longitude = 55.2, udf = new { udf_value_1 = "Gate 4" } });
            int physical_id = host.IdOf(ZENDAFENMasterListType.fltSitePhysical, physical);

            string logical = HostFixture.Unique("LS");
            // The logical name is sent padded with spaces, and the logical site refers to its
            // physical site by id only.
            JObject saved = Save("SaveUpdate_SiteLogicalMaster", ZENDAFENMenuMaster.MstSiteLogical, true, new { id = 0, Name = "  " + logical + " ", SitePhysical = new { id = physical_id }, Building_Name = "Tower A" });
            int id = int.Parse((string)saved["IDValue"]);
            // The name update that follows the save leaves the name without its surrounding blanks.
            Assert.Equal(logical, (string)Display("Display_SiteLogicalMaster", ZENDAFENMenuMaster.MstSiteLogical, id)["Name"]);
            // The edit sends the trimmed name and changes only the building.
            Save("SaveUpdate_SiteLogicalMaster", ZENDAFENMenuMaster.MstSiteLogical, false, new { id, Name = logical, SitePhysical = new { id = physical_id }, Building_Name = "Tower B" });

            JToken shown = Display("Display_SiteLogicalMaster", ZENDAFENMenuMaster.MstSiteLogical, id);
            Assert.Equal(logical, (string)shown["Name"]);
            Assert.Equal("Tower B", (string)shown["Building_Name"]);
            // The link to the physical site must survive the edit unchanged.
            Assert.Equal(physical_id, (int)shown["SitePhysical"]["id"]);
            JToken shown_physical = Display("Display_SitePhysicalMaster", ZENDAFENMenuMaster.MstSitePhysical, physical_id);
            Assert.Equal("North", (string)shown_physical["Region"]);
            Assert.Equal("Gate 4", (string)shown_physical["udf"]["udf_value_1"]);
            // List_Master with new_id set to this id is expected to yield exactly one row.
            Assert.Single(host.Json(host.PostAsAdmin(Data, "List_Master", new { master_type = ZENDAFENMenuMaster.MstSiteLogical, new_id = id })));
        }

        [Fact]
        public void Assets_are_saved_edited_and_shown()
        {
            string name = HostFixture.Unique("Chiller");
            // Group, subgroup and manufacturer are sent as empty references with id 0, and Save
            // asserts that the service accepts them that way.
            JObject saved = Save("SaveUpdate_AssetMaster", ZENDAFENMenuMaster.MstAsset, true, new { id = 0, name, Asset_Model_Number = "M1", Asset_Group = new { id = 0, name = "" }, Asset_SubGroup = new { id = 0, name = "" }, Asset_Manufacturer = new { id = 0, name = "" } });
            int id = int.Parse((string)saved["IDValue"]);
            // The edit adds a part number that the first save lacked and changes the model number
            // from M1 to M2.
            Save("SaveUpdate_AssetMaster", ZENDAFENMenuMaster.MstAsset, false, new { id, name, Asset_Model_Number = "M2", Asset_Part_Number = "P9", Asset_Group = new { id = 0, name = "" }, Asset_SubGroup = new { id = 0, name = "" }, Asset_Manufacturer = new { id = 0, name = "" } });

            JToken shown = Display("Display_AssetMaster", ZENDAFENMenuMaster.MstAsset, id);
            Assert.Equal("M2", (string)shown["Asset_Model_Number"]);
            Assert.Equal("P9", (string)shown["Asset_Part_Number"]);
            // The asset short list finds the same id by name, which shows that the name was kept
            // through the edit.
            Assert.Equal(id, host.IdOf(ZENDAFENMasterListType.fltAsset, name));
        }

        [Fact]
        public void Request_priorities_are_saved_edited_and_shown()
        {
            string name = HostFixture.Unique("P1");
            // The save reply is not used for the id here; the id is instead found by name in the
            // full List_Master rows.
            Save("SaveUpdate_RequestPriorityMaster", ZENDAFENMenuMaster.MstRequestPriority, true, new { id = 0, name, SLA_Hours = 4.0, service_impact = true });
            // Single fails if the name appears zero times or several times, and the unique name
            // rules out several.
            int id = (int)((JArray)host.Json(host.PostAsAdmin(Data, "List_Master", new { master_type = ZENDAFENMenuMaster.MstRequestPriority, new_id = 0 }))).Single(r => (string)r["name"] == name)["id"];
            // The edit raises the SLA hours from 4 to 8, adds transit hours of 1.5 and turns
            // service impact off; all three changes are checked below.
            Save("SaveUpdate_RequestPriorityMaster", ZENDAFENMenuMaster.MstRequestPriority, false, new { id, name, SLA_Hours = 8.0, SLA_TransitHours = 1.5, service_impact = false });

            JToken shown = Display("Display_RequestPriorityMaster", ZENDAFENMenuMaster.MstRequestPriority, id);
            Assert.Equal(8.0, (double)shown["SLA_Hours"]);
            Assert.Equal(1.5, (double)shown["SLA_TransitHours"]);
            Assert.False((bool)shown["service_impact"]);
        }

        [Fact]
        public void Each_kind_refuses_what_its_IsValid_checks()
        {
            // Local helper for refusals: it always sends new_mode true and expects InvalidData
            // with the exact message, where Save expects success.
            void Refused(string operation, ZENDAFENMenuMaster master_type, object info, string message)
            {
                JObject ret = host.PostAsAdmin(Data, operation, new { master_type, new_mode = true, info });
                Assert.Equal((int)APIReturnCode.InvalidData, (int)ret["ReturnCode"]);
                Assert.Equal(message, (string)ret["Message"]);
            }

            // Each call leaves out the one field its kind requires: the country has no short name,
            // the company no country and the logical site no physical site.
            Refused("SaveUpdate_CountryMaster", ZENDAFENMenuMaster.MstUserCountry, new { id = 0, name = HostFixture.Unique("C") }, "Short Name cannot be left blank");
            Refused("SaveUpdate_CompanyMaster", ZENDAFENMenuMaster.MstUserCompany, new { id = 0, name = HostFixture.Unique("Co") }, "Country cannot be left blank");
            Refused("SaveUpdate_SiteLogicalMaster", ZENDAFENMenuMaster.MstSiteLogical, new { id = 0, Name = HostFixture.Unique("L") }, "Physical Site cannot be left blank");
            // A Name of a single space is refused as a blank description, so whitespace alone
            // counts as blank for this kind.
            Refused("SaveUpdate_ProjectDeliverablesMaster", ZENDAFENMenuMaster.MstProjectDeliverables, new { id = 0, Name = " " }, "Description cannot be left blank");
            Refused("SaveUpdate_DepartmentMaster", ZENDAFENMenuMaster.MstUserDepartment, new { id = 0, name = "" }, "Name cannot be left blank");

            string name = HostFixture.Unique("WH");
            // The first warehouse save is not checked; it only has to put the name in place so
            // that the second save with the same name is refused as a duplicate.
            host.PostAsAdmin(Data, "SaveUpdate_WarehousesMaster", new { master_type = ZENDAFENMenuMaster.MstInventoryWarehouses, new_mode = true, info = new { id = 0, name } });
            Refused("SaveUpdate_WarehousesMaster", ZENDAFENMenuMaster.MstInventoryWarehouses, new { id = 0, name }, "Name should be unique");
        }
    }
}
