/*
 * Provides a string key-value store over one shared Redis connection to localhost, with an
 * in-memory dictionary used instead when offlinemode is true. RedisConnectorHelper creates a
 * single ConnectionMultiplexer per process on first use. GetData, SetData and DeleteData work on
 * its default database. GetAllKeys enumerates the keys of the localhost:6379 server, and
 * DeleteAllKeysStartWith combines it with DeleteData to remove keys by prefix. Each instance has
 * its own offline dictionary.
 */
using System;
using System.Collections.Generic;

using System.Net.Mail;

using MySql.Data.MySqlClient;

using StackExchange.Redis;

using ZENDAFEN;

namespace ZENDAFEN
{
    public class ZENDAFENRedis
    {
        /// <summary>
        /// When true, every method works on dicOfflineData instead of Redis.
        /// </summary>
        bool offlinemode = false;
        public class RedisConnectorHelper
        {
            /// <summary>
            /// Lazy runs this factory at most once per process and shares its result with all
            /// instances. If Connect throws, that result is null.
            /// </summary>
            static Lazy<ConnectionMultiplexer> lazyConnection = new Lazy<ConnectionMultiplexer>(() =>
            {
                // With AbortOnConnectFail off, a server that is down at the first request is
                // connected to in the background once it is up, instead of failing for good.
                var config = new ConfigurationOptions
                {
                    ConnectTimeout = 1000,
                    AbortOnConnectFail = false,
                    EndPoints =
                {
                    {"localhost"}
                }
                };

                try
                {
                    return ConnectionMultiplexer.Connect(config);
                }
                catch (Exception)
                {
                    return null;
                }
            });

            public static ConnectionMultiplexer Connection
            {
                get
                {
                    return lazyConnection.Value;
                }
            }
        }

        public List<String> GetAllKeys()
        {
            List<String> retList = new List<string>();
            if (offlinemode)
            {
                foreach (String key in dicOfflineData.Keys)
                {
                    retList.Add(key);
                }
            }
            else
            {
                // Keys() walks the server's default database in batches, so large key sets are
                // read incrementally.
                var server = RedisConnectorHelper.Connection.GetServer("localhost:6379");
                if (server != null)
                {
                    foreach (RedisKey key in server.Keys())
                    {
                        retList.Add(key.ToString());
                    }
                }
            }

            return retList;
        }

        public void DeleteAllKeysStartWith(String StartWith)
        {
            // The keys are copied to a list first, so deleting never changes the collection being
            // enumerated. An empty prefix matches and deletes every key.
            List<String> retList = GetAllKeys();
            foreach (String key in retList)
            {
                if(key.StartsWith(StartWith))
                {
                    DeleteData(key);
                }
            }
        }

        /// <summary>
        /// This dictionary belongs to one instance and is not shared across instances.
        /// </summary>
        Dictionary<String, RedisValue> dicOfflineData = new Dictionary<string, RedisValue>();

        public RedisValue GetData(String key)
        {
            if (offlinemode)
            {
                if (dicOfflineData.ContainsKey(key))
                {
                    return dicOfflineData[key];
                }

                // A missing key yields a null RedisValue, the same result StringGet gives for a
                // missing key.
                return default(RedisValue);
            }

            return RedisConnectorHelper.Connection.GetDatabase().StringGet(key);
        }

        public void DeleteData(String key)
        {
            if (offlinemode)
            {
                if (dicOfflineData.ContainsKey(key))
                {
                    dicOfflineData.Remove(key );
                }
                else
                    return;
            }
            else
            {
                // Deleting a key that does not exist has no effect.
                RedisConnectorHelper.Connection.GetDatabase().KeyDelete(key);
            }
        }

        public void SetData(String key, RedisValue value)
        {
            if (offlinemode)
            {
                if (!dicOfflineData.ContainsKey(key))
                {
                    dicOfflineData.Add(key, value);
                }
                else
                    dicOfflineData[key] = value;
            }
            else
            {
                // StringSet overwrites any existing value and sets no expiry.
                RedisConnectorHelper.Connection.GetDatabase().StringSet(key, value);
            }
        }
    }
}
