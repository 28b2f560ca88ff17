/*
 * Writes log lines to text files under the service log directory, off the calling thread. The
 * public methods only fix the message type and pass through to LogMessage, which stamps the time
 * and hands the work to a delegate run asynchronously. The background method formats one line and
 * appends it under a shared lock. Queries go to a separate file per hour, and every other type
 * goes to one file per day.
 */
using System;

using System.Reflection;
using System.IO;

namespace ZENDAFEN
{
    internal class ZENDAFENLogger
    {
        /// <summary>
        /// The numeric values are not written to the log; the switch in LogMessageAsync turns each
        /// value into its name.
        /// </summary>
        internal enum MessageType
        {
            Error = 0,
            Info = 1,
            Exception = 2,
            Query = 3
        }

        internal static void LogError(APIExtendedData apiData, MethodBase methodBase, string message)
        {
            LogMessage(apiData, MessageType.Error, methodBase, message, null);
        }
        internal static void LogQuery(APIExtendedData apiData, MethodBase methodBase, string message)
        {
            LogMessage(apiData, MessageType.Query, methodBase, message, null);
        }
        internal static void LogInfo(APIExtendedData apiData, MethodBase methodBase, string message)
        {
            LogMessage(apiData, MessageType.Info, methodBase, message, null);
        }
        internal static void LogException(APIExtendedData apiData, MethodBase methodBase, Exception ex)
        {
            LogMessage(apiData, MessageType.Exception, methodBase, string.Empty, ex);
        }
        internal static void LogException(APIExtendedData apiData, MethodBase methodBase, Exception ex, string message)
        {
            LogMessage(apiData, MessageType.Exception, methodBase, message, ex);
        }

        /// <summary>
        /// DateTime.Now is taken here, at call time, so the timestamp and the file it lands in show
        /// when the event happened and not when the background write ran. No callback or EndInvoke
        /// is used, so the caller does not wait, and a failure while writing never reaches it.
        /// </summary>
        private static void LogMessage(APIExtendedData apiData, MessageType messageType, MethodBase methodBase, string message, Exception ex)
        {
            LogMessageAsyncDelegate LogMessageAsyncDelegateObj = new LogMessageAsyncDelegate(LogMessageAsync);
            LogMessageAsyncDelegateObj.BeginInvoke(apiData, messageType, methodBase, message, ex, DateTime.Now, null, null);
        }

        /// <summary>
        /// Has the same signature as LogMessageAsync, so the delegate can be run through
        /// BeginInvoke.
        /// </summary>
        private delegate void LogMessageAsyncDelegate(APIExtendedData apiData, MessageType messageType, MethodBase methodBase, string message, Exception ex, DateTime dateTime);

        private static void LogMessageAsync(APIExtendedData apiData, MessageType messageType, MethodBase methodBase, string message, Exception ex, DateTime dateTime)
        {
            string developerID = string.Empty;
            
            // Produces "TypeName.MethodName" from the reflected type; for example, a Save method
            // read through OrderService gives "OrderService.Save".
            string methodName = methodBase.ReflectedType.Name + "." + methodBase.Name;
            message = string.IsNullOrWhiteSpace(message) ? string.Empty : message;
            // The date part has no separators (ddMMyyyy), which gives one file per day; a query
            // log adds the hour (ddMMyyyyHH) and so starts a new file every hour. The directory is
            // created if it is missing.
            string logFilePath = ZENDAFENUtility.GetServiceExecutionDirectory(ZENDAFENFilePath.ServiceLog) + "\\LogFilePath" + dateTime.ToString("ddMMyyyy") + ".txt";
            if (messageType == MessageType.Query)
                logFilePath = ZENDAFENUtility.GetServiceExecutionDirectory(ZENDAFENFilePath.ServiceLog) + "\\QueryLogFilePath" + dateTime.ToString("ddMMyyyyHH") + ".txt";

            string messageTypeString = "";
            // A MessageType value that matches no case leaves the type field as an empty string.
            switch (messageType)
            {
                case MessageType.Error:
                    {
                        messageTypeString = "Error";
                        break;
                    }
                case MessageType.Exception:
                    {
                        messageTypeString = "Exception";
                        break;
                    }
                case MessageType.Info:
                    {
                        messageTypeString = "Info";
                        break;
                    }
                case MessageType.Query:
                    {
                        messageTypeString = "Query";
                        break;
                    }
            }


            // The fields are time, type, exception message, Type.Method, developer id and message,
            // joined by " ## ". The developer id is always empty here, and HH is the 24-hour clock.
            string logLine = string.Format("{0} ## {1} ## {2} ## {3} ## {4} ## {5}", dateTime.ToString("dd-MM-yyyy HH:mm:ss"), messageTypeString, (ex == null ? string.Empty : ex.Message), methodName, developerID, message);

            // The lock is shared, so concurrent background writes append whole lines one at a time
            // rather than colliding on the same file; AppendAllLines creates the file if it does
            // not exist yet.
            lock (ServerLocalStaticData.LockLoggerObject)
            {
                System.IO.File.AppendAllLines(logFilePath, new string[] { logLine });
            }
        }

        private static void test()
        {
        }
    }
}
