/*
 * Exposes the service's selection-list, autotext, multi-work-order, user-defined-field,
 * site-template and dashboard operations. Every method except GetDocumentPrint follows the same
 * path: it gets the request context from APIExtendedData.GetExtendedData and returns the preset
 * error object if that yields null. Read methods then pass a query subtype and typed parameters to
 * DataAccess.GetData and serialize the first result table or a built object into JsonDataTable.
 * Write methods collect SetDataInfo entries into one list and return whatever DataAccess.SetData
 * reports for the whole batch. Exceptions are logged through ZENDAFENLogger and returned as Error,
 * with the operation name as a prefix.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data;

using Newtonsoft.Json;
using StackExchange.Redis;

using System.ServiceModel;
using System.ServiceModel.Web;

using System.Drawing;
using DevExpress.XtraReports.UI;
using System.Drawing.Imaging;
using DevExpress.XtraReports.Parameters;
using System.IO.Compression;

using MySql.Data;
using MySql.Data.MySqlClient;

#endregion

namespace ZENDAFEN
{
    public partial class ZENDAFENDataService : ICMRIDataService
    {
        #region AutoText

        /// <summary>
        /// Fetches every autotext row in one query and groups the "name" values by their "type" key
        /// into string lists on a ZENDAFENAutoText, which is returned as JSON. An empty result
        /// gives NoRecordFound, whereas the selection-list methods below return Ok with no data in
        /// that case.
        /// </summary>
        public ABServiceRetObject GetAutoText()
        {
            // This object goes into GetExtendedData and comes back unchanged when the context is
            // missing, so its preset Error code and "Error" text are the fallback result.
            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ext_data = APIExtendedData.GetExtendedData(retObj, false);
                if (ext_data == null)
                {
                    return retObj;
                }

                string msg = string.Empty;
                // A non-blank msg means the query failed. It is checked before the dataset,
                // because a failed query can still leave ds set to something.
                DataSet ds = DataAccess.GetData(ext_data, DataAccess.GetQuerySubType.GetAutoText, out msg);
                if (!string.IsNullOrWhiteSpace(msg))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, msg);
                }
                // Nothing is grouped when there are no rows at all, so the caller gets
                // NoRecordFound rather than an object whose lists are all unset.
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");
                }

                #region Prepare ObjectDataTable
                
                // Each key is looked up in the single result table, and again as a case label in
                // the switch below. A new autotext field needs an entry here, a matching case with
                // the identical string, and a property on ZENDAFENAutoText. If an entry has no
                // matching case, it is queried but its values are dropped.
                List<string> AutoTextList = new List<string>();

                // Each key has the form "table|column" and must match the stored "type" value
                // exactly, including case. For example, only rows whose type is exactly
                // "mst_site_physical|Site_Type" fill the Site_Type list.
                AutoTextList.Add("mst_site_physical|Site_Type");
                AutoTextList.Add("mst_site_physical|Site_Category");
                AutoTextList.Add("mst_site_physical|Region");
                AutoTextList.Add("mst_site_physical|Area");
                AutoTextList.Add("mst_site_physical|Road_access");
                AutoTextList.Add("mst_site_physical|Access_Procedure");
                AutoTextList.Add("mst_site_physical|Notes");
                AutoTextList.Add("mst_site_logical|Gen2");
                AutoTextList.Add("mst_site_logical|Gen3");
                AutoTextList.Add("mst_site_logical|LTE");
                AutoTextList.Add("mst_site_logical|DPAS_Code");
                AutoTextList.Add("mst_site_logical|Sub_Area");
                AutoTextList.Add("mst_site_logical|Building_Name");
                AutoTextList.Add("mst_site_logical|Floor_Number");
                AutoTextList.Add("mst_site_logical|Room_Type");
                AutoTextList.Add("mst_site_logical|Site_Boundary");
                AutoTextList.Add("mst_site_logical|Shared");
                AutoTextList.Add("mst_site_logical|L_Access_Procedure");
                AutoTextList.Add("mst_site_logical|Site_Priority");
                AutoTextList.Add("mst_site_logical|Entry_Key");
                AutoTextList.Add("mst_site_logical|EKMS");
                AutoTextList.Add("mst_site_logical|HONEYWELL");
                AutoTextList.Add("mst_site_logical|MANUAL_KEY");
                AutoTextList.Add("mst_site_logical|ACCESS_CARD");
                AutoTextList.Add("mst_site_logical|PRIORITY");
                AutoTextList.Add("mst_site_logical|Cabinet_Location");
                AutoTextList.Add("mst_site_logical|Power_Source");
                AutoTextList.Add("mst_site_logical|Meter_Number");
                AutoTextList.Add("mst_site_logical|Counter");
                AutoTextList.Add("mst_site_logical|Room_Maintenance_Scope");
                AutoTextList.Add("mst_site_logical|GPON_Migration_Planned");
                AutoTextList.Add("mst_site_logical|PERMIT");
                AutoTextList.Add("mst_site_logical|SECURITY");
                AutoTextList.Add("mst_site_logical|ROOM_DIMENSION");
                AutoTextList.Add("mst_site_logical|RAISED_FLOOR");
                AutoTextList.Add("mst_site_logical|STANDBY_OULET");
                AutoTextList.Add("mst_site_logical|CONTACT_DETAILS");
                AutoTextList.Add("mst_site_logical|PROJECT_TYPE");
                AutoTextList.Add("mst_site_logical|REMARKS_CANCELLED_SITES");
                AutoTextList.Add("mst_site_logical|Store_Manager");
                AutoTextList.Add("mst_site_logical|Store_Timing");
                AutoTextList.Add("mst_site_logical|FM_Company_Name");
                AutoTextList.Add("mst_site_logical|FM_Company_Contact");
                AutoTextList.Add("mst_site_logical|Remarks");
                AutoTextList.Add("mst_site_logical|moc_id");

                // Keys are grouped by source table. Their order only decides the order of the
                // lookups; each key fills its own property.
                AutoTextList.Add("et_work_order|instructions");
                AutoTextList.Add("et_work_order|description");
                AutoTextList.Add("et_work_order|tag");
                AutoTextList.Add("et_work_order|template_name");

                // "mst_inv_warehouses|Area" differs from "mst_site_physical|Area" only by its
                // table prefix, so the two fill separate properties.
                AutoTextList.Add("mst_inv_warehouses|Inv_Warehouse_Address");
                AutoTextList.Add("mst_inv_warehouses|Inv_WH_Type");
                AutoTextList.Add("mst_inv_warehouses|Vendor_Name");
                AutoTextList.Add("mst_inv_warehouses|Booking_Type");
                AutoTextList.Add("mst_inv_warehouses|Fleet_no");
                AutoTextList.Add("mst_inv_warehouses|Customer");
                AutoTextList.Add("mst_inv_warehouses|Project");
                AutoTextList.Add("mst_inv_warehouses|Area");
                AutoTextList.Add("mst_inv_warehouses|Department");
                AutoTextList.Add("mst_inv_warehouses|Vehicle_Make");
                AutoTextList.Add("mst_inv_warehouses|Vehicle_Model");
                AutoTextList.Add("mst_inv_warehouses|Vehicle_Colour");
                AutoTextList.Add("mst_inv_warehouses|Vehicle_Description");
                AutoTextList.Add("mst_inv_warehouses|Vehicle_Type");

                // New Incident Report
                AutoTextList.Add("et_request|description");

                // A key with no matching rows is skipped by the continue below, so its property
                // keeps whatever value a new ZENDAFENAutoText starts with.
                ZENDAFENAutoText auto_text_obj = new ZENDAFENAutoText();
                foreach (var item in AutoTextList)
                {
                    // The key is placed inside single quotes in a DataTable.Select filter. This
                    // works because none of the keys contains a quote. The matched rows keep the
                    // order of the result table, which is the order the values appear in the list.
                    DataRow[] drList = ds.Tables[0].Select("type = '" + item + "'");
                    if (drList == null || drList.Length == 0)
                    {
                        continue;
                    }
                    // Each key gets a fresh list, so no two properties share a list instance.
                    // Duplicate names in the data are kept as separate entries.
                    List<string> AutoTextDataList = new List<string>();
                    foreach (var dr in drList)
                    {
                        AutoTextDataList.Add(ABConvert.ToString(dr["name"]));
                    }
                    // The case labels repeat the keys above character for character. A key that is
                    // listed above but has no case here is queried, and its list is built and then
                    // discarded.
                    switch (item)
                    {
                        case "mst_site_physical|Site_Type":
                            auto_text_obj.mst_site_physical___Site_Type = AutoTextDataList;
                            break;
                        case "mst_site_physical|Site_Category":
                            auto_text_obj.mst_site_physical___Site_Category = AutoTextDataList;
                            break;
                        case "mst_site_physical|Region":
                            auto_text_obj.mst_site_physical___Region = AutoTextDataList;
                            break;
                        case "mst_site_physical|Area":
                            auto_text_obj.mst_site_physical___Area = AutoTextDataList;
                            break;
                        case "mst_site_physical|Road_access":
                            auto_text_obj.mst_site_physical___Road_access = AutoTextDataList;
                            break;
                        case "mst_site_physical|Access_Procedure":
                            auto_text_obj.mst_site_physical___Access_Procedure = AutoTextDataList;
                            break;
                        case "mst_site_physical|Notes":
                            auto_text_obj.mst_site_physical___Notes = AutoTextDataList;
                            break;
                        case "mst_site_logical|Gen2":
                            auto_text_obj.mst_site_logical___Gen2 = AutoTextDataList;
                            break;
                        case "mst_site_logical|Gen3":
                            auto_text_obj.mst_site_logical___Gen3 = AutoTextDataList;
                            break;
                        case "mst_site_logical|LTE":
                            auto_text_obj.mst_site_logical___LTE = AutoTextDataList;
                            break;
                        case "mst_site_logical|DPAS_Code":
                            auto_text_obj.mst_site_logical___DPAS_Code = AutoTextDataList;
                            break;
                        case "mst_site_logical|Sub_Area":
                            auto_text_obj.mst_site_logical___Sub_Area = AutoTextDataList;
                            break;
                        case "mst_site_logical|Building_Name":
                            auto_text_obj.mst_site_logical___Building_Name = AutoTextDataList;
                            break;
                        case "mst_site_logical|Floor_Number":
                            auto_text_obj.mst_site_logical___Floor_Number = AutoTextDataList;
                            break;
                        case "mst_site_logical|Room_Type":
                            auto_text_obj.mst_site_logical___Room_Type = AutoTextDataList;
                            break;
                        case "mst_site_logical|Site_Boundary":
                            auto_text_obj.mst_site_logical___Site_Boundary = AutoTextDataList;
                            break;
                        case "mst_site_logical|Shared":
                            auto_text_obj.mst_site_logical___Shared = AutoTextDataList;
                            break;
                        case "mst_site_logical|L_Access_Procedure":
                            auto_text_obj.mst_site_logical___L_Access_Procedure = AutoTextDataList;
                            break;
                        case "mst_site_logical|Site_Priority":
                            auto_text_obj.mst_site_logical___Site_Priority = AutoTextDataList;
                            break;
                        case "mst_site_logical|Entry_Key":
                            auto_text_obj.mst_site_logical___Entry_Key = AutoTextDataList;
                            break;
                        case "mst_site_logical|EKMS":
                            auto_text_obj.mst_site_logical___EKMS = AutoTextDataList;
                            break;
                        case "mst_site_logical|HONEYWELL":
                            auto_text_obj.mst_site_logical___HONEYWELL = AutoTextDataList;
                            break;
                        case "mst_site_logical|MANUAL_KEY":
                            auto_text_obj.mst_site_logical___MANUAL_KEY = AutoTextDataList;
                            break;
                        case "mst_site_logical|ACCESS_CARD":
                            auto_text_obj.mst_site_logical___ACCESS_CARD = AutoTextDataList;
                            break;
                        case "mst_site_logical|PRIORITY":
                            auto_text_obj.mst_site_logical___PRIORITY = AutoTextDataList;
                            break;
                        case "mst_site_logical|Cabinet_Location":
                            auto_text_obj.mst_site_logical___Cabinet_Location = AutoTextDataList;
                            break;
                        case "mst_site_logical|Power_Source":
                            auto_text_obj.mst_site_logical___Power_Source = AutoTextDataList;
                            break;
                        case "mst_site_logical|Meter_Number":
                            auto_text_obj.mst_site_logical___Meter_Number = AutoTextDataList;
                            break;
                        case "mst_site_logical|Counter":
                            auto_text_obj.mst_site_logical___Counter = AutoTextDataList;
                            break;
                        case "mst_site_logical|Room_Maintenance_Scope":
                            auto_text_obj.mst_site_logical___Room_Maintenance_Scope = AutoTextDataList;
                            break;
                        case "mst_site_logical|GPON_Migration_Planned":
                            auto_text_obj.mst_site_logical___GPON_Migration_Planned = AutoTextDataList;
                            break;
                        case "mst_site_logical|PERMIT":
                            auto_text_obj.mst_site_logical___PERMIT = AutoTextDataList;
                            break;
                        case "mst_site_logical|SECURITY":
                            auto_text_obj.mst_site_logical___SECURITY = AutoTextDataList;
                            break;
                        case "mst_site_logical|ROOM_DIMENSION":
                            auto_text_obj.mst_site_logical___ROOM_DIMENSION = AutoTextDataList;
                            break;
                        case "mst_site_logical|RAISED_FLOOR":
                            auto_text_obj.mst_site_logical___RAISED_FLOOR = AutoTextDataList;
                            break;
                        case "mst_site_logical|STANDBY_OULET":
                            auto_text_obj.mst_site_logical___STANDBY_OULET = AutoTextDataList;
                            break;
                        case "mst_site_logical|CONTACT_DETAILS":
                            auto_text_obj.mst_site_logical___CONTACT_DETAILS = AutoTextDataList;
                            break;
                        case "mst_site_logical|PROJECT_TYPE":
                            auto_text_obj.mst_site_logical___PROJECT_TYPE = AutoTextDataList;
                            break;
                        case "mst_site_logical|REMARKS_CANCELLED_SITES":
                            auto_text_obj.mst_site_logical___REMARKS_CANCELLED_SITES = AutoTextDataList;
                            break;
                        case "mst_site_logical|Store_Manager":
                            auto_text_obj.mst_site_logical___Store_Manager = AutoTextDataList;
                            break;
                        case "mst_site_logical|Store_Timing":
                            auto_text_obj.mst_site_logical___Store_Timing = AutoTextDataList;
                            break;
                        case "mst_site_logical|FM_Company_Name":
                            auto_text_obj.mst_site_logical___FM_Company_Name = AutoTextDataList;
                            break;
                        case "mst_site_logical|FM_Company_Contact":
                            auto_text_obj.mst_site_logical___FM_Company_Contact = AutoTextDataList;
                            break;
                        case "mst_site_logical|Remarks":
                            auto_text_obj.mst_site_logical___Remarks = AutoTextDataList;
                            break;
                        case "mst_site_logical|moc_id":
                            auto_text_obj.mst_site_logical___moc_id = AutoTextDataList;
                            break;

                        case "et_work_order|instructions":
                            auto_text_obj.et_work_order___instructions = AutoTextDataList;
                            break;
                        case "et_work_order|description":
                            auto_text_obj.et_work_order___description = AutoTextDataList;
                            break;
                        case "et_work_order|tag":
                            auto_text_obj.et_work_order___tag = AutoTextDataList;
                            break;

                        case "et_work_order|template_name":
                            auto_text_obj.et_work_order___template_name = AutoTextDataList;
                            break;

                        case "mst_inv_warehouses|Inv_Warehouse_Address":
                            auto_text_obj.mst_inv_warehouses___Inv_Warehouse_Address = AutoTextDataList;
                            break;
                        case "mst_inv_warehouses|Inv_WH_Type":
                            auto_text_obj.mst_inv_warehouses___Inv_WH_Type = AutoTextDataList;
                            break;
                        case "mst_inv_warehouses|Vendor_Name":
                            auto_text_obj.mst_inv_warehouses___Vendor_Name = AutoTextDataList;
                            break;
                        case "mst_inv_warehouses|Booking_Type":
                            auto_text_obj.mst_inv_warehouses___Booking_Type = AutoTextDataList;
                            break;
                        case "mst_inv_warehouses|Fleet_no":
                            auto_text_obj.mst_inv_warehouses___Fleet_no = AutoTextDataList;
                            break;
                        case "mst_inv_warehouses|Customer":
                            auto_text_obj.mst_inv_warehouses___Customer = AutoTextDataList;
                            break;
                        case "mst_inv_warehouses|Project":
                            auto_text_obj.mst_inv_warehouses___Project = AutoTextDataList;
                            break;
                        case "mst_inv_warehouses|Area":
                            auto_text_obj.mst_inv_warehouses___Area = AutoTextDataList;
                            break;
                        case "mst_inv_warehouses|Department":
                            auto_text_obj.mst_inv_warehouses___Department = AutoTextDataList;
                            break;
                        case "mst_inv_warehouses|Vehicle_Make":
                            auto_text_obj.mst_inv_warehouses___Vehicle_Make = AutoTextDataList;
                            break;
                        case "mst_inv_warehouses|Vehicle_Model":
                            auto_text_obj.mst_inv_warehouses___Vehicle_Model = AutoTextDataList;
                            break;
                        case "mst_inv_warehouses|Vehicle_Colour":
                            auto_text_obj.mst_inv_warehouses___Vehicle_Colour = AutoTextDataList;
                            break;
                        case "mst_inv_warehouses|Vehicle_Description":
                            auto_text_obj.mst_inv_warehouses___Vehicle_Description = AutoTextDataList;
                            break;
                        case "mst_inv_warehouses|Vehicle_Type":
                            auto_text_obj.mst_inv_warehouses___Vehicle_Type = AutoTextDataList;
                            break;

                        case "et_request|description":
                            // New Incident Report
                            auto_text_obj.et_request___description = AutoTextDataList;
                            break;

                    }

                }
                // The whole object is serialized, including properties that were never assigned
                // because their key had no rows.
                retObj.JsonDataTable = ABConvert.ClassToJson(auto_text_obj);

                // Ok with an empty message is set only after serialization succeeds. An exception
                // in ClassToJson goes to the catch instead.
                retObj.ReturnCode = APIReturnCode.Ok;
                retObj.Message = "";

                #endregion

                return retObj;

            }
            catch (Exception m)
            {
                // The current method is passed as the logging context, so the log entry identifies
                // GetAutoText without a hard-coded name.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), m, m.Message);
                // The returned message puts "API: GetAutoText" on its own line above the exception
                // text, so callers can see which operation failed.
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetAutoText" + Environment.NewLine + m.Message.ToString());
            }
        }
        #endregion


        

        #region GetUserSelectionList

        /// <summary>
        /// Returns the first table of the user selection query as JSON. Longitude and latitude are
        /// bound as Decimal parameters, in that order, which must match the order the query
        /// expects. An empty result is reported as Ok with an empty message and no JsonDataTable
        /// set.
        /// </summary>
        public ABServiceRetObject GetUserSelectionList(double longitude, double latitude)
        {
            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ext_data = APIExtendedData.GetExtendedData(retObj, false);
                if (ext_data == null)
                {
                    return retObj;
                }

                string msg = string.Empty;
                DataSet ds = DataAccess.GetData(ext_data, DataAccess.GetQuerySubType.GetUserSelectionList, out msg, new QueryParamML(ParamTypeML.Decimal, longitude), new QueryParamML(ParamTypeML.Decimal, latitude));

                if (!string.IsNullOrWhiteSpace(msg))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, msg);
                }
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    // For selection lists, no rows is treated as success, so callers must handle
                    // Ok with an empty payload rather than NoRecordFound.
                    return new ABServiceRetObject(APIReturnCode.Ok, "");
                }

                // Only Tables[0] is serialized. Any further tables the query returns are ignored.
                retObj.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);

                retObj.ReturnCode = APIReturnCode.Ok;
                retObj.Message = "";

                return retObj;

            }
            catch (Exception m)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), m, m.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetUserSelectionList" + Environment.NewLine + m.Message.ToString());
            }
        }
        #endregion

        #region Get Site Configuration List
        /// <summary>
        /// Same flow as GetUserSelectionList but with no query parameters: a query error gives
        /// Error with the message, no rows gives Ok with nothing set, and otherwise the first table
        /// is returned as JSON.
        /// </summary>
        public ABServiceRetObject GetSiteSelectionList()
        {
            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ext_data = APIExtendedData.GetExtendedData(retObj, false);
                if (ext_data == null)
                {
                    return retObj;
                }

                string msg = string.Empty;
                DataSet ds = DataAccess.GetData(ext_data, DataAccess.GetQuerySubType.GetSiteSelectionList, out msg);

                if (!string.IsNullOrWhiteSpace(msg))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, msg);
                }
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    // Empty is Ok here too, matching the user selection list and unlike
                    // GetAutoText.
                    return new ABServiceRetObject(APIReturnCode.Ok, "");
                }

                retObj.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);

                retObj.ReturnCode = APIReturnCode.Ok;
                retObj.Message = "";

                return retObj;

            }
            catch (Exception m)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), m, m.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetSiteSelectionList" + Environment.NewLine + m.Message.ToString());
            }

        }

        #endregion
        #region Delete_MultiWorkOrder

        /// <summary>
        /// Deletes several work orders with a single statement. The ids are joined into
        /// comma-separated text that is substituted into the stored delete query. For example, [5,
        /// 0, 12] becomes "5,12". A list that is empty or holds only zeros returns Error before any
        /// database call.
        /// </summary>
        public ABServiceRetObject Delete_MultiWorkOrder(List<int> workorder_list)
        {
            // The null check runs before the context lookup and outside the try, so a missing list
            // gives InvalidData rather than a logged exception.
            if (workorder_list == null)
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: workorder_list");
            }

            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ext_data = APIExtendedData.GetExtendedData(retObj, false);
                if (ext_data == null)
                {
                    return retObj;
                }

                List<SetDataInfo> dataQueryList = new List<SetDataInfo>();

                string delete_in = string.Empty;
                foreach (int aId in workorder_list)
                {
                    // A zero id is dropped. Negative and duplicate ids are kept and passed into
                    // the text unchanged.
                    if (aId == 0)
                    {
                        continue;
                    }
                    // Because the items are ints, the text contains only digits, minus signs and
                    // commas.
                    delete_in += aId + ",";
                }
                if (string.IsNullOrWhiteSpace(delete_in))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, "No workorder to delete");
                }

                // Removes the trailing comma left by the loop, so "5,12," becomes "5,12". This is
                // reached only when at least one id was appended.
                delete_in = delete_in.Remove(delete_in.Length - 1);
                // ReplaceInQuery puts the text directly into the statement instead of binding it
                // as a value. The int-only content built above is what the substituted text relies
                // on.
                dataQueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_MultiWorkOrder, new QueryParamML(ParamTypeML.ReplaceInQuery, delete_in)));

                // The SetData result is returned as is, so its code and message reach the caller
                // directly.
                return DataAccess.SetData(ext_data, dataQueryList);

            }
            catch (Exception m)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), m, m.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Delete_MultiWorkOrder" + Environment.NewLine + m.Message.ToString());
            }
        }
        #endregion

        #region AssignedUserTo_MultiWorkOrder
        /// <summary>
        /// Assigns every user in user_list to every work order in workorder_list by queuing one
        /// AssignedUserTo_WorkOrder statement per pair, all sent in one SetData batch. For example,
        /// 3 work orders and 2 users give 6 statements. Unlike the delete and update methods, zero
        /// ids are not filtered out.
        /// </summary>
        public ABServiceRetObject AssignedUserTo_MultiWorkOrder(List<int> user_list, List<int> workorder_list)
        {
            if (user_list == null)
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: user_list");
            }
            if (workorder_list == null)
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: workorder_list");
            }

            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ext_data = APIExtendedData.GetExtendedData(retObj, false);
                if (ext_data == null)
                {
                    return retObj;
                }

                List<SetDataInfo> dataQueryList = new List<SetDataInfo>();
                
                // When either list is empty, no statements are added and an empty batch goes to
                // SetData. The result then depends entirely on how SetData handles an empty list.
                foreach (int aWOId in workorder_list)
                {
                    foreach (int aUser in user_list)
                    {
                        // DateTime.Now is read once per pair, so the timestamps within one batch
                        // can differ slightly. The parameter order is work order, user, time.
                        dataQueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.AssignedUserTo_WorkOrder, new QueryParamML(ParamTypeML.Int, aWOId), new QueryParamML(ParamTypeML.Int, aUser), new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now)));
                    }
                }
                
                return DataAccess.SetData(ext_data, dataQueryList);

            }
            catch (Exception m)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), m, m.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: AssignedUserTo_MultiWorkOrder" + Environment.NewLine + m.Message.ToString());
            }
        }
        #endregion

        #region Update_MultiWorkOrder

        /// <summary>
        /// Applies the same field changes to several work orders in one UPDATE. The ids are turned
        /// into comma text, as in the delete method, and assignments are added only for the fields
        /// info actually supplies. A request where no field qualifies returns "Nothing to Update"
        /// without touching the database.
        /// </summary>
        public ABServiceRetObject Update_MultiWorkOrder(List<int> workorder_list, ZENDAFENUpdateMultiWorkOrderInfo info)
        {
            if (workorder_list == null)
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: workorder_list");
            }
            if (info == null)
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: info");
            }

            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ext_data = APIExtendedData.GetExtendedData(retObj, false);
                if (ext_data == null)
                {
                    return retObj;
                }

                List<SetDataInfo> dataQueryList = new List<SetDataInfo>();

                // Zero ids are skipped and the trailing comma is removed, exactly as in
                // Delete_MultiWorkOrder. For example, [7, 0, 9] becomes "7,9".
                string workorder_in = string.Empty;
                foreach (int akey in workorder_list)
                {
                    if (akey == 0)
                    {
                        continue;
                    }
                    workorder_in += akey + ",";
                }
                if (string.IsNullOrWhiteSpace(workorder_in))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, "No workorder to Update");
                }

                workorder_in = workorder_in.Remove(workorder_in.Length - 1);

                // Every fragment appended below starts with a comma, so the finished text also
                // starts with one and is handed to the stored statement as is. For example, status
                // 3 "Open" plus department 4 gives ",wo_status_pk = 3, status =
                // 'Open',Department_PK = 4".
                string update_data_in = string.Empty;

                // A null status is replaced on the caller's own info object, so the id check below
                // can read status.id without a null test.
                if (info.status == null)
                {
                    info.status = new IDName();
                }
                // The status is written only when its id is positive, and the id and the escaped
                // name are always written together.
                if (info.status.id > 0)
                {
                    update_data_in += ",wo_status_pk = " + info.status.id + ", status = '" + EscapeSqlText(info.status.name) + "'";
                }

                // Category uses a non-zero test rather than a positive one, so a negative id would
                // still be written along with its escaped name.
                if (info.category != null && info.category.id != 0 )
                {
                    update_data_in += ",WO_Category = '" + EscapeSqlText(info.category.name) + "',wo_category_pk = " + info.category.id;
                }
                    // Department and sub-department are numeric only and are written only when
                    // they are greater than zero, so zero or a negative value means "leave
                    // unchanged".
                    if (info.department > 0)
                {
                    update_data_in += ",Department_PK = " + info.department;
                }
                if (info.sub_department > 0)
                {
                    update_data_in += ",Sub_Department_PK = " + info.sub_department;
                }

                // Whitespace-only text counts as not supplied, so this path cannot set a
                // description to blank.
                if (!string.IsNullOrWhiteSpace(info.description))
                {
                    update_data_in += ",description = '" + EscapeSqlText(info.description) + "'";
                }
                // Each supplied date is escaped and written as text. Its matching _End column is
                // computed by MySQL from each row's own duration_default column, so rows in the
                // same batch can get different end times. For example, a row with duration_default
                // 4 ends four hours after the given start.
                if (!string.IsNullOrWhiteSpace(info.date_created))
                {
                    string date_created = EscapeSqlText(info.date_created);
                    update_data_in += ",Date_Created = '" + date_created + "',Date_Created_End = DATE_ADD('" + date_created + "',INTERVAL duration_default HOUR) ";
                }
                // Scheduled, started, due and closed dates follow the same pattern as created: the
                // start comes from the request, and the end is the start plus the row's
                // duration_default hours.
                if (!string.IsNullOrWhiteSpace(info.date_scheduled))
                {
                    string date_scheduled = EscapeSqlText(info.date_scheduled);
                    update_data_in += ",Date_Scheduled = '" + date_scheduled + "',Date_Scheduled_End = DATE_ADD('" + date_scheduled + "',INTERVAL duration_default HOUR) ";
                }
                if (!string.IsNullOrWhiteSpace(info.date_started))
                {
                    string date_started = EscapeSqlText(info.date_started);
                    update_data_in += ",Date_Started = '" + date_started + "',Date_Started_End = DATE_ADD('" + date_started + "',INTERVAL duration_default HOUR) ";
                }
                if (!string.IsNullOrWhiteSpace(info.date_due))
                {
                    string date_due = EscapeSqlText(info.date_due);
                    update_data_in += ",Date_Due = '" + date_due + "',Date_Due_End = DATE_ADD('" + date_due + "',INTERVAL duration_default HOUR) ";
                }
                if (!string.IsNullOrWhiteSpace(info.date_closed))
                {
                    string date_closed = EscapeSqlText(info.date_closed);
                    update_data_in += ",Date_Closed = '" + date_closed + "',Date_Closed_End = DATE_ADD('" + date_closed + "',INTERVAL duration_default HOUR) ";
                }

                // This is reached after the id list has been validated, so a request that has ids
                // but no usable fields still gets an Error rather than a no-op update.
                if (string.IsNullOrWhiteSpace(update_data_in))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, "Nothing to Update");
                }

                // The parameter order is the id text, the assignment text, and then the time of
                // the call. Both text parts are substituted into the statement rather than bound
                // as values.
                dataQueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.Update_MultiWorkOrder, new QueryParamML(ParamTypeML.ReplaceInQuery, workorder_in), new QueryParamML(ParamTypeML.ReplaceInQuery, update_data_in), new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now)));
                return DataAccess.SetData(ext_data, dataQueryList);

            }
            catch (Exception m)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), m, m.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Update_MultiWorkOrder" + Environment.NewLine + m.Message.ToString());
            }
        }

        /// <summary>
        /// Returns an empty string for null. Otherwise it applies MySqlHelper.EscapeString, which
        /// backslash-escapes quotes and similar characters so the value can sit inside a
        /// single-quoted MySQL literal in the text built above.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return MySqlHelper.EscapeString(value);
        }
        #endregion

        #region UserDefinedField

        /// <summary>
        /// Replaces the whole user-defined-field layout for one master type. A delete of the
        /// existing rows is queued first, followed by one insert per item with line numbers 1, 2, 3
        /// in list order. An empty list therefore just clears the configuration.
        /// </summary>
        public ABServiceRetObject Save_UDF_Configuration(ZENDAFENMenuMaster master_type, List<CMRIUDFConfigInfo> udf_list)
        {
            if (udf_list == null)
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: udf_list");
            }

            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ext_data = APIExtendedData.GetExtendedData(retObj, false);
                if (ext_data == null)
                {
                    return retObj;
                }

                List<SetDataInfo> dataQueryList = new List<SetDataInfo>();

                // The delete must come before the inserts in the same batch; otherwise the rows
                // added just now would be removed. The master type is sent as the int from
                // GetHashCode, the same key Display_UDF_Configuration uses.
                dataQueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_UDF_Configuration, new QueryParamML(ParamTypeML.Int, master_type.GetHashCode())));

                int line_number = 1;
                foreach (var item in udf_list)
                {
                    // The flags are stored as 1 when true and 0 otherwise, the encoding
                    // Display_UDF_Configuration reads back. data_type is stored as its GetHashCode
                    // int, and description and selection_items are bound as strings.
                    dataQueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.Save_UDF_Configuration, new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now), new QueryParamML(ParamTypeML.Int, master_type.GetHashCode()), new QueryParamML(ParamTypeML.Int, line_number), new QueryParamML(ParamTypeML.String, item.description), new QueryParamML(ParamTypeML.Int, item.data_type.GetHashCode()), new QueryParamML(ParamTypeML.String, item.selection_items), new QueryParamML(ParamTypeML.Int, (item.allow_blank == true ? 1 : 0)), new QueryParamML(ParamTypeML.Int, (item.applicable == true ? 1 : 0))));
                    line_number++;
                }

                return DataAccess.SetData(ext_data, dataQueryList);

            }
            catch (Exception m)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), m, m.Message);
                // Failures are reported with the prefix "API: Configure_UDF", so callers and logs
                // see that text for this operation.
                return new ABServiceRetObject(APIReturnCode.Error, "API: Configure_UDF" + Environment.NewLine + m.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the stored field layout for one master type and rebuilds a list of
        /// CMRIUDFConfigInfo, returned as JSON. The list follows the query's row order, because the
        /// stored line number is not copied into the objects.
        /// </summary>
        public ABServiceRetObject Display_UDF_Configuration(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ext_data = APIExtendedData.GetExtendedData(retObj, false);
                if (ext_data == null)
                {
                    return retObj;
                }

                string msg = string.Empty;
                // The master type key is produced the same way as in Save_UDF_Configuration, so
                // both methods address the same rows.
                DataSet ds = DataAccess.GetData(ext_data, DataAccess.GetQuerySubType.Display_UDF_Configuration, out msg, new QueryParamML(ParamTypeML.Int, master_type.GetHashCode()));
                if (!string.IsNullOrWhiteSpace(msg))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, msg);
                }
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");
                }

                List<CMRIUDFConfigInfo> udf_config_list = new List<CMRIUDFConfigInfo>();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    CMRIUDFConfigInfo info = new CMRIUDFConfigInfo();
                    // The stored int is cast straight to CMRIUDFDataType. A value with no matching
                    // enum member produces an undefined enum value rather than an error.
                    info.data_type = (CMRIUDFDataType)ABConvert.ToInt32(dr["data_type"]);
                    info.description = ABConvert.ToString(dr["description"]);
                    info.selection_items = ABConvert.ToString(dr["selection_items"]);
                    // Only a stored 1 reads as true; 0 and any other value read as false,
                    // mirroring the 1/0 encoding used on save.
                    info.allow_blank = ABConvert.ToInt32(dr["allow_blank"]) == 1;
                    info.applicable = ABConvert.ToInt32(dr["applicable"]) == 1;

                    udf_config_list.Add(info);
                }

                retObj.JsonDataTable = ABConvert.ClassToJson(udf_config_list);

                retObj.ReturnCode = APIReturnCode.Ok;
                retObj.Message = "";
                return retObj;

            }
            catch (Exception m)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), m, m.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_UDF_Configuration" + Environment.NewLine + m.Message.ToString());
            }
        }

        #endregion UserDefinedField



        /// <summary>
        /// Passes straight through to FCMRIDataService.GetDocumentPrint, with no context lookup or
        /// exception handling in this method, so any error handling happens there.
        /// </summary>
        public ABServiceRetObject GetDocumentPrint(ZENDAFENPrintType print_type, string voucher_ids, int copies)
        {
            return FCMRIDataService.GetDocumentPrint(print_type, voucher_ids, copies);
        }

        /// <summary>
        /// Links each listed logical site to the template order TempOrderID by queuing one
        /// AddSiteToFLMTemplate statement per site id, all in one SetData batch. Zero and duplicate
        /// ids are not filtered, so each entry produces its own statement.
        /// </summary>
        public ABServiceRetObject AddSiteToFLMTemplate(int TempOrderID, List<int> LogicalSiteIDList)
        {
            if (LogicalSiteIDList == null)
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: LogicalSiteIDList");
            }
            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ext_data = APIExtendedData.GetExtendedData(retObj, false);
                if (ext_data == null)
                {
                    return retObj;
                }

                List<SetDataInfo> dataQueryList = new List<SetDataInfo>();

                foreach (int akey in LogicalSiteIDList)
                {
                    // Each statement gets its own DateTime.Now reading, bound after the template
                    // and site ids.
                    dataQueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.AddSiteToFLMTemplate, new QueryParamML(ParamTypeML.Int, TempOrderID), new QueryParamML(ParamTypeML.Int, akey), new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now)));
                }

                return DataAccess.SetData(ext_data, dataQueryList);

            }
            catch (Exception m)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), m, m.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: AddSiteToFLMTemplate" + Environment.NewLine + m.Message.ToString());
            }
        }
        /// <summary>
        /// The reverse of AddSiteToFLMTemplate: one RemoveSiteToFLMTemplate statement per site id
        /// for the same TempOrderID, sent in one batch. It binds no timestamp. An empty list sends
        /// an empty batch to SetData.
        /// </summary>
        public ABServiceRetObject RemoveSiteToFLMTemplate(int TempOrderID, List<int> LogicalSiteIDList)
        {
            if (LogicalSiteIDList == null)
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: LogicalSiteIDList");
            }

            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ext_data = APIExtendedData.GetExtendedData(retObj, false);
                if (ext_data == null)
                {
                    return retObj;
                }

                List<SetDataInfo> dataQueryList = new List<SetDataInfo>();

                foreach (int akey in LogicalSiteIDList)
                {
                    dataQueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.RemoveSiteToFLMTemplate, new QueryParamML(ParamTypeML.Int, TempOrderID), new QueryParamML(ParamTypeML.Int, akey)));
                }

                return DataAccess.SetData(ext_data, dataQueryList);

            }
            catch (Exception m)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), m, m.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: RemoveSiteToFLMTemplate" + Environment.NewLine + m.Message.ToString());
            }
        }

        #region Work Order Dashboard
        /// <summary>
        /// Returns dashboard counts for a date range and department as JSON from the first result
        /// table. The date strings are passed as given, typed as Date, so any conversion or
        /// validation is left to DataAccess. An empty result gives NoRecordFound.
        /// </summary>
        public ABServiceRetObject GetWorkOrderDashboardCount(string from_date, string to_date, int department_id)
        {
            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ext_data = APIExtendedData.GetExtendedData(retObj, false);
                if (ext_data == null)
                {
                    return retObj;
                }

                string msg = string.Empty;
                // The parameter order is from date, to date, department. It must match the order
                // the GetWorkOrderDashboardCount query expects.
                DataSet ds = DataAccess.GetData(ext_data, DataAccess.GetQuerySubType.GetWorkOrderDashboardCount, out msg, new QueryParamML(ParamTypeML.Date, from_date), new QueryParamML(ParamTypeML.Date, to_date), new QueryParamML(ParamTypeML.Int, department_id));
                if (!string.IsNullOrWhiteSpace(msg))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, msg);
                }
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    // Unlike the selection lists, an empty dashboard result is NoRecordFound, so
                    // callers must treat that code as zero data rather than as a failure.
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");
                }

                retObj.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);

                retObj.ReturnCode = APIReturnCode.Ok;
                retObj.Message = "";
                return retObj;

            }
            catch (Exception m)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), m, m.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetWorkOrderDashboardCount" + Environment.NewLine + m.Message.ToString());
            }
        }

        #endregion
    }
}
