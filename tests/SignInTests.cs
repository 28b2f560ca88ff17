/*
 * Runs sign-in end to end against the host shared by the "host" collection. Login returns the
 * user's profile with its rights and adds one log row, and logout adds another. Wrong passwords,
 * blank logins, headers without a key and mismatched user ids each get their own return code. An
 * authenticated call leaves the user's data in Redis, and the next call is served from there. Log
 * checks compare counts taken before and after each call, so rows left by earlier calls don't
 * matter.
 */
using System;
using Newtonsoft.Json.Linq;
using StackExchange.Redis;
using Xunit;

namespace ZENDAFEN.Tests
{
    /// <summary>
    /// Joining the "host" collection gives this class the same HostFixture as the other test
    /// classes, and xUnit does not run classes of one collection in parallel.
    /// </summary>
    [Collection("host")]
    public class SignInTests
    {
        const string Data = "ZENDAFENDataService";
        readonly HostFixture host;

        public SignInTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// Counts the action-log rows of one action type; the login test reads it before and after
        /// a call and expects it to rise by exactly one.
        /// </summary>
        long LogRows(string action)
        {
            return Convert.ToInt64(host.Scalar("select count(*) from et_action_log where action_type_name = '" + action + "'"));
        }

        [Fact]
        public void LoginUser_gives_the_profile_and_rights_and_LogoutUser_answers_Ok_both_logged()
        {
            long logins = LogRows("Login"), logouts = LogRows("Logout");

            JObject login = host.Post(Data, "LoginUser", new { login_id = "admin", password = "admin" }, "admin", "admin");
            Assert.Equal((int)APIReturnCode.Ok, (int)login["ReturnCode"]);
            // The profile arrives as a JSON string inside the response, so it is parsed a second
            // time before its fields are read.
            JObject profile = JObject.Parse((string)login["JsonDataTable"]);
            Assert.Equal(1, (int)profile["user_id"]);
            Assert.Equal("Administrator", (string)profile["name"]);
            Assert.Contains((int)ZENDAFENUserGroupRightType.WorkOrderWrite, profile["right_list"].ToObject<int[]>());
            Assert.Equal(logins + 1, LogRows("Login"));

            JObject logout = host.Post(Data, "LogoutUser", new { login_id = "admin" });
            Assert.Equal((int)APIReturnCode.Ok, (int)logout["ReturnCode"]);
            Assert.Equal(logouts + 1, LogRows("Logout"));
        }

        [Fact]
        public void Sign_in_refuses_a_wrong_password_a_blank_login_a_missing_apikey_and_another_users_id()
        {
            Assert.Equal((int)APIReturnCode.InvalidUserNameOrPassword,
                (int)host.Post(Data, "LoginUser", new { login_id = "admin", password = "wrong" }, "admin", "wrong")["ReturnCode"]);
            Assert.Equal((int)APIReturnCode.UserNameCannotBeLeftBlank,
                (int)host.Post(Data, "LoginUser", new { login_id = " ", password = "admin" }, "admin", "admin")["ReturnCode"]);
            Assert.Equal((int)APIReturnCode.InvalidHeader,
                (int)host.Post(Data, "LoginUser", new { login_id = "admin", password = "admin" }, "admin", "admin", 0, null)["ReturnCode"]);
            Assert.Equal((int)APIReturnCode.UserMismatch,
                (int)host.Post(Data, "ShortList_Master", new { list_type = ZENDAFENMasterListType.fltUserGroup, new_id = 0 }, "admin", "admin", 2)["ReturnCode"]);
        }

        [Fact]
        public void An_authenticated_call_caches_the_user_in_Redis_and_passes_again_from_there()
        {
            using (ConnectionMultiplexer redis = ConnectionMultiplexer.Connect("localhost"))
            {
                // Deleting the entry first means the call below is the one that has to write the
                // cache, which the next assertion then reads.
                redis.GetDatabase().KeyDelete("1|APIExtendedData");
                object body = new { list_type = ZENDAFENMasterListType.fltUserGroup, new_id = 0 };

                JObject first = host.PostAsAdmin(Data, "ShortList_Master", body);
                Assert.Equal((int)APIReturnCode.Ok, (int)first["ReturnCode"]);
                Assert.Contains("Administrators", (string)first["JsonDataTable"]);
                RedisValue cached = redis.GetDatabase().StringGet("1|APIExtendedData");
                Assert.Contains("\"api_key\":\"YOUR_API_KEY_1\"", (string)cached);

                // This second call runs with the entry already present, showing that a cached user
                // still passes.
                Assert.Equal((int)APIReturnCode.Ok, (int)host.PostAsAdmin(Data, "ShortList_Master", body)["ReturnCode"]);
            }
        }
    }
}
