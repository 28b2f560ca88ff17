/*
 * Provides service operations for document children (notes, attachments, users, tasks, STC and
 * asset lines), asset and inventory item transactions, user and work-order status, request status
 * changes, OTP delivery and voucher numbers. Nearly every operation follows one shape: start with
 * a generic Error result, get the caller's APIExtendedData through GetExtendedData and stop if it
 * is null, then either hand off to FCMRIDataService or build QueryParamML lists for
 * DataAccess.GetData or SetData. Reads map the first row of the first table onto an info object
 * and return it serialized in JsonDataTable, while writes return whatever SetData or the delegate
 * returns. Exceptions raised inside the try blocks are logged through ZENDAFENLogger and turned
 * into an Error result whose message starts with "API: " and the operation name, so callers get a
 * result object instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Web;
using System.IO;
using System.IO.Compression;
using System.Linq;
using MySql.Data.MySqlClient;

namespace ZENDAFEN {
    public partial class ZENDAFENDataService : ICMRIDataService
    {
        /// <summary>
        /// Saves the note list through FCMRIDataService and writes a WorkOrderNotesAdded action log
        /// entry for the same vtype and vid, but only when that save reports Ok. A null list is
        /// rejected before any context lookup; an empty list is passed on as it is.
        /// </summary>
        public ABServiceRetObject SaveUpdate_DocumentNotes(ZENDAFENMenuMaster vtype, int vid, List<ZENDAFENDocumentNotes> info_list) {
            if (info_list == null) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: info_list"); }

            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try {
                // GetExtendedData receives ret, so when it returns null the method hands back that
                // same object; without extended data none of the later data calls can be made.
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                ret = FCMRIDataService.SaveUpdate_DocumentNotes(extended_data, vtype, vid, info_list);

                if (ret.ReturnCode == APIReturnCode.Ok) {
                    // The action log result is not checked, so the caller still gets the Ok from
                    // the note save even if the log entry is not written.
                    FCMRIDataService.Save_ActionLog(extended_data, vtype, vid, ZENDAFENActionType.WorkOrderNotesAdded, "", "NotesAdded");
                }
                return ret;
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_WorkOrderNotes " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Removes an attachment row and then its file on disk. The stored dir_path must be read
        /// first, because once the row is deleted the path can no longer be looked up.
        /// </summary>
        public ABServiceRetObject Delet_DocumentAttachment(int attachment_id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                // attachment_id is an int, so only digits end up in the SQL text. A null DataSet
                // is reported as InvalidData before anything is deleted.
                DataSet ds = FCMRIDataService.GetMiscData(extended_data, "select dir_path from et_document_attachment where id = " + attachment_id);
                if (ds == null) {
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid attachment_id ");
                }

                List<SetDataInfo> QueryList = new List<SetDataInfo>();
                // The delete goes through a SetData statement list with the id as a typed Int
                // parameter rather than as raw SQL.
                QueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delet_DocumentAttachment,
                    new QueryParamML[]{
                                   new QueryParamML(ParamTypeML.Int, attachment_id),
                                }));

                ret = DataAccess.SetData(extended_data, QueryList);

                // The file is only touched after the row delete returns Ok, so a failed database
                // delete leaves the file in place. If File.Delete throws afterwards, the catch
                // returns Error even though the row is already gone.
                if (ret.ReturnCode == APIReturnCode.Ok) {
                    string path = ABConvert.ToString(ds.Tables[0].Rows[0]["dir_path"]);
                    // A blank path or a file that no longer exists is skipped without error, so
                    // deleting a row whose file is already missing still returns Ok.
                    if (!string.IsNullOrWhiteSpace(path) && File.Exists(path)) {
                        File.Delete(path);
                    }
                }

                return ret;
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Delet_DocumentAttachment " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Hands the document user list to FCMRIDataService after the context check and returns its
        /// result directly; unlike the notes save, no action log entry is written.
        /// </summary>
        public ABServiceRetObject SaveUpdate_DocumentUser(ZENDAFENMenuMaster vtype, int vid, List<ZENDAFENDocumentUser> info_list) {
            if (info_list == null) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: info_list"); }

            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                return FCMRIDataService.SaveUpdate_DocumentUser(extended_data, vtype, vid, info_list);
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_DocumentUser " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Task lines follow the same pass-through pattern: null list rejected, context checked,
        /// result of FCMRIDataService returned unchanged, no action log.
        /// </summary>
        public ABServiceRetObject SaveUpdate_DocumentTask(ZENDAFENMenuMaster vtype, int vid, List<ZENDAFENDocumentTask> info_list) {
            if (info_list == null) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: info_list"); }

            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                return FCMRIDataService.SaveUpdate_DocumentTask(extended_data, vtype, vid, info_list);
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_DocumentTask " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// STC lines are saved with the extra item_type, which is passed straight through to
        /// FCMRIDataService.SaveUpdate_DocumentSTC along with vtype and vid.
        /// </summary>
        public ABServiceRetObject SaveUpdate_DocumentSTC(ZENDAFENMenuMaster vtype, int vid, ZENDAFENItemType item_type, List<ZENDAFENDocumentSTC> info_list) {
            if (info_list == null) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: info_list"); }

            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                return FCMRIDataService.SaveUpdate_DocumentSTC(extended_data, vtype, vid, item_type, info_list);
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_DocumentSTC " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Asset lines reuse the ZENDAFENDocumentSTC shape but go to
        /// FCMRIDataService.SaveUpdate_Asset, which receives no item type.
        /// </summary>
        public ABServiceRetObject SaveUpdate_DocumentAsset(ZENDAFENMenuMaster vtype, int vid, List<ZENDAFENDocumentSTC> info_list)
        {
            if (info_list == null) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: info_list"); }

            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                return FCMRIDataService.SaveUpdate_Asset(extended_data, vtype, vid, info_list);
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_WorkorderAsset " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// new_mode is passed through so FCMRIDataService chooses between insert and update. info
        /// is not null-checked here and reaches the callee as given.
        /// </summary>
        public ABServiceRetObject SaveUpdate_AssetTransaction(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENAssetTransactionInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                return FCMRIDataService.SaveUpdate_AssetTransaction(extended_data, master_type, new_mode, info);

            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_AssetTransaction " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Loads one asset transaction by id and returns it as JSON. ci is created before the try,
        /// and its lookup members are filled through SetValue as id and name pairs rather than
        /// being replaced.
        /// </summary>
        public ABServiceRetObject Display_AssetTransaction(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENAssetTransactionInfo ci = new ZENDAFENAssetTransactionInfo();
            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                string RetError = string.Empty;
                DataSet ds = DataAccess.GetData(extended_data,
                    DataAccess.GetQuerySubType.Display_AssetTransaction,
                    out RetError,
                    new QueryParamML[]{
                            new QueryParamML(ParamTypeML.Int, id)
                        });
                // A non-blank RetError from GetData takes priority over the DataSet and is
                // returned word for word as the Error message.
                if (!string.IsNullOrWhiteSpace(RetError)) {
                    return new ABServiceRetObject(APIReturnCode.Error, RetError);
                }

                // An empty result becomes NoRecordFound, which lets callers tell an unknown id
                // apart from a failed query.
                if (ABConvert.IsEmptyDataSet(ds)) {
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");
                }

                // Only the first row is read; any further rows returned for the same id are
                // ignored.
                DataRow row = ds.Tables[0].Rows[0];

                ci.id = ABConvert.ToInt32(row["id"]);
                // Each lookup pairs an id column with its name column; for example Site_L_PK 12
                // and its Site_L_name become site_logical with id 12 and that name.
                ci.site_logical.SetValue(ABConvert.ToInt32(row["Site_L_PK"]), ABConvert.ToString(row["Site_L_name"]));
                ci.manufacturer.SetValue(ABConvert.ToInt32(row["manufacturer_id"]), ABConvert.ToString(row["manufacturer_name"]));
                ci.group.SetValue(ABConvert.ToInt32(row["group_id"]), ABConvert.ToString(row["group_name"]));
                ci.sub_group.SetValue(ABConvert.ToInt32(row["sub_group_id"]), ABConvert.ToString(row["sub_group_name"]));
                ci.asset_master.SetValue(ABConvert.ToInt32(row["Asset_Master_FK"]), ABConvert.ToString(row["Asset_Master_name"]));
                // Assets_Quantity is kept as a string and is not converted to a number.
                ci.Assets_Quantity = ABConvert.ToString(row["Assets_Quantity"]);
                ci.Serial_Number = ABConvert.ToString(row["Serial_Number"]);
                ci.Label = ABConvert.ToString(row["Label"]);
                // Modified_Date goes through ABConvert.ToDateTimeString, so the JSON carries the
                // date as text rather than as a DateTime.
                ci.Modified_Date = ABConvert.ToDateTimeString(row["Modified_Date"]);
                ci.Custom_Spec = ABConvert.ToString(row["Custom_Spec"]);
                ci.Custom_Parameters = ABConvert.ToString(row["Custom_Parameters"]);

                // User-defined fields are loaded separately, keyed by the given master_type and
                // the record id, so the same id under another master_type would give a different
                // UDF set.
                ci.udf = FCMRIDataService.Display_UDF(extended_data, master_type, ci.id);

                // Ok and the empty message are set only after serialization; if ClassToJson
                // throws, the catch returns Error instead.
                ret.JsonDataTable = ABConvert.ClassToJson(ci);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";
                return ret;
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_AssetTransaction" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Same pass-through as the asset transaction save: new_mode and info go to
        /// FCMRIDataService unchanged, and its result is returned directly.
        /// </summary>
        public ABServiceRetObject SaveUpdate_InventoryItemTransaction(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENInventoryItemTransactionInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }
                return FCMRIDataService.SaveUpdate_InventoryItemTransaction(extended_data, master_type, new_mode, info);
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_InventoryItemTransaction " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Loads one inventory item transaction by id and returns it as JSON, with the same error,
        /// empty-result and first-row rules as Display_AssetTransaction.
        /// </summary>
        public ABServiceRetObject Display_InventoryItemTransaction(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENInventoryItemTransactionInfo ci = new ZENDAFENInventoryItemTransactionInfo();
            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                string RetError = string.Empty;
                DataSet ds = DataAccess.GetData(extended_data,
                    DataAccess.GetQuerySubType.Display_InventoryItemTransaction,
                    out RetError,
                    new QueryParamML[]{
                            new QueryParamML(ParamTypeML.Int, id)
                        });
                if (!string.IsNullOrWhiteSpace(RetError)) {
                    return new ABServiceRetObject(APIReturnCode.Error, RetError);
                }

                if (ABConvert.IsEmptyDataSet(ds)) {
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");
                }

                DataRow row = ds.Tables[0].Rows[0];

                ci.id = ABConvert.ToInt32(row["id"]);
                ci.item.SetValue(ABConvert.ToInt32(row["IMM_FK"]), ABConvert.ToString(row["item_name"]));
                ci.IMI_Serial_No = ABConvert.ToString(row["IMI_Serial_No"]);
                ci.IMI_Measure_Quantity = ABConvert.ToDouble(row["IMI_Measure_Quantity"]);
                ci.IMI_Unit_Of_Measure = ABConvert.ToString(row["IMI_Unit_Of_Measure"]);
                ci.IMI__Supplier = ABConvert.ToString(row["IMI__Supplier"]);
                ci.IMI_Owner.SetValue(ABConvert.ToInt32(row["IMI_Owner_FK"]), ABConvert.ToString(row["IMI_Owner_name"]));
                ci.IMI_Warehouse.SetValue(ABConvert.ToInt32(row["IMI_Warehouse_FK"]), ABConvert.ToString(row["IMI_Warehouse_name"]));
                ci.IMI_Pick_Location = ABConvert.ToString(row["IMI_Pick_Location"]);
                ci.IMI_Status.SetValue(ABConvert.ToInt32(row["IMI_Status_FK"]), ABConvert.ToString(row["IMI_Status_name"]));
                ci.IMI_Transfer_Source = ABConvert.ToString(row["IMI_Transfer_Source"]);
                ci.IMI_Datetime = ABConvert.ToDateTimeString(row["IMI_Datetime"]);
                // The work order lookup pairs IMI_WO_FK with IMI_WO_no, so its display name is the
                // work order number.
                ci.IMI_WO.SetValue(ABConvert.ToInt32(row["IMI_WO_FK"]), ABConvert.ToString(row["IMI_WO_no"]));
                ci.IMI_From_Status.SetValue(ABConvert.ToInt32(row["IMI_From_Status_FK"]), ABConvert.ToString(row["IMI_From_Status_name"]));
                // IMI_Split_Qty is also read as a double.
                ci.IMI_Split_Qty = ABConvert.ToDouble(row["IMI_Split_Qty"]);
                // The activity name is set to an empty string, so only the activity id reaches the
                // JSON.
                ci.IMI_Activity.SetValue(ABConvert.ToInt32(row["IMI_Activity_FK"]), "");
                ci.IMI_Comment = ABConvert.ToString(row["IMI_Comment"]);
                // UserName is filled from the IMI_User_Name column.
                ci.UserName = ABConvert.ToString(row["IMI_User_Name"]);

                // Unlike Display_AssetTransaction, this lookup ignores the master_type argument
                // and always uses EtMaterialInstance.
                ci.udf = FCMRIDataService.Display_UDF(extended_data, ZENDAFENMenuMaster.EtMaterialInstance, ci.id);

                ret.JsonDataTable = ABConvert.ClassToJson(ci);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";
                return ret;
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_InventoryItemTransaction" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Finds the user's mobile number and sends an OTP to it, returning the OTP string in
        /// IDValue. No extended data is fetched and GetData gets null, so the call works without a
        /// session context.
        /// </summary>
        public ABServiceRetObject GetOTPForUser(string login_id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try {
                // Only null is rejected; an empty login_id still reaches the query and ends as
                // NoRecordFound unless some user has an empty Userid.
                if (login_id == null) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input : login_id"); }

                string RetError = string.Empty;
                // The query is built as text with login_id passed through EscapeSqlText inside
                // quotes. The CASE picks mobile_no_1 when it is neither null nor empty, otherwise
                // mobile_no_2; for example mobile_no_1 NULL and mobile_no_2 set returns
                // mobile_no_2.
                DataSet ds = DataAccess.GetData(null, 
                    DataAccess.GetQuerySubType.GetMisc, 
                    out RetError, 
                    new QueryParamML[] { 
                        new QueryParamML(ParamTypeML.ReplaceInQuery, "select (case when ifnull(mobile_no_1, '') <> '' then mobile_no_1 else mobile_no_2 end) as mobile_no from mst_users where Userid = '" + EscapeSqlText(login_id) + "'")
                    });
                if (!string.IsNullOrWhiteSpace(RetError)) {
                    return new ABServiceRetObject(APIReturnCode.Error, RetError);
                }

                if (ABConvert.IsEmptyDataSet(ds)) {
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");
                }

                string mobile_no = ABConvert.ToString(ds.Tables[0].Rows[0]["mobile_no"]);
                // When both numbers are empty, the blank result stops the method with Error before
                // any message is sent.
                if (string.IsNullOrWhiteSpace(mobile_no)) {
                    return new ABServiceRetObject(APIReturnCode.Error, "Mobile no is blank for user");
                }

                // SendOTP receives the chosen number and a message template containing an <OTP>
                // token; whatever string it returns is what the caller gets as the OTP.
                string otp = EmailSMSUtility.SendOTP(mobile_no, "<#>Your ZENDAFEN Change Password otp is : <OTP> APP_HASH_PLACEHOLDER");

                ret.IDValue = otp;
                ret.Message = "";
                ret.ReturnCode = APIReturnCode.Ok;
                return ret;
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetOTPForUser " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Hands off directly, with no context lookup and no try/catch, so any exception thrown by
        /// FCMRIDataService.UpdatePassword reaches the caller unchanged.
        /// </summary>
        public ABServiceRetObject UpdatePassword(string login_id, string new_password)
        {
            return FCMRIDataService.UpdatePassword(login_id, new_password);
        }

        /// <summary>
        /// Returns the next number for requests or work orders in IDValue, read from the max_vno
        /// column of the chosen query.
        /// </summary>
        public ABServiceRetObject GetNewVoucherNumber(ZENDAFENMenuMaster VType) {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                string RetError = string.Empty;
                // Only MstRequestCategory and EtWorkOrder select a query; for any other VType,
                // sub_type stays None and is passed to GetData as it is.
                DataAccess.GetQuerySubType sub_type = DataAccess.GetQuerySubType.None;
                switch (VType) {
                    case ZENDAFENMenuMaster.MstRequestCategory:
                        sub_type = DataAccess.GetQuerySubType.GetRequestNumber;
                        break;
                    case ZENDAFENMenuMaster.EtWorkOrder:
                        sub_type = DataAccess.GetQuerySubType.GetWorkOrderNumber;
                        break;
                }
                DataSet ds = DataAccess.GetData(extended_data, sub_type, out RetError);
                if (!string.IsNullOrWhiteSpace(RetError)) {
                    return new ABServiceRetObject(APIReturnCode.Error, RetError);
                }

                DataRow row = ds.Tables[0].Rows[0];
                // The value is returned as a string and is not converted to a number.
                ret.IDValue = ABConvert.ToString(row["max_vno"]);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";
                return ret;
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetNewVoucherNumber" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Records a user's status against a work order and, when update_type is 1, also updates
        /// the user's shift and assistance flags and, if a vehicle is given, its history. All
        /// statements go to one SetData call in the order they are added.
        /// </summary>
        public ABServiceRetObject UpdateUserStatus(int update_type, ZENDAFENUserStatusForWO info)
        {
            // A null info is rejected before the context lookup; info.status, however, is used
            // without a check.
            if (info == null) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: info"); }
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                List<SetDataInfo> QueryList = new List<SetDataInfo>();
                // The status row always comes first. Its first parameter is the server's
                // DateTime.Now, while Status_date comes from the caller, so the two times can
                // differ.
                QueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.UpdateUserStatus,
                    new QueryParamML[]{
                                   new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                                   new QueryParamML(ParamTypeML.Int, info.user_id),
                                   new QueryParamML(ParamTypeML.Int, info.workorder_id),
                                   new QueryParamML(ParamTypeML.String, info.status.name),
                                   new QueryParamML(ParamTypeML.Int, info.status.id),
                                   new QueryParamML(ParamTypeML.DateTime, info.Status_date),
                                   new QueryParamML(ParamTypeML.Decimal, info.Latitude),
                                   new QueryParamML(ParamTypeML.Decimal, info.Longitude)
                                }));

                // Any update_type other than 1 sends only the status row. For example, update_type
                // 0 gives one statement, and update_type 1 with vehicle id 7 gives three.
                if (update_type == 1) {
                    QueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.UpdateUser,
                        new QueryParamML[]{
                                   new QueryParamML(ParamTypeML.Int, info.user_id),
                                   new QueryParamML(ParamTypeML.Int, (info.active_on_shift? 1:0)),
                                   new QueryParamML(ParamTypeML.Int, (info.assistance_required? 1:0))
                                }));

                    // A null vehicle or a vehicle id of 0 means no vehicle, so no history row is
                    // written.
                    if (info.vehicle != null && info.vehicle.id != 0) {
                        QueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.UpdateUserVehicleHistory,
                            new QueryParamML[]{
                                   new QueryParamML(ParamTypeML.Int, info.vehicle.id),
                                   new QueryParamML(ParamTypeML.Int, info.user_id),
                                   new QueryParamML(ParamTypeML.String, ""),
                                   new QueryParamML(ParamTypeML.String, ""),
                                   new QueryParamML(ParamTypeML.DateTime, DateTime.Now)
                            }));
                    }
                }

                return DataAccess.SetData(extended_data, QueryList);
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: UpdateUserStatus " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reads a user's current status and returns it as JSON; user_id is copied into the result
        /// rather than read from the row.
        /// </summary>
        public ABServiceRetObject DisplayUserStatus(int user_id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                string RetError = string.Empty;
                DataSet ds = DataAccess.GetData(extended_data,
                    DataAccess.GetQuerySubType.DisplayUserStatus,
                    out RetError,
                    new QueryParamML[]{
                            new QueryParamML(ParamTypeML.Int, user_id)
                        });
                if (!string.IsNullOrWhiteSpace(RetError)) {
                    return new ABServiceRetObject(APIReturnCode.Error, RetError);
                }

                // An empty result returns Ok with an empty message and no JsonDataTable, unlike
                // the Display_ methods, which return NoRecordFound. A user with no status row is
                // therefore reported as success with no data.
                if (ABConvert.IsEmptyDataSet(ds)) {
                    return new ABServiceRetObject(APIReturnCode.Ok, "");
                }

                ZENDAFENUserStatusForWO ci = new ZENDAFENUserStatusForWO();
                ci.user_id = user_id;
                DataRow row = ds.Tables[0].Rows[0];

                // The stored flags are turned back into booleans by comparing with 1, so any other
                // value, 2 included, gives false.
                ci.active_on_shift = ABConvert.ToInt32(row["active_on_shift"]) == 1;
                ci.assistance_required = ABConvert.ToInt32(row["assistance_required"]) == 1;
                ci.vehicle.SetValue(ABConvert.ToInt32(row["vehicle_id"]), ABConvert.ToString(row["vehicle_no"]));
                ci.status.SetValue(ABConvert.ToInt32(row["Status_id"]), ABConvert.ToString(row["status_name"]));
                // Status_date is filled from the Updated_at column.
                ci.Status_date = ABConvert.ToDateTimeString(row["Updated_at"]);

                ret.JsonDataTable = ABConvert.ClassToJson(ci);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";
                return ret;
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: DisplayUserStatus" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Checks that status is present and hands off. status.id is cast to
        /// ZENDAFENWorkOrderStatus; a C# enum cast does not check that the value is defined, so an
        /// unknown id is passed on as a plain number. status_id and status_remark are separate from
        /// status and are passed on unchanged.
        /// </summary>
        public ABServiceRetObject UpdateWorkorderStatus(int workorder_id, IDName status, ZENDAFENClosureType closure_type, List<string> snag_description_list, string time_stamp, int status_id, string status_remark) {
            if (status == null) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: status"); }
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                return FCMRIDataService.UpdateWorkorderStatus(extended_data, workorder_id, (ZENDAFENWorkOrderStatus)status.id, closure_type, snag_description_list, time_stamp, status_id, status_remark);
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: UpdateWorkorderStatus " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Writes the assistance flag as a single statement. assistance_required is passed as given
        /// and is not reduced to 0 or 1 the way UpdateUserStatus does with its boolean.
        /// </summary>
        public ABServiceRetObject UpdateUserAssistanceStatus(int user_id, int assistance_required)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                List<SetDataInfo> QueryList = new List<SetDataInfo>();
                QueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.UpdateUserAssistanceStatus,
                    new QueryParamML[]{
                                   new QueryParamML(ParamTypeML.Int, user_id),
                                   new QueryParamML(ParamTypeML.Int, assistance_required)
                                }));

                return DataAccess.SetData(extended_data, QueryList);
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: UpdateUserAssistanceStatus " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Changes a request's status in stages: it normalises the closure type, builds any
        /// status-specific statements, adds the main status update and an optional category update,
        /// then runs them all in one SetData call. Only on success does it add a system note, look
        /// up the site and save snag descriptions.
        /// </summary>
        public ABServiceRetObject UpdateRequestStatus(ZENDAFENUpdateRequestStatusInput info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            // These closure rules run before the context lookup, so bad input returns InvalidData
            // without touching data. Canceled forces ClosedAndCancelled. Closed requires a closure
            // type other than NotApplicable and ClosedAndCancelled. Every other status forces
            // NotApplicable, overwriting whatever the caller sent.
            switch (info.status) {
                case ZENDAFENRequestStatus.Canceled:
                    info.closure_type = ZENDAFENClosureType.ClosedAndCancelled;
                    break;
                case ZENDAFENRequestStatus.Closed:
                    if (info.closure_type == ZENDAFENClosureType.NotApplicable || info.closure_type == ZENDAFENClosureType.ClosedAndCancelled) {
                        return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: closure_type");
                    }
                    break;
                default:
                    info.closure_type = ZENDAFENClosureType.NotApplicable;
                    break;
            }

            try {
                APIExtendedData extended_data = APIExtendedData.GetExtendedData(ret, false);
                if (extended_data == null) {
                    return ret;
                }

                List<SetDataInfo> QueryList = new List<SetDataInfo>();

                // updated_at is the default for statuses with no dedicated column, such as
                // Canceled and Pending. The name is inserted into the query text through
                // ReplaceInQuery, so only these fixed column names ever reach it.
                string update_time_column = "updated_at";
                switch (info.status) {
                    case ZENDAFENRequestStatus.Logged:
                        update_time_column = "date_logged";
                        break;
                    case ZENDAFENRequestStatus.Acknowledged:
                        update_time_column = "date_confirmed";
                        break;
                    case ZENDAFENRequestStatus.Resolved:
                        update_time_column = "date_resolved";
                        break;
                    case ZENDAFENRequestStatus.Closed:
                        update_time_column = "date_closed";

                        // Closed stores status_id as the completion code, along with the escaped
                        // remark. completion_minute is the minutes between date_logged and the
                        // database's now(), not info.time_stamp; for example, logged at 10:00 and
                        // run at 11:30 gives 90.
                        QueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc,
                           new QueryParamML[]{
                                   new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_request  Set completion_code_id = "+ info.status_id+", completion_remark = '"+ EscapeSqlText(info.status_remark) + "',  completion_minute = TimeStampDiff(minute, date_logged, now())  where id = " + info.request_id)
                           }));

                        break;
                    case ZENDAFENRequestStatus.Assigned:
                        update_time_column = "date_assigned";
                        break;
                    case ZENDAFENRequestStatus.Rejected:
                        update_time_column = "date_rejected";

                        // Rejected stores status_id as the rejection reason, along with the
                        // escaped remark.
                        QueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc,
                           new QueryParamML[]{
                                   new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_request Set rejection_reason_id = "+ info.status_id+", rejection_remark = '"+ EscapeSqlText(info.status_remark) + "' where id = "+ info.request_id)
                           }));

                        break;
                    case ZENDAFENRequestStatus.Arrived:
                        update_time_column = "date_arrived";
                        break;

                    case ZENDAFENRequestStatus.Canceled:
                        // Canceled stores status_id as the cancellation reason and has no
                        // dedicated date column, so its time goes to updated_at.
                        QueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc,
                           new QueryParamML[]{
                                   new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_request Set cancellation_reason_id = "+ info.status_id+", cancellation_remark = '"+ EscapeSqlText(info.status_remark) + "' where id = "+ info.request_id)
                           }));
                        break;
                    case ZENDAFENRequestStatus.Pending:
                        // Pending stores only the remark; status_id is not written for this
                        // status.
                        QueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc,
                           new QueryParamML[]{
                                   new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_request Set pending_remark = '"+ EscapeSqlText(info.status_remark) + "' where id = "+ info.request_id)
                           }));
                        break;
                }

                // The main status update is added after any status-specific statement, so it
                // follows them in the list. Status and closure type are passed through GetHashCode
                // as Int parameters; for an int-backed enum this is its numeric value.
                QueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.UpdateRequestStatus,
                    new QueryParamML[]{
                                   new QueryParamML(ParamTypeML.Int, info.request_id),
                                   new QueryParamML(ParamTypeML.Int, info.status.GetHashCode()),
                                   new QueryParamML(ParamTypeML.Int, info.closure_type.GetHashCode()),
                                   new QueryParamML(ParamTypeML.ReplaceInQuery, update_time_column),
                                   new QueryParamML(ParamTypeML.DateTime, info.time_stamp)
                                }));

                // Category and sub-category are rewritten only for Arrived, Pending, Resolved and
                // Closed. For example, a Closed request gives three statements in order:
                // completion, status, then category.
                if (info.status == ZENDAFENRequestStatus.Arrived || info.status == ZENDAFENRequestStatus.Pending || info.status == ZENDAFENRequestStatus.Resolved || info.status == ZENDAFENRequestStatus.Closed) {
                    QueryList.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc,
                        new QueryParamML[]{
                                   new QueryParamML(ParamTypeML.ReplaceInQuery, " Update et_request Set category_pk = "+info.category_id+", request_description_type_id = "+info.sub_category_id+" where id = " + info.request_id)
                                }));
                }

                ret = DataAccess.SetData(extended_data, QueryList);

                // The follow-up steps run only after SetData reports Ok, and their results are not
                // checked, so ret still reflects the SetData outcome even if the note or snag save
                // does not succeed.
                if (ret.ReturnCode == APIReturnCode.Ok) {
                    List<ZENDAFENDocumentNotes> NoteInfoList = new List<ZENDAFENDocumentNotes>();
                    // The note names the new status and the acting user from extended_data.name,
                    // and it is tagged "System Generated".
                    NoteInfoList.Add(new ZENDAFENDocumentNotes("Request Status Changed to " + info.status.ToString() + " by User " + extended_data.name, "System Generated"));
                    FCMRIDataService.SaveUpdate_DocumentNotes(extended_data, ZENDAFENMenuMaster.EtRequest, info.request_id, NoteInfoList);

                    int site_l_pk = 0;
                    // site_l_pk stays 0 when the request row cannot be read, and that 0 is what
                    // SaveSnagDescription receives.
                    DataSet ds_site = FCMRIDataService.GetMiscData(extended_data, "select site_l_pk from et_request where id = " + info.request_id);
                    if (!ZENDAFENValidateData.IsNotValidDataSet(ds_site)) {
                        site_l_pk = ABConvert.ToInt32(ds_site.Tables[0].Rows[0]["site_l_pk"]);
                    }

                    // The closure_type passed here is the value normalised by the first switch,
                    // not necessarily what the caller sent.
                    FCMRIDataService.SaveSnagDescription(extended_data, ZENDAFENMenuMaster.EtRequest, info.request_id, site_l_pk, info.status.GetHashCode(), info.closure_type, info.snag_description_list);
                }

                return ret;
            } catch (Exception ex) {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: UpdateRequestStatus " + Environment.NewLine + ex.Message.ToString());
            }
        }

    }
}
