/*
 * Holds process-wide static state. It builds the read and write database settings from app
 * settings once, and creates a single Redis client that caches per-user APIExtendedData as JSON.
 * It also keeps a shared map of OleDb connections, lock-name constants and expiry limits. Every
 * Redis helper calls InitialiseRedis first, so callers need no setup step.
 */
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace ZENDAFEN
{
    static class ServerLocalStaticData
    {
        internal static ZENDAFENServerReadWriteConnectionInfo ServerInfo
        {
            get
            {
                // The settings are built on first access and the same object is returned
                // afterwards, so app-setting changes made after that are not seen.
                if (m_ServerInfo == null)
                {
                    m_ServerInfo = GetServerInfo();
                }
                return m_ServerInfo;
            }
        }
        static ZENDAFENServerReadWriteConnectionInfo m_ServerInfo = null;

        static ZENDAFENServerReadWriteConnectionInfo GetServerInfo()
        {
            // The nested initialisers set fields on the read and write objects that already exist;
            // they do not create new ones. Any missing app-setting key leaves its field null.
            return new ZENDAFENServerReadWriteConnectionInfo
            {
                read =
                {
                    port = System.Configuration.ConfigurationManager.AppSettings["readport"],
                    user_id = System.Configuration.ConfigurationManager.AppSettings["readuser_id"],
                    password = System.Configuration.ConfigurationManager.AppSettings["readpassword"],
                    server_name = System.Configuration.ConfigurationManager.AppSettings["readserver_name"],
                    db_name = System.Configuration.ConfigurationManager.AppSettings["readdb_name"],
                },
                write =
                {
                    port = System.Configuration.ConfigurationManager.AppSettings["writeport"],
                    user_id = System.Configuration.ConfigurationManager.AppSettings["writeuser_id"],
                    password = System.Configuration.ConfigurationManager.AppSettings["writepassword"],
                    server_name = System.Configuration.ConfigurationManager.AppSettings["writeserver_name"],
                    db_name = System.Configuration.ConfigurationManager.AppSettings["writedb_name"],
                },
            };
        }

        internal static string GetConnectionString(int read_write)
        {
            // Only 0 selects the read settings; any other value, such as 1 or -1, selects write.
            ZENDAFENServerConnectionInfo info = read_write == 0 ? ServerInfo.read : ServerInfo.write;

            // Values are joined in without escaping. For example, server "db1" and port "3306"
            // produce "SERVER=db1;PORT=3306;...". The trailing options make zero dates convert and
            // allow @user variables in SQL.
            return "SERVER=" + info.server_name +
                ";PORT=" + info.port +
                    ";DATABASE=" + info.db_name +
                    ";UID=" + info.user_id +
                    ";PASSWORD=" + info.password +
                    ";Convert Zero Datetime = True;Allow User Variables=True;";

        }

        internal static void InitialiseRedis()
        {
            if (Redis == null)
            {
                Redis = new ZENDAFENRedis();
            }
        }

        internal static APIExtendedData GetAPIExtendedData(string user_id)
        {
            InitialiseRedis();
            // For user "42" the key is "42|APIExtendedData", the same key that Set and Reset use.
            string key = user_id + "|APIExtendedData";
            try
            {
                var data = Redis.GetData(key);
                // A missing key and a failed deserialisation both end in null, so callers cannot
                // tell them apart.
                if (data.IsNull)
                {
                    return null;
                }
                return ABConvert.JsonToClass(typeof(APIExtendedData), (string)data) as APIExtendedData;
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static void SetAPIExtendedData(string user_id, APIExtendedData apiData)
        {
            InitialiseRedis();
            string key = user_id + "|APIExtendedData";
            try
            {
                var value = ABConvert.ClassToJson(apiData);
                // Any serialisation or Redis error is swallowed, so a failed cache write never
                // reaches the caller.
                Redis.SetData(key, value);
            }
            catch (Exception)
            {
            }
        }

        internal static void DeleteAllKeysStartWith(string startwith)
        {
            InitialiseRedis();
            Redis.DeleteAllKeysStartWith(startwith);
        }

        internal static void ResetAPIExtendedData(string user_id)
        {
            InitialiseRedis();
            string key = user_id + "|APIExtendedData";
            // There is no try block here, so a Redis error propagates to the caller, unlike in Get
            // and Set.
            Redis.DeleteData(key);
        }

        internal const string LockLoggerObject = "ABServer.Logger.LockObject";
        internal const string LockServerLocalStaticDataObject = "ABServer.ServerLocalStaticData.LockObject";
        private static ZENDAFENRedis Redis = null;

        /// <summary>
        /// This is a plain Dictionary shared by all callers.
        /// </summary>
        internal static Dictionary<string, OleDbConnection> AbDictionaryMDBConnection = new Dictionary<string, OleDbConnection>();

        internal const int VerificationEMailLinkExpiryInHours = 24;
        internal const int VerificationResetPasswordMailLinkExpiryInHours = 2;
        internal const int IdleSessionExpiryInMinutes = 120;
    }
}
