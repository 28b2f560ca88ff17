/*
 * Covers the shared handling of simple masters and of configuration through the admin data
 * service, using the collection-wide host. CommonMasterTests takes a request category through
 * save, edit, display, list and delete. It also checks that a blank task action name is refused
 * and that an action referenced by a document task is not deleted. Rows asserts Ok and parses the
 * JsonDataTable text as an array, and IdOf finds a saved name's id through it. ConfigurationTests
 * reads back the general configuration and a round trip of one kind's UDF settings.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZENDAFEN.Tests
{
    [Collection("host")]
    public class CommonMasterTests
    {
        const string Data = "ZENDAFENDataService";
        readonly HostFixture host;

        public CommonMasterTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// A missing JsonDataTable is read as "[]", so an empty result comes back as zero rows
        /// rather than failing to parse null.
        /// </summary>
        JArray Rows(JObject ret)
        {
            Assert.Equal((int)APIReturnCode.Ok, (int)ret["ReturnCode"]);
            return JArray.Parse((string)ret["JsonDataTable"] ?? "[]");
        }

        /// <summary>
        /// Looks the name up in the short list with new_id 0, and Single fails the test unless
        /// exactly one row carries that name.
        /// </summary>
        int IdOf(ZENDAFENMasterListType list_type, string name)
        {
            return (int)Rows(host.PostAsAdmin(Data, "ShortList_Master", new { list_type, new_id = 0 })).Single(r => (string)r["name"] == name)["id"];
        }

        [Fact]
        public void A_common_master_is_saved_edited_shown_listed_and_deleted()
        {
            // A Guid suffix keeps the name unique on the shared host, so IdOf finds exactly one
            // row.
            string name = "Category " + Guid.NewGuid().ToString("N");
            var master_type = ZENDAFENMenuMaster.MstRequestCategory;
            Assert.Equal((int)APIReturnCode.Ok, (int)host.PostAsAdmin(Data, "SaveUpdate_CommonMaster", new { master_type, new_mode = true, info = new { id = 0, name, inactive = false } })["ReturnCode"]);
            int id = IdOf(ZENDAFENMasterListType.fltRequestCategory, name);

            // The edit renames the record and marks it inactive; both changes are then checked
            // through the display, the list and the short list.
            Assert.Equal((int)APIReturnCode.Ok, (int)host.PostAsAdmin(Data, "SaveUpdate_CommonMaster", new { master_type, new_mode = false, info = new { id, name = name + " edited", inactive = true } })["ReturnCode"]);
            JObject shown = JObject.Parse((string)host.PostAsAdmin(Data, "Display_CommonMaster", new { master_type, id })["JsonDataTable"]);
            Assert.Equal(name + " edited", (string)shown["name"]);
            Assert.True((bool)shown["inactive"]);
            JArray listed = Rows(host.PostAsAdmin(Data, "List_Master", new { master_type, new_id = id }));
            // List_Master reports the inactive flag as the text No in its Active column.
            Assert.Equal("No", (string)listed.Single()["Active"]);
            // The inactive record drops out of the short list even though the list and display
            // still return it.
            Assert.DoesNotContain(Rows(host.PostAsAdmin(Data, "ShortList_Master", new { list_type = ZENDAFENMasterListType.fltRequestCategory, new_id = 0 })), r => (int)r["id"] == id);

            // Deleting an unused master succeeds, and afterwards the list for that id is empty.
            Assert.Equal((int)APIReturnCode.Ok, (int)host.PostAsAdmin(Data, "Delete_Master", new { master_type, id })["ReturnCode"]);
            Assert.Empty(Rows(host.PostAsAdmin(Data, "List_Master", new { master_type, new_id = id })));
        }

        [Fact]
        public void A_blank_name_is_refused_and_a_master_in_use_is_not_deleted()
        {
            var master_type = ZENDAFENMenuMaster.MstWorkOrderTaskAction;
            // A name of one space is refused as blank with InvalidData.
            JObject blank = host.PostAsAdmin(Data, "SaveUpdate_CommonMaster", new { master_type, new_mode = true, info = new { id = 0, name = " ", inactive = false } });
            Assert.Equal((int)APIReturnCode.InvalidData, (int)blank["ReturnCode"]);
            Assert.Equal("Name cannot be left blank", (string)blank["Message"]);

            string name = "Action " + Guid.NewGuid().ToString("N");
            host.PostAsAdmin(Data, "SaveUpdate_CommonMaster", new { master_type, new_mode = true, info = new { id = 0, name, inactive = false } });
            int id = IdOf(ZENDAFENMasterListType.fltWorkOrderTaskAction, name);
            // A document task that references the action makes the action in use. The reply is not
            // checked, only its effect on the delete below. The work order id is the action id
            // plus 900000, so action 7 would give 900007.
            host.PostAsAdmin(Data, "SaveUpdate_DocumentTask", new
            {
                vtype = ZENDAFENMenuMaster.EtWorkOrder,
                vid = 900000 + id,
                info_list = new[] { new { id = 0, instruction = "Check the panel", task_order = 1, type = new { id = 2, name = "text" }, task_action = new { id, name } } }
            });

            JObject refused = host.PostAsAdmin(Data, "Delete_Master", new { master_type, id });
            // A master in use is refused with Error, not InvalidData, and it stays listed.
            Assert.Equal((int)APIReturnCode.Error, (int)refused["ReturnCode"]);
            Assert.Equal("Transaction Exist cannot delete", (string)refused["Message"]);
            Assert.Single(Rows(host.PostAsAdmin(Data, "List_Master", new { master_type, new_id = id })));
        }
    }

    [Collection("host")]
    public class ConfigurationTests
    {
        const string Data = "ZENDAFENDataService";
        readonly HostFixture host;

        public ConfigurationTests(HostFixture host)
        {
            this.host = host;
        }

        [Fact]
        public void The_general_configuration_is_saved_and_shown()
        {
            // Local messaging is set up before the read, because the expected SMS URL is built
            // from HostFixture.SmsGateway.
            host.UseLocalMessaging();

            JObject shown = JObject.Parse((string)host.PostAsAdmin(Data, "Display_GeneralConfiguration", new { })["JsonDataTable"]);
            // The stored SMS URL keeps its number and message placeholders as literal text.
            Assert.Equal(HostFixture.SmsGateway + "send?TO=<AB_NUMBER>&MESSAGE=<AB_MESSAGE>", (string)shown["sms_url"]);
            Assert.Equal("/tmp/zendafen-attachments", (string)shown["document_attachment_root"]);
            // The SMTP port comes back as a string, so it is compared as text.
            Assert.Equal("8025", (string)shown["email_config"]["smtp_port"]);
            Assert.Equal("desk@example.com", (string)shown["email_config"]["email_from"]);
        }

        [Fact]
        public void The_user_defined_fields_of_a_kind_are_saved_and_shown()
        {
            var master_type = ZENDAFENMenuMaster.EtAsset;
            var udf_list = new[]
            {
                new { applicable = true, description = "Colour", data_type = CMRIUDFDataType.Selection, selection_items = "Red,Blue", allow_blank = false },
                new { applicable = false, description = "Weight", data_type = CMRIUDFDataType.Numeric, selection_items = "", allow_blank = true },
            };
            // Two fields are saved: a required Selection field with two items, and a Numeric field
            // marked not applicable.
            Assert.Equal((int)APIReturnCode.Ok, (int)host.PostAsAdmin(Data, "Save_UDF_Configuration", new { master_type, udf_list })["ReturnCode"]);

            JArray shown = JArray.Parse((string)host.PostAsAdmin(Data, "Display_UDF_Configuration", new { master_type })["JsonDataTable"]);
            // The display returns the fields in the order in which they were saved.
            Assert.Equal(new[] { "Colour", "Weight" }, shown.Select(u => (string)u["description"]));
            Assert.Equal((int)CMRIUDFDataType.Selection, (int)shown[0]["data_type"]);
            Assert.Equal("Red,Blue", (string)shown[0]["selection_items"]);
            Assert.False((bool)shown[1]["applicable"]);
        }
    }
}
