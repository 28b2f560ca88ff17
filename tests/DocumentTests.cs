/*
 * Tests the document calls of the data service through the shared HostFixture. An attachment goes
 * from upload to disk, to the list, to a ZIP download and then to deletion. A user document is
 * created and then edited by its id. A document print comes back as PDF bytes. Every test uses
 * fresh identifiers, either a random document id or a GUID, so it finds only its own records in
 * the shared database.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZENDAFEN.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection share one HostFixture instance and do not run in parallel
    /// with each other.
    /// </summary>
    [Collection("host")]
    public class DocumentTests
    {
        const string Data = "ZENDAFENDataService";
        readonly HostFixture host;

        public DocumentTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// Returns the raw response instead of passing it through host.Json, so a caller can read
        /// the ReturnCode and Message of a refused upload. url_extention is the folder under the
        /// attachment root, and the content is sent as Base64 of its UTF-8 bytes.
        /// </summary>
        JObject Attach(int document_id, string url_extention, string file_name, string content)
        {
            return host.PostAsAdmin(Data, "SaveUpdate_DocumentAttachment", new
            {
                info = new { document_id, document_type = ZENDAFENMenuMaster.EtWorkOrder, description = "photo", file_name, type = "text/plain", url_extention, attachment_base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(content)) }
            });
        }

        [Fact]
        public void An_attachment_is_stored_listed_downloaded_as_zip_and_deleted()
        {
            host.UseLocalMessaging();
            int document_id = new Random().Next(100000, 999999);
            string folder = "wo/" + document_id;
            host.Json(Attach(document_id, folder, "report.txt", "meter 42"));
            // The folder "wo/<id>" maps to nested directories under the attachment root, so the
            // file is expected under wo, then the document id, then report.txt.
            string stored = Path.Combine("/tmp/zendafen-attachments", "wo", document_id.ToString(), "report.txt");
            Assert.Equal("meter 42", File.ReadAllText(stored));

            // Single asserts that exactly one attachment is listed for this document.
            JToken listed = host.Json(host.PostAsAdmin(Data, "List_DocumentAttachment", new { document_type = ZENDAFENMenuMaster.EtWorkOrder, document_id })).Single();
            Assert.Equal("report.txt", (string)listed["file_name"]);
            int id = (int)listed["id"];

            JObject download = host.Json0(host.PostAsAdmin(Data, "Download_Attachment", new { attachment_ids = id.ToString(), with_water_mark = false }));
            // Json.NET turns the Base64 string in DocumentFile back into bytes, and the ZIP holds
            // an entry named after the stored file_name.
            using (ZipArchive zip = new ZipArchive(new MemoryStream(download["DocumentFile"].ToObject<byte[]>())))
            using (StreamReader reader = new StreamReader(zip.GetEntry("report.txt").Open()))
                Assert.Equal("meter 42", reader.ReadToEnd());

            host.Json(host.PostAsAdmin(Data, "Delet_DocumentAttachment", new { attachment_id = id }));
            // With no attachments left, the list comes back as JSON null, not an empty array, and
            // the stored file is gone from disk.
            Assert.Equal(JTokenType.Null, host.Json(host.PostAsAdmin(Data, "List_DocumentAttachment", new { document_type = ZENDAFENMenuMaster.EtWorkOrder, document_id })).Type);
            Assert.False(File.Exists(stored));

            // A folder that climbs out of the root with .. is refused with InvalidData and its own
            // message.
            JObject outside = Attach(document_id, "../../etc", "x.txt", "no");
            Assert.Equal((int)APIReturnCode.InvalidData, (int)outside["ReturnCode"]);
            Assert.Equal("Invalid attachment path", (string)outside["Message"]);
        }

        [Fact]
        public void A_user_document_is_saved_edited_and_shown()
        {
            var master_type = ZENDAFENMenuMaster.EtUserDocument;
            string authority = "Authority " + Guid.NewGuid().ToString("N");
            host.Json(host.PostAsAdmin(Data, "SaveUpdate_UserDocument", new { master_type, new_mode = true, info = new { id = 0, user = new { id = 1 }, document_type = new { id = 1 }, date_issued = "2026-01-01", date_expiry = "2027-01-01", issuing_authority = authority } }));
            // A GUID in N format is 32 hex digits with no quotes, so this issuing authority picks
            // out only the row just saved.
            int id = Convert.ToInt32(host.Scalar("select id from et_user_documents where issuing_authority = '" + authority + "'"));

            host.Json(host.PostAsAdmin(Data, "SaveUpdate_UserDocument", new { master_type, new_mode = false, info = new { id, user = new { id = 1 }, document_type = new { id = 1 }, date_issued = "2026-02-01", date_expiry = "2028-02-01", issuing_authority = authority } }));
            JToken shown = host.Json(host.PostAsAdmin(Data, "Display_UserDocument", new { master_type, id }));
            // The second save, with new_mode false and the same id, replaced the dates of that
            // row, and the date comes back with a zero time appended.
            Assert.Equal("2028-02-01 00:00:00", (string)shown["date_expiry"]);
            Assert.Equal("Administrator", (string)shown["user"]["name"]);
        }

        [Fact]
        public void A_document_print_renders_its_data_once_a_copy_into_a_PDF()
        {
            int[] site = host.Site();
            string description = "Printed " + Guid.NewGuid().ToString("N");
            int request = host.NewRequest(site, description);

            JObject print = host.Json0(host.PostAsAdmin(Data, "GetDocumentPrint", new { print_type = ZENDAFENPrintType.Request, voucher_ids = request.ToString(), copies = 2 }));
            string pdf = Encoding.ASCII.GetString(print["DocumentFile"].ToObject<byte[]>());
            Assert.StartsWith("%PDF-", pdf);
            // With the stub renderer, each parameter that has a value becomes a line "Name:
            // Value", and each line becomes a parenthesised PDF string. One ABCopy line per copy
            // therefore shows that both copies were rendered.
            Assert.Contains("(ABCopy: 1)", pdf);
            Assert.Contains("(ABCopy: 2)", pdf);
            // The description is a GUID string with no parentheses or backslashes, so PDF escaping
            // leaves it unchanged and it can be found verbatim.
            Assert.Contains(description, pdf);

            // The voucher id x matches no work order, so the call fails with DataNotExist.
            JObject none = host.PostAsAdmin(Data, "GetDocumentPrint", new { print_type = ZENDAFENPrintType.WorkOrder, voucher_ids = "x", copies = 1 });
            Assert.Equal((int)APIReturnCode.DataNotExist, (int)none["ReturnCode"]);
        }
    }
}
