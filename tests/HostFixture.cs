/*
 * Starts the compiled service program as a child process under Mono and gives xUnit tests a shared
 * HTTP client for calling it. The constructor finds the repository root, launches the executable
 * and waits until it answers. The tests then call Post or PostAsAdmin, and Json or Json0 unwrap
 * and check the reply. Helper methods build sites and requests, set up messaging, and read the
 * database, the SMS gateway and the mail folder. Dispose stops the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MySql.Data.MySqlClient;
using Xunit;

namespace ZENDAFEN.Tests
{
    /// <summary>Starts the built program once, as the README does, and posts to it as a client.</summary>
    public sealed class HostFixture : IDisposable
    {
        /// <summary>
        /// PostRaw builds every URL from this base, the service name, ".svc/" and the operation,
        /// for example ZENDAFENDataService.svc/ShortList_Master.
        /// </summary>
        public const string BaseAddress = "http://127.0.0.1:8090/";
        readonly Process process;
        /// <summary>
        /// One client serves every service call and every gateway read for the fixture's lifetime,
        /// and Dispose releases it.
        /// </summary>
        readonly HttpClient client = new HttpClient();

        public HostFixture()
        {
            // Walks up from the test output folder until it reaches a folder holding
            // src/ZENDAFEN.csproj, so the tests must run beneath the repository.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "src", "ZENDAFEN.csproj")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            // Expects an earlier Debug build for net48 and runs it from its own output folder, so
            // relative paths inside the program resolve there.
            string bin = Path.Combine(dir, "src", "bin", "Debug", "net48");
            ProcessStartInfo start = new ProcessStartInfo("mono", "ZENDAFEN.exe") { WorkingDirectory = bin, UseShellExecute = false };
            // MONO_IOMAP=all tells Mono to match file paths case-insensitively and to accept
            // either slash.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            process = Process.Start(start);
            // Up to 100 attempts with a 300 ms pause between them allow about 30 seconds, plus
            // request time, for the program to start listening.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    // Any HTTP reply, even an error status, counts as started, because only a
                    // failed connection surfaces as an AggregateException from Result. The reply
                    // is disposed at once.
                    client.PostAsync(BaseAddress + "ZENDAFENReportService.svc/GetReportFilter", new StringContent("{}", Encoding.UTF8, "application/json")).Result.Dispose();
                    return;
                }
                catch (AggregateException)
                {
                    Thread.Sleep(300);
                }
            }
            throw new TimeoutException("the program did not start");
        }

        /// <summary>Posts a wrapped body and returns the reply message, headers included.</summary>
        public HttpResponseMessage PostRaw(string service, string operation, object body, string user = null, string password = null, int user_id = 0, string apikey = "YOUR_API_KEY_1")
        {
            // The body object is serialized with Json.NET, so anonymous-type property names become
            // the JSON field names the operation reads.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, BaseAddress + service + ".svc/" + operation)
            {
                Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")
            };
            // A header is added only when its value is given. The apikey is sent by default, and a
            // caller omits it only by passing null explicitly.
            if (user != null) request.Headers.Add("username", user);
            if (password != null) request.Headers.Add("password", password);
            if (user_id != 0) request.Headers.Add("user_id", user_id.ToString());
            if (apikey != null) request.Headers.Add("apikey", apikey);
            // Blocks on the send. The caller owns the returned message and must dispose it.
            return client.SendAsync(request).Result;
        }

        /// <summary>The operation's ABServiceRetObject.</summary>
        public JObject Post(string service, string operation, object body, string user = null, string password = null, int user_id = 0, string apikey = "YOUR_API_KEY_1")
        {
            // The reply wraps the result in a property named after the operation. For example,
            // Import_Master answers with Import_MasterResult.
            using (HttpResponseMessage reply = PostRaw(service, operation, body, user, password, user_id, apikey))
                return (JObject)JObject.Parse(reply.Content.ReadAsStringAsync().Result)[operation + "Result"];
        }

        /// <summary>The name with a suffix of its own, for records no other run has made.</summary>
        public static string Unique(string name)
        {
            return name + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>Signs in as the first user of db/data.sql.</summary>
        public JObject PostAsAdmin(string service, string operation, object body)
        {
            // Sends user id 1 as well as the name and password headers.
            return Post(service, operation, body, "admin", "admin", 1);
        }

        /// <summary>The JsonDataTable of an Ok reply.</summary>
        public JToken Json(JObject ret)
        {
            // When ReturnCode is not 0, the test fails with the server's Message as its text.
            Assert.True((int)ret["ReturnCode"] == 0, (string)ret["Message"]);
            // JsonDataTable holds JSON inside a string, so it is parsed a second time. A missing
            // value becomes a JSON null token.
            return JToken.Parse((string)ret["JsonDataTable"] ?? "null");
        }

        /// <summary>An Ok reply whose JsonDataTable is not read.</summary>
        public JObject Json0(JObject ret)
        {
            Assert.True((int)ret["ReturnCode"] == 0, (string)ret["Message"]);
            return ret;
        }

        /// <summary>The id that ShortList_Master gives the newest record of that name.</summary>
        public int IdOf(ZENDAFENMasterListType list_type, string name)
        {
            // Several records may share a name, so the largest id is taken. When no row matches,
            // Max throws InvalidOperationException.
            return ((JArray)Json(PostAsAdmin("ZENDAFENDataService", "ShortList_Master", new { list_type, new_id = 0 }))).Where(r => (string)r["name"] == name).Max(r => (int)r["id"]);
        }

        public const string SmsGateway = "http://127.0.0.1:8091/";
        public const string MailDir = "/tmp/zendafen-mail/new";

        /// <summary>Points the general configuration at the SMS stand-in and the local SMTP server.</summary>
        public void UseLocalMessaging()
        {
            // The save must return Ok. It also sets the attachment root and base URL, an SMS URL
            // template carrying number and message placeholders, and SMTP on port 8025.
            Json(PostAsAdmin("ZENDAFENDataService", "Save_GeneralConfiguration", new
            {
                info = new
                {
                    document_attachment_root = "/tmp/zendafen-attachments",
                    document_attachment_base_url = "http://127.0.0.1/attachments",
                    sms_url = SmsGateway + "send?TO=<AB_NUMBER>&MESSAGE=<AB_MESSAGE>",
                    email_config = new { smtp_host = "127.0.0.1", smtp_port = "8025", email_from = "desk@example.com", email_Password = "secret", mail_server_ip = "" }
                }
            }));
        }

        /// <summary>The messages the SMS stand-in was sent to one number.</summary>
        public string[] SmsTo(string number)
        {
            // Reads the gateway's full list of sent messages and keeps the text of those whose to
            // field equals the number.
            return JArray.Parse(client.GetStringAsync(SmsGateway + "sent").Result).Where(m => (string)m["to"] == number).Select(m => (string)m["message"]).ToArray();
        }

        /// <summary>The mails the SMTP server keeps for one address.</summary>
        public string[] MailTo(string address)
        {
            // Reads every file in MailDir and keeps those whose text contains "To: " followed by
            // the address.
            return Directory.GetFiles(MailDir).Select(File.ReadAllText).Where(m => m.Contains("To: " + address)).ToArray();
        }

        /// <summary>A new physical site and a new logical site on it: their ids.</summary>
        public int[] Site()
        {
            string physical = Unique("PS");
            // The physical site is saved first and its id is found by name, because the logical
            // site below must reference it.
            Json(PostAsAdmin("ZENDAFENDataService", "SaveUpdate_SitePhysicalMaster", new { master_type = ZENDAFENMenuMaster.MstSitePhysical, new_mode = true, info = new { id = 0, Name = physical } }));
            int physical_id = IdOf(ZENDAFENMasterListType.fltSitePhysical, physical);
            JObject logical = Json0(PostAsAdmin("ZENDAFENDataService", "SaveUpdate_SiteLogicalMaster", new { master_type = ZENDAFENMenuMaster.MstSiteLogical, new_mode = true, info = new { id = 0, Name = "LS" + physical, SitePhysical = new { id = physical_id } } }));
            // The logical site's id comes straight from the IDValue string in the save reply.
            // Index 0 holds the physical id and index 1 the logical id.
            return new[] { physical_id, int.Parse((string)logical["IDValue"]) };
        }

        /// <summary>A new logged request on the site (physical and logical ids): its id.</summary>
        public int NewRequest(int[] site, string description, int priority = 0, int severity = 0, string date_logged = "2026-12-14 10:00:00", string assigned_to_user_ids = "")
        {
            // The site array must be in Site's order, physical first. Every request starts in the
            // Logged status, and priority and severity default to id 0.
            return int.Parse((string)Json0(PostAsAdmin("ZENDAFENDataService", "SaveUpdate_Request", new
            {
                master_type = ZENDAFENMenuMaster.EtRequest,
                new_mode = true,
                info = new { id = 0, site_physical = new { id = site[0] }, site_logical = new { id = site[1] }, priority = new { id = priority }, severity = new { id = severity }, status = new { id = (int)ZENDAFENRequestStatus.Logged }, description, date_logged, assigned_to_user_ids }
            }))["IDValue"]);
        }

        /// <summary>The first value of a query against the program's database.</summary>
        public object Scalar(string sql)
        {
            // Each call opens its own connection. Convert Zero Datetime=True makes zero dates read
            // back as DateTime.MinValue instead of failing.
            using (MySqlConnection connection = new MySqlConnection("SERVER=127.0.0.1;PORT=3306;DATABASE=zendafen;UID=zendafen;PASSWORD=zendafen;Convert Zero Datetime=True"))
            {
                connection.Open();
                // ExecuteScalar gives the first column of the first row, or null when no row comes
                // back, as with the delete statements some tests send.
                return new MySqlCommand(sql, connection).ExecuteScalar();
            }
        }

        public void Dispose()
        {
            // Kills the program only if it is still running, then releases the handle.
            if (!process.HasExited)
                process.Kill();
            process.Dispose();
            client.Dispose();
        }
    }

    /// <summary>
    /// xUnit builds one HostFixture for all classes marked [Collection("host")] and runs them one
    /// after another, so the program starts once and the tests never overlap.
    /// </summary>
    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<HostFixture> { }
}
