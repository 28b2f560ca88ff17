/*
 * Calls the report service's GetReportFilter without admin credentials. The raw reply is used to
 * check the cross-origin header and the filter, and host.Post is used to check that report type
 * zero is refused.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZENDAFEN.Tests
{
    [Collection("host")]
    public class ReportServiceTests
    {
        readonly HostFixture host;

        public ReportServiceTests(HostFixture host)
        {
            this.host = host;
        }

        [Fact]
        public void GetReportFilter_gives_the_filters_of_a_report_and_refuses_no_report()
        {
            // PostRaw returns the HTTP response itself so its headers can be read, and the using
            // block disposes of it.
            using (var reply = host.PostRaw("ZENDAFENReportService", "GetReportFilter", new { report_type = 201 }))
            {
                Assert.Equal("*", reply.Headers.GetValues("Access-Control-Allow-Origin").Single());
                // The raw body nests the reply under GetReportFilterResult, and the filter itself
                // is JSON text inside JsonDataTable.
                JObject ret = (JObject)JObject.Parse(reply.Content.ReadAsStringAsync().Result)["GetReportFilterResult"];
                Assert.Equal(0, (int)ret["ReturnCode"]);
                JObject filter = JObject.Parse((string)ret["JsonDataTable"]);
                Assert.True((bool)filter["department"]["applicable"]);
                Assert.True((bool)filter["sub_department"]["applicable"]);
                Assert.True((bool)filter["user_status"]["applicable"]);
                Assert.False((bool)filter["period_from"]["applicable"]);
            }

            JObject none = host.Post("ZENDAFENReportService", "GetReportFilter", new { report_type = 0 });
            // Report type zero names no report and is answered with code 5002.
            Assert.Equal(5002, (int)none["ReturnCode"]);
        }
    }
}
