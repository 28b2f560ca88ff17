/*
 * Loads general settings and writes action-log entries through the shared DataAccess layer.
 * Display_GeneralConfiguration reads one row per setting and fills a ZENDAFENGeneralConfigInfo,
 * unpacking the email setting from a pipe-separated value. Save_ActionLog builds a single
 * parameterised insert, tagged with the caller's IP address, and hands it to DataAccess.SetData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Net.NetworkInformation;

namespace ZENDAFEN
{
    internal static partial class FCMRIDataService
    {
        #region Utility
        /// <summary>
        /// Returns null on a query error or an empty result; otherwise returns an object holding
        /// whichever settings rows were found.
        /// </summary>
        internal static ZENDAFENGeneralConfigInfo Display_GeneralConfiguration(APIExtendedData apiData)
        {
            string error_msg = string.Empty;
            // A non-empty error_msg from GetData is treated as a failure, so the method returns
            // null rather than a partial configuration.
            DataSet ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_GeneralConfiguration, out error_msg);
            if (!string.IsNullOrWhiteSpace(error_msg))
                return null;

            if (ABConvert.IsEmptyDataSet(ds)) return null;

            #region ZENDAFENGeneralConfigInfo

            ZENDAFENGeneralConfigInfo generalConfig = new ZENDAFENGeneralConfigInfo();

            // Rows are applied in order, so a later row with the same config_type overwrites an
            // earlier one.
            foreach (DataRow drow in ds.Tables[0].Rows)
            {
                ZENDAFENGeneralConfigType config_type = (ZENDAFENGeneralConfigType)ABConvert.ToInt32(drow["config_type"]);
                // Config types without a case are skipped, and settings with no row keep their
                // default values.
                switch (config_type)
                {
                    case ZENDAFENGeneralConfigType.DocumentAttachmentRoot:
                        generalConfig.document_attachment_root = ABConvert.ToString(drow["config_value"]);
                        break;
                    case ZENDAFENGeneralConfigType.DocumentAttachmentBaseURL:
                        generalConfig.document_attachment_base_url = ABConvert.ToString(drow["config_value"]);
                        break;                   
                    case ZENDAFENGeneralConfigType.SMSUrl:
                        generalConfig.sms_url = ABConvert.ToString(drow["config_value"]);
                        break;
                    case ZENDAFENGeneralConfigType.EmailConfig:                        
                        string config_value1 = ABConvert.ToString(drow["config_value"]);
                        // Each EmailConfig row replaces the whole email_config object, so parts
                        // from an earlier row are not kept.
                        generalConfig.email_config = new ZENDAFENEmailConfigInfo();
                        // Missing trailing parts stay unset: for "host|25|from" the split gives 3
                        // parts, so host, port and sender are filled while password and server IP
                        // stay at their defaults.
                        string[] str1 = config_value1.Split('|');                        
                        if (str1.Length > 0) generalConfig.email_config.smtp_host = str1[0];
                        if (str1.Length > 1) generalConfig.email_config.smtp_port = str1[1];
                        if (str1.Length > 2) generalConfig.email_config.email_from = str1[2];
                        if (str1.Length > 3) generalConfig.email_config.email_Password = str1[3];
                        if (str1.Length > 4) generalConfig.email_config.mail_server_ip = str1[4];
                        break;
                }
            }

            #endregion

            return generalConfig;
        }
        internal static void Save_ActionLog(APIExtendedData apiData, ZENDAFENMenuMaster document_type, int document_id, ZENDAFENActionType action_type, string error_code, string description)
        {
            List<SetDataInfo> queries = new List<SetDataInfo>();
            // The reference number stored with the entry is the address returned by
            // ZENDAFENUtility.GetIPAddress.
            string reference_no = ZENDAFENUtility.GetIPAddress();
            // Both timestamps come from separate DateTime.Now calls, so they can differ by a few
            // ticks.
            queries.Add(new SetDataInfo(DataAccess.SetQuerySubType.Save_ActionLog,
                  new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                  new QueryParamML(ParamTypeML.Int, apiData == null ? 0 : apiData.user_id),
                  new QueryParamML(ParamTypeML.Int, document_id),
                  new QueryParamML(ParamTypeML.Int, document_type.GetHashCode()),
                  new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                  new QueryParamML(ParamTypeML.Int, action_type.GetHashCode()),
                  new QueryParamML(ParamTypeML.String, action_type.ToString()),
                  new QueryParamML(ParamTypeML.String, error_code),
                  new QueryParamML(ParamTypeML.String, description),
                  new QueryParamML(ParamTypeML.String, reference_no)));
     
            // The method does not check the result of SetData.
            DataAccess.SetData(apiData, queries);
       
        }

        #endregion
    }
}
