/*
 * Tests the import service end to end through the shared host fixture. Each test posts rows as a
 * JSON string, reads the summary message, then checks the stored records through other data
 * operations or SQL. A summary reads "Import Result: Success n Failed m". When rows fail,
 * JsonDataTable lists them, each with its 1-based Seq and a Reason. Record names come from
 * HostFixture.Unique, so repeated runs never find each other's rows.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZENDAFEN.Tests
{
    [Collection("host")]
    public class ImportTests
    {
        const string Import = "ZENDAFENImportService";
        readonly HostFixture host;

        public ImportTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// A string is sent unchanged so tests can post malformed or empty JSON. Any other value is
        /// serialized first. The format is always sent empty.
        /// </summary>
        JObject ImportMaster(ZENDAFENMenuMaster master_type, object rows)
        {
            return host.PostAsAdmin(Import, "Import_Master", new { master_type, format = "", json_data = rows as string ?? JsonConvert.SerializeObject(rows) });
        }

        [Fact]
        public void Common_master_rows_are_imported_and_a_bad_row_is_reported_with_its_number()
        {
            string a = HostFixture.Unique("Imported A"), b = HostFixture.Unique("Imported B");
            // The middle row's name is a single space, which the import treats as blank. That row
            // fails while both rows around it are saved.
            JObject ret = ImportMaster(ZENDAFENMenuMaster.MstRequestType, new[] { new { name = a }, new { name = " " }, new { name = b } });
            Assert.Equal("Import Result: Success 2 Failed 1", (string)ret["Message"]);
            JToken failed = JArray.Parse((string)ret["JsonDataTable"]).Single();
            // Seq counts rows from 1, so the second row reports "2".
            Assert.Equal("2", (string)failed["Seq"]);
            Assert.Equal("Name cannot be left blank", (string)failed["Reason"]);
            // IdOf throws when no row matches, so a missing record fails the test rather than
            // yielding 0.
            Assert.True(host.IdOf(ZENDAFENMasterListType.fltRequestType, a) > 0);
            Assert.True(host.IdOf(ZENDAFENMasterListType.fltRequestType, b) > 0);
        }

        [Fact]
        public void Users_are_imported_with_each_mobile_number_in_its_own_fields()
        {
            string login = HostFixture.Unique("iu");
            // Each mobile number travels in its own pair of columns, one for the country code and
            // one for the number.
            Assert.Equal("Import Result: Success 1", (string)ImportMaster(ZENDAFENMenuMaster.MstUser, new[] { new { name = "Imported User", Userid = login, cc_mobile_no_1 = "971", mobile_no_1 = "5551", cc_mobile_no_2 = "44", mobile_no_2 = "7700" } })["Message"]);
            // The id is looked up by login through SQL, because IdOf searches by display name.
            int id = Convert.ToInt32(host.Scalar("select id from mst_users where Userid = '" + login + "'"));
            JToken shown = host.Json(host.PostAsAdmin("ZENDAFENDataService", "Display_UserMaster", new { master_type = ZENDAFENMenuMaster.MstUser, id }));
            // Checks that the second pair comes back in its own fields rather than being merged
            // with the first.
            Assert.Equal(new[] { "44", "7700" }, new[] { (string)shown["cc_mobile_no_2"], (string)shown["mobile_no_2"] });
        }

        [Fact]
        public void Departments_deliverables_and_tasks_are_imported_and_a_bad_task_type_fails_its_row_alone()
        {
            string department = HostFixture.Unique("Imported Dept");
            Assert.Equal("Import Result: Success 1", (string)ImportMaster(ZENDAFENMenuMaster.MstUserDepartment, new[] { new { name = department } })["Message"]);
            Assert.True(host.IdOf(ZENDAFENMasterListType.fltDepartment, department) > 0);

            string project = HostFixture.Unique("Imported Project"), deliverable = HostFixture.Unique("Imported PD");
            // The project must exist before the deliverable import, which links to it by
            // project_name.
            host.Json0(host.PostAsAdmin("ZENDAFENDataService", "SaveUpdate_ProjectMaster", new { master_type = ZENDAFENMenuMaster.MstProject, new_mode = true, info = new { id = 0, Name = project } }));
            Assert.Equal("Import Result: Success 1", (string)ImportMaster(ZENDAFENMenuMaster.MstProjectDeliverables, new[] { new { name = deliverable, project_name = project } })["Message"]);
            // The deliverable's Projects_FK must equal the project's id, which shows the name was
            // resolved to that record.
            Assert.Equal(host.IdOf(ZENDAFENMasterListType.fltProject, project), Convert.ToInt32(host.Scalar("select Projects_FK from mst_project_deliverables where name = '" + deliverable + "'")));

            // Both rows differ only in the case of the type, and the test expects "Reading" to be
            // accepted and "reading" to be refused.
            JObject tasks = ImportMaster(ZENDAFENMenuMaster.MstWorkOrderTask, new[] { new { name = HostFixture.Unique("Imported Task"), type = "Reading" }, new { name = HostFixture.Unique("Imported Task"), type = "reading" } });
            Assert.Equal("Import Result: Success 1 Failed 1", (string)tasks["Message"]);
            // Only the second row is listed as failed, so a bad type does not stop the rows beside
            // it.
            Assert.Equal("2", (string)JArray.Parse((string)tasks["JsonDataTable"]).Single()["Seq"]);
        }

        [Fact]
        public void An_import_is_refused_whole_when_its_JSON_does_not_parse_has_no_rows_or_lacks_the_key_column()
        {
            // Text that does not parse as JSON is refused with this message before any row is
            // read.
            Assert.Equal("Invalid excel format", (string)ImportMaster(ZENDAFENMenuMaster.MstRequestType, "not json")["Message"]);
            // An empty array is refused as a whole.
            Assert.Equal("No row to import", (string)ImportMaster(ZENDAFENMenuMaster.MstRequestType, "[]")["Message"]);
            // The country import needs a name column. Rows carrying only short_name are refused
            // with InvalidData instead of failing row by row.
            JObject keyless = ImportMaster(ZENDAFENMenuMaster.MstUserCountry, new[] { new { short_name = "XX" } });
            Assert.Equal((int)APIReturnCode.InvalidData, (int)keyless["ReturnCode"]);
            Assert.Equal("name column not define", (string)keyless["Message"]);
        }

        [Fact]
        public void Sites_are_imported_by_name_and_assets_placed_on_them_by_transaction()
        {
            string physical = HostFixture.Unique("Imported PS"), logical = HostFixture.Unique("Imported LS"), owner = HostFixture.Unique("Owner"), asset = HostFixture.Unique("Imported Asset");
            // The owner list is empty when the import starts.
            host.Scalar("delete from mst_site_owners");
            // The physical site names an owner that the delete above removed from the list, so the
            // import has to create it. Empty strings leave the optional lookups unset.
            Assert.Equal("Import Result: Success 1", (string)ImportMaster(ZENDAFENMenuMaster.MstSitePhysical, new[] { new { name = physical, owner_name = owner, site_category = "", site_type = "", Country = "", Region = "West", Area = "", Address = "", Road_access = "", Access_Procedure = "Call the guard", Notes = "", Latitude = "25.1", Longitude = "55.1" } })["Message"]);
            // The logical site refers to its physical site by name rather than by id.
            Assert.Equal("Import Result: Success 1", (string)ImportMaster(ZENDAFENMenuMaster.MstSiteLogical, new[] { new { name = logical, site_physical = physical } })["Message"]);
            int logical_id = host.IdOf(ZENDAFENMasterListType.fltSiteLogical, logical);
            JToken site = host.Json(host.PostAsAdmin("ZENDAFENDataService", "Get_SiteDetail", new { logical_site_id = logical_id }));
            // The site detail reports the physical site's name as site_code.
            Assert.Equal(physical, (string)site["site_code"]);
            Assert.Equal("West", (string)site["region"]);
            // An owner the list does not hold yet is created, and the site points at it.
            int physical_id = host.IdOf(ZENDAFENMasterListType.fltSitePhysical, physical);
            JToken shown = host.Json(host.PostAsAdmin("ZENDAFENDataService", "Display_SitePhysicalMaster", new { master_type = ZENDAFENMenuMaster.MstSitePhysical, id = physical_id }));
            // The site's Owner id must equal the id the owner list now gives that name.
            Assert.Equal(host.IdOf(ZENDAFENMasterListType.fltSiteOwner, owner), (int)shown["Owner"]["id"]);
            Assert.Equal("Call the guard", (string)shown["Access_Procedure"]);

            // The asset master import's result is not checked. It only has to exist by name for
            // the transaction import below.
            ImportMaster(ZENDAFENMenuMaster.MstAsset, new[] { new { Name = asset, Country = "", Asset_Type = "", Asset_Group = "", Asset_SubGroup = "", Asset_Manufacturer = "" } });
            // The transaction import places assets by logical site id. The second row leaves
            // SiteLogical empty, and the date range is sent with the rows.
            JObject placed = host.PostAsAdmin(Import, "Import_Transaction", new { vtype = ZENDAFENMenuMaster.EtAsset, format = "", json_data = JsonConvert.SerializeObject(new[] { new { SiteLogical = logical_id.ToString(), Asset = asset, Quantity = "4", Manufacturer = "", Group = "", SubGroup = "" }, new { SiteLogical = "", Asset = asset, Quantity = "1", Manufacturer = "", Group = "", SubGroup = "" } }), from_date = "2026-01-01", to_date = "2026-12-31" });
            Assert.Equal("Import Result: Success 1 Failed 1", (string)placed["Message"]);
            Assert.Equal("SiteLogical cannot be left blank", (string)JArray.Parse((string)placed["JsonDataTable"]).Single()["Reason"]);
            // Only the first row's quantity of 4 reaches the site, so the failed row added
            // nothing.
            Assert.Equal(4.0, (double)host.Json(host.PostAsAdmin("ZENDAFENDataService", "Get_AssetForSite", new { logical_site_id = logical_id })).Single()["qty"]);
        }

        [Fact]
        public void An_exception_that_leaves_an_operation_is_answered_as_an_error_and_the_host_goes_on()
        {
            // The department import reads the name of its first row; a null row throws.
            using (var reply = host.PostRaw(Import, "Import_Master", new { master_type = ZENDAFENMenuMaster.MstUserDepartment, format = "", json_data = "[null]" }, "admin", "admin", 1))
            {
                // The thrown exception surfaces as HTTP 500. PostRaw is used because Post would
                // not expose the status code.
                Assert.Equal(System.Net.HttpStatusCode.InternalServerError, reply.StatusCode);
                // The error reply still carries a ReturnCode field, set to Error, at the top level
                // of the body.
                Assert.Equal((int)APIReturnCode.Error, (int)JObject.Parse(reply.Content.ReadAsStringAsync().Result)["ReturnCode"]);
            }
            // A following call still answers Ok, so the program kept running after the exception.
            Assert.Equal((int)APIReturnCode.Ok, (int)host.PostAsAdmin("ZENDAFENDataService", "Display_GeneralConfiguration", new { })["ReturnCode"]);
        }

        [Fact]
        public void The_import_workbook_of_a_kind_holds_its_columns_and_a_kind_without_one_is_refused()
        {
            JObject ret = host.Json0(host.PostAsAdmin(Import, "DownloadExcelImportFormat", new { master_type = ZENDAFENMenuMaster.MstUserCountry, format = "" }));
            // The workbook bytes arrive as a JSON-serialized byte array, which Json.NET writes as
            // a base64 string, and are decoded here.
            byte[] workbook = JsonConvert.DeserializeObject<byte[]>((string)ret["JsonDataTable"]);
            // An xlsx workbook is a zip archive, and its first worksheet is the entry
            // xl/worksheets/sheet1.xml.
            using (ZipArchive zip = new ZipArchive(new MemoryStream(workbook)))
            using (StreamReader sheet = new StreamReader(zip.GetEntry("xl/worksheets/sheet1.xml").Open()))
            {
                string header = sheet.ReadToEnd();
                // Each expected header must appear in the sheet XML as text written inline in a
                // <t> element.
                foreach (string column in new[] { "name", "short_name", "location_info", "contact_info" })
                    Assert.Contains("<t>" + column + "</t>", header);
            }

            JObject none = host.PostAsAdmin(Import, "DownloadExcelImportFormat", new { master_type = ZENDAFENMenuMaster.MstWorkOrderTask, format = "" });
            // Work-order tasks can be imported but have no downloadable workbook, so the request
            // is refused with InvalidData.
            Assert.Equal((int)APIReturnCode.InvalidData, (int)none["ReturnCode"]);
            Assert.Equal("No import format available for the master/voucher", (string)none["Message"]);
        }
    }
}
