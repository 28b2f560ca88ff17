/*
 * Saves survey, asset, inventory and several master records by turning each incoming object into
 * parameters for one DataAccess.SetData call. Most save methods follow the same order: clean
 * defaults, validate, clear the id when new_mode asks for an insert, and for some master types
 * reject a duplicate name. Each then queues one positional command and runs it. After a successful
 * save, the new row id is read back from the queued command, and the id is returned in IDValue.
 * The survey save is the involved one: it loops over surveys and sites, stamps status dates,
 * writes notes and snag rows, and deletes stored surveys the caller dropped. checkAndCreatePath
 * creates the missing parent folders of a file path.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel.Web;
using System.Data;
using System.Data.SqlClient;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.IO.Compression;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;

namespace ZENDAFEN
{
    internal static partial class FCMRIDataService
    {
        #region Transaction
        #region Survey
        /// <summary>
        /// Saves each survey in the list once per site in its comma-separated logical_site_ids,
        /// then deletes the surveys stored under this vid and master_type that the list no longer
        /// holds. The returned result is the last one received from validation or saving.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_SurveyTransaction(APIExtendedData apiData, ZENDAFENMenuMaster master_type, int vid, List<ZENDAFENSurveyTransactionInfo> info_list)
        {
            // Starts as a generic Error result. With an empty info_list the loops never run, so
            // every stored survey under this vid and master_type is deleted, and this Error result
            // is still what comes back.
            ABServiceRetObject ret_val = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                // Ids the caller sends back are the surveys it still holds; these are the ones
                // kept when stale rows are deleted at the end.
                var ids_existing = new List<int>();
                foreach (var survey in info_list)
                {
                    // An id of 0 marks a survey not yet stored, so it can never match a stored row
                    // and is not listed.
                    if (survey.id != 0) { ids_existing.Add(survey.id); };
                }
                // Every survey already stored under this vid and master_type. Any id not sent back
                // in info_list is collected for deletion.
                var dc = GetMiscData(apiData, "select id from et_survey where vid = " + vid + " and vtype = " + master_type.GetHashCode());
                // Built as a comma-terminated list. Example: stored rows 5, 7 and 9 with only 7
                // sent back give "5,9,", which is trimmed to "5,9" before the delete.
                var ids_not_existing = "";
                // If the lookup yields no usable data set, nothing is marked for deletion.
                if (!ZENDAFENValidateData.IsNotValidDataSet(dc))
                {
                    foreach (DataRow item in dc.Tables[0].Rows)
                    {
                        // The query selects "id" while this reads "ID". DataTable column lookup by
                        // name falls back to a case-insensitive match, so the selected column is
                        // found.
                        var db_id = ABConvert.ToInt32(item["ID"]);
                        if (!ids_existing.Contains(db_id)) { ids_not_existing = ids_not_existing + db_id + ","; }
                    }
                }
                // Validation runs inside this loop. An early return for a later survey leaves the
                // earlier surveys already saved and skips the deletion step at the end.
                foreach (var info in info_list)
                {
                    // An empty or blank site list is rejected with the Error code rather than
                    // InvalidData.
                    if (string.IsNullOrWhiteSpace(info.logical_site_ids))
                    {
                        return new ABServiceRetObject(APIReturnCode.Error, "Invalid Input: logical_site_ids");
                    }
                    // The status decides closure_type. Canceled forces ClosedAndCancelled. Closed
                    // keeps the caller's value, but it must not be NotApplicable or
                    // ClosedAndCancelled, and ClosedAndSnag needs at least one snag description.
                    // Every other status forces NotApplicable.
                    if (info.status == ZENDAFENSurveyStatus.Canceled)
                    {
                        info.closure_type = ZENDAFENClosureType.ClosedAndCancelled;
                    }
                    else if (info.status == ZENDAFENSurveyStatus.Closed)
                    {
                        if (info.closure_type == ZENDAFENClosureType.NotApplicable || info.closure_type == ZENDAFENClosureType.ClosedAndCancelled)
                        {
                            return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: closure_type");
                        }
                        else if (info.closure_type == ZENDAFENClosureType.ClosedAndSnag && (info.snag_description_list == null || info.snag_description_list.Count <= 0))
                        {
                            return new ABServiceRetObject(APIReturnCode.InvalidData, "Snag Description cannot be left blank" );
                        }
                    }
                    else
                    {
                        info.closure_type = ZENDAFENClosureType.NotApplicable;
                    }
                    // Each entry is converted with ABConvert.ToInt32 and passed as the site
                    // parameter. Spaces or empty entries are passed as they are. A new survey is
                    // inserted once for every site.
                    bool new_survey = (info.id == 0);
                    foreach (var logical_site_id in info.logical_site_ids.Split(','))
                    {
                            // For a new survey, the id is cleared again on each pass, so every
                            // site gets its own inserted row. An existing survey keeps its id, so
                            // each pass updates the same row. Example: id 12 with sites "3,8"
                            // saves row 12 twice and ends with site 8.
                            if (new_survey) { info.id = 0; }
                            // Cleaning and validation run on every site pass after the closure
                            // adjustment above. A failure on a later site returns after the
                            // earlier sites were already saved.
                            info.SetDefaultValuesAndCleanData();
                            ret_val = info.IsValid(master_type);
                            if (ret_val.ReturnCode != APIReturnCode.Ok) { return ret_val; }
                            var sqlList = new List<SetDataInfo>();
                            bool changed_status = false;
                            // A status-change update may be queued ahead of the main save, so this
                            // index records where the main save sits; the inserted id is read from
                            // that position.
                            var main_save_index = 0;
                            // Status changes are detected only for stored rows, by reading the
                            // stored status and comparing it with the enum's numeric value. A new
                            // survey, or a later site pass of one, skips this.
                            if (info.id != 0)
                            {
                                var dc_status = GetMiscData(apiData, "select status from et_survey where id = " + info.id);
                                if (!ZENDAFENValidateData.IsNotValidDataSet(dc_status))
                                {
                                    // Rows[0] is read directly; the data-set check above is what
                                    // guards it.
                                    if (ABConvert.ToInt32(dc_status.Tables[0].Rows[0]["status"]) != info.status.GetHashCode())
                                    {
                                        // This flag only adds a second document note after the
                                        // save.
                                        changed_status = true;
                                        switch (info.status)
                                        {
                                            case ZENDAFENSurveyStatus.Closed:
                                                // Each status fills its own date only when that date
                                                // is still the minimum date, so a date the caller
                                                // supplied is kept. Closed falls back to the current
                                                // time here.
                                                if (ABConvert.ToDateTimeFromString(info.date_closed) == ABConvert.DBMinimumDate)
                                                {
                                                    info.date_closed = ABConvert.ToDateTimeString(DateTime.Now);
                                                }
                                                // The completion time in minutes is computed in the
                                                // database from date_created to the current time. It
                                                // is queued ahead of the main save and sent in the
                                                // same SetData call.
                                                sqlList.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_survey " +
                                                        " Set completion_minute = TimeStampDiff(minute, date_created, now()) " +
                                                        " where id = " + info.id)));
                                                break;
                                            case ZENDAFENSurveyStatus.Acknowledged:
                                                // Acknowledged stamps date_started, but only if it
                                                // is unset.
                                                if (ABConvert.ToDateTimeFromString(info.date_started) == ABConvert.DBMinimumDate) { info.date_started = ABConvert.ToDateTimeString(DateTime.Now); }
                                                break;
                                            case ZENDAFENSurveyStatus.Assigned:
                                                // Assigned stamps date_assigned, but only if it is
                                                // unset.
                                                if (ABConvert.ToDateTimeFromString(info.date_assigned) == ABConvert.DBMinimumDate) { info.date_assigned = ABConvert.ToDateTimeString(DateTime.Now); }
                                                break;
                                            case ZENDAFENSurveyStatus.Rejected:
                                                // Rejected stamps date_rejected, but only if it is
                                                // unset.
                                                if (ABConvert.ToDateTimeFromString(info.date_rejected) == ABConvert.DBMinimumDate) { info.date_rejected = ABConvert.ToDateTimeString(DateTime.Now); }
                                                break;
                                            case ZENDAFENSurveyStatus.Arrived:
                                                // Arrived stamps date_arrived, but only if it is
                                                // unset.
                                                if (ABConvert.ToDateTimeFromString(info.date_arrived) == ABConvert.DBMinimumDate) { info.date_arrived = ABConvert.ToDateTimeString(DateTime.Now); }
                                                break;
                                            // Any other status changes no date. A status change is
                                            // still flagged and noted.
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }


                            // This is 0 when no status update was queued and 1 when one was.
                            main_save_index = sqlList.Count;
                            // Parameters are an ordered list, so adding or moving one shifts every
                            // later position. The site is the one for this pass. The status goes
                            // both as its number and as its name, and vid and master_type tie the
                            // row to its group.
                            sqlList.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_SurveyTransaction,
                                       new QueryParamML(ParamTypeML.Int, info.id),
                                       new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                                       new QueryParamML(ParamTypeML.Int, ABConvert.ToInt32(logical_site_id)),
                                       new QueryParamML(ParamTypeML.Int, info.user.id),
                                       new QueryParamML(ParamTypeML.Int, info.survey_template.id),
                                       new QueryParamML(ParamTypeML.DateTime, info.date_created),
                                       new QueryParamML(ParamTypeML.DateTime, info.date_scheduled),
                                       new QueryParamML(ParamTypeML.DateTime, info.date_due),
                                       new QueryParamML(ParamTypeML.DateTime, info.date_started),
                                       new QueryParamML(ParamTypeML.DateTime, info.date_closed),
                                       new QueryParamML(ParamTypeML.Int, info.status.GetHashCode()),
                                       new QueryParamML(ParamTypeML.String, info.status.ToString()),
                                       new QueryParamML(ParamTypeML.DateTime, info.date_assigned),
                                       new QueryParamML(ParamTypeML.DateTime, info.date_rejected),
                                       new QueryParamML(ParamTypeML.DateTime, info.date_arrived),
                                       new QueryParamML(ParamTypeML.Int, info.cancellation_reason.id),
                                       new QueryParamML(ParamTypeML.String, info.cancellation_remark),
                                       new QueryParamML(ParamTypeML.Int, info.rejection_reason.id),
                                       new QueryParamML(ParamTypeML.String, info.rejection_remark),
                                       new QueryParamML(ParamTypeML.String, info.pending_remark),
                                       new QueryParamML(ParamTypeML.Int, info.completion_code.id),
                                       new QueryParamML(ParamTypeML.String, info.completion_remark),
                                       new QueryParamML(ParamTypeML.Int, info.closure_type.GetHashCode()),
                                       new QueryParamML(ParamTypeML.Int, vid),
                                       new QueryParamML(ParamTypeML.Int, master_type.GetHashCode())                                        
                                       ));
                            // Both queued commands, the optional completion update and the main
                            // save, go to the database in this one call.
                            ret_val = DataAccess.SetData(apiData, sqlList);
                            // A failed save is not returned at once. The loop moves on, and the
                            // next IsValid or SetData overwrites ret_val, so only the last outcome
                            // reaches the caller.
                            if (ret_val.ReturnCode == APIReturnCode.Ok)
                            {
                                // An id of 0 here means the main save was an insert. For a new
                                // survey, the next site pass clears the id again, so each site
                                // records its own inserted id.
                                if (info.id == 0)
                                {
                                    //Save it first time
                                    info.id = ABConvert.ToInt32(sqlList[main_save_index].NewInsertedID);
                                    // IDValue carries only the most recently inserted id, so with
                                    // several sites the caller sees the last one.
                                    ret_val.IDValue = info.id.ToString();
                                    // A vid of 0 means this is the first survey of its group. The
                                    // row's vid is set to its own id so that later calls can pass
                                    // that id as the vid, and the later surveys of this call are
                                    // saved with it. The result of this update is not checked.
                                    if (vid == 0)
                                    {
                                        //First time record.
                                        DataAccess.SetData(apiData, new List<SetDataInfo>() { new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc,
                                            new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_survey set vid = " + info.id + " where id = " + info.id))
                                        });
                                        // vid is a parameter copy, so this change lasts only for
                                        // the rest of this call.
                                        vid = info.id;
                                    }
                                }
                                //Document Notes
                                var list_doc_notes = new List<ZENDAFENDocumentNotes>();
                                // A note is added on every successful pass, so a survey saved for
                                // two sites writes notes against both rows.
                                list_doc_notes.Add(new ZENDAFENDocumentNotes("Survey Updated by " + apiData.name, "System Generated"));
                                if (changed_status)
                                {
                                    list_doc_notes.Add(new ZENDAFENDocumentNotes("Survey Status Changed to " + info.status.ToString() + " by " + apiData.name, "System Generated"));
                                }
                                // Notes and snag descriptions are written only after a successful
                                // main save. Their results are not checked and do not change
                                // ret_val.
                                SaveUpdate_DocumentNotes(apiData, ZENDAFENMenuMaster.EtSurvey, info.id, list_doc_notes);
                                // Called on every successful pass whatever the closure type, with
                                // this pass's site and the status as its numeric value.
                                SaveSnagDescription(apiData, master_type, info.id, ABConvert.ToInt32(logical_site_id), info.status.GetHashCode(), info.closure_type, info.snag_description_list);
                            }
                    }

                }
                // The delete runs once, after all surveys, and only when at least one stored id
                // was not sent back. Its result is not checked.
                if (!string.IsNullOrWhiteSpace(ids_not_existing))
                {
                    // Drops the trailing comma left by the list built above.
                    ids_not_existing = ids_not_existing.Remove(ids_not_existing.Length - 1);
                    DataAccess.SetData(apiData, new List<SetDataInfo>() { new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc,
                        new QueryParamML(ParamTypeML.ReplaceInQuery, "Delete From et_survey where id in (" + ids_not_existing + ") "))
                    });
                }
                return ret_val;
            }
            catch (Exception ex)
            {
                // Surveys saved before the exception stay saved. The exception message goes back
                // inside the Error result.
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_SurveyTransaction " + Environment.NewLine + ex.Message.ToString());
            }
        }
        #endregion
        #endregion
        #region Transaction
        #region AssetTransaction
        /// <summary>
        /// Saves one asset record, and its user-defined fields only when the main save succeeds.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_AssetTransaction(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENAssetTransactionInfo info)
        {
            ABServiceRetObject ret_val = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var sqlList = new List<SetDataInfo>();
                // Defaults are applied before validation, so IsValid checks the cleaned values.
                info.SetDefaultValuesAndCleanData();
                ret_val = info.IsValid(master_type);
                if (ret_val.ReturnCode != APIReturnCode.Ok) { return ret_val; }
                // The id is cleared after validation, so IsValid still sees the caller's id. In
                // new mode the record is inserted as a new row even when an id was sent.
                if (new_mode) { info.id = 0; }
                // One positional command. Related masters such as site, asset master,
                // manufacturer, group and sub group are passed only by id.
                sqlList.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_AssetTransaction,
                    new QueryParamML(ParamTypeML.Int, info.id),
                    new QueryParamML(ParamTypeML.Int, info.site_logical.id),
                    new QueryParamML(ParamTypeML.Int, info.asset_master.id),
                    new QueryParamML(ParamTypeML.String, info.Assets_Quantity),
                    new QueryParamML(ParamTypeML.String, info.Serial_Number),
                    new QueryParamML(ParamTypeML.String, info.Label),
                    new QueryParamML(ParamTypeML.DateTime, info.Modified_Date),
                    new QueryParamML(ParamTypeML.String, info.Custom_Spec),
                    new QueryParamML(ParamTypeML.String, info.Custom_Parameters),
                    new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.Int, info.manufacturer.id),
                    new QueryParamML(ParamTypeML.Int, info.group.id),
                    new QueryParamML(ParamTypeML.Int, info.sub_group.id)));
                ret_val = DataAccess.SetData(apiData, sqlList);
                if (ret_val.ReturnCode == APIReturnCode.Ok)
                {
                    // Only one command is queued, so the inserted id is read from index 0.
                    if (info.id == 0)
                    {
                        //Save it first time
                        info.id = ABConvert.ToInt32(sqlList[0].NewInsertedID);
                    }
                    ret_val.IDValue = info.id.ToString();
                    // The user-defined fields are saved under master_type with the final id. Their
                    // result is not checked.
                    SaveUDF(apiData, master_type, info.id, info.udf);
                }
                return ret_val;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_AssetTransaction " + Environment.NewLine + ex.Message.ToString());
            }
        }
        #endregion
        #endregion
        #region Master
        #region WarehousesMaster
        /// <summary>
        /// Saves one warehouse record after validation and a name-uniqueness check.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_WarehousesMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENWarehousesMasterInfo info)
        {
            ABServiceRetObject ret_val = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var sqlList = new List<SetDataInfo>();
                info.SetDefaultValuesAndCleanData();
                ret_val = info.IsValid(master_type);
                if (ret_val.ReturnCode != APIReturnCode.Ok) { return ret_val; }
                if (new_mode) { info.id = 0; }
                // The uniqueness check runs after the id reset, so in new mode it receives 0
                // rather than the caller's id.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name)) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique"); }
                sqlList.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_WarehousesMaster,
                    new QueryParamML(ParamTypeML.Int, info.id),
                    new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.name),
                    new QueryParamML(ParamTypeML.String, info.Inv_Warehouse_Address),
                    new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0),
                    new QueryParamML(ParamTypeML.Decimal, info.Inv_WH_Latitude),
                    new QueryParamML(ParamTypeML.Decimal, info.Inv_WH_Longitude),
                    new QueryParamML(ParamTypeML.String, info.Inv_WH_Type),
                    new QueryParamML(ParamTypeML.String, info.Vendor_Name),
                    new QueryParamML(ParamTypeML.String, info.Booking_Type),
                    new QueryParamML(ParamTypeML.String, info.Fleet_no),
                    new QueryParamML(ParamTypeML.String, info.Customer),
                    new QueryParamML(ParamTypeML.String, info.Project),
                    new QueryParamML(ParamTypeML.String, info.Area),
                    new QueryParamML(ParamTypeML.String, info.Department),
                    new QueryParamML(ParamTypeML.String, info.Vehicle_Make),
                    new QueryParamML(ParamTypeML.String, info.Vehicle_Model),
                    new QueryParamML(ParamTypeML.String, info.Vehicle_Colour),
                    new QueryParamML(ParamTypeML.String, info.Vehicle_Description),
                    new QueryParamML(ParamTypeML.String, info.Vehicle_Type),
                    new QueryParamML(ParamTypeML.DateTime, info.Contract_Start_Date)
                    ));
                ret_val = DataAccess.SetData(apiData, sqlList);
                if (ret_val.ReturnCode == APIReturnCode.Ok)
                {
                    // Only one command is queued, so the inserted id is at index 0.
                    if (info.id == 0)
                    {
                        //Save it first time
                        info.id = ABConvert.ToInt32(sqlList[0].NewInsertedID);
                    }
                    ret_val.IDValue = info.id.ToString();
                }
                return ret_val;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_AssetMaster " + Environment.NewLine + ex.Message.ToString());
            }
        }
        #endregion
        #endregion
        #region Master
        #region InventoryItemMaster
        /// <summary>
        /// Saves one inventory item master record after validation and a name-uniqueness check.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_InventoryItemMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENInventoryItemMasterInfo info)
        {
            ABServiceRetObject ret_val = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var sqlList = new List<SetDataInfo>();
                info.SetDefaultValuesAndCleanData();
                ret_val = info.IsValid(master_type);
                if (ret_val.ReturnCode != APIReturnCode.Ok) { return ret_val; }
                if (new_mode) { info.id = 0; }
                // Like the other masters, uniqueness is checked with the id after any new_mode
                // reset.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name)) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique"); }
                sqlList.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_InventoryItemMaster,
                    new QueryParamML(ParamTypeML.Int, info.id),
                    new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.name),
                    new QueryParamML(ParamTypeML.String, info.IMM_ERP_Code),
                    new QueryParamML(ParamTypeML.Int, info.IMM_Country.id),
                    new QueryParamML(ParamTypeML.Int, info.IMM_Type.id),
                    new QueryParamML(ParamTypeML.Int, info.IMM_Category.id),
                    new QueryParamML(ParamTypeML.String, info.IMM_Scope),
                    new QueryParamML(ParamTypeML.Int, info.IMM_Manufacturer.id),
                    new QueryParamML(ParamTypeML.String, info.IMM_Model_Number),
                    new QueryParamML(ParamTypeML.String, info.IMM_Part_Number),
                    new QueryParamML(ParamTypeML.String, info.IMM_Applicability),
                    new QueryParamML(ParamTypeML.Decimal, info.IMM_Minimum_Stock_Level),
                    new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0)
                    ));
                ret_val = DataAccess.SetData(apiData, sqlList);
                if (ret_val.ReturnCode == APIReturnCode.Ok)
                {
                    if (info.id == 0)
                    {
                        //Save it first time
                        info.id = ABConvert.ToInt32(sqlList[0].NewInsertedID);
                    }
                    ret_val.IDValue = info.id.ToString();
                }
                return ret_val;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_InventoryItemMaster " + Environment.NewLine + ex.Message.ToString());
            }
        }
        #endregion
        #region InventoryItemTransaction
        /// <summary>
        /// Saves one inventory item movement and then its user-defined fields. No name-uniqueness
        /// check applies here.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_InventoryItemTransaction(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENInventoryItemTransactionInfo info)
        {
            ABServiceRetObject ret_val = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var sqlList = new List<SetDataInfo>();
                info.SetDefaultValuesAndCleanData();
                ret_val = info.IsValid(master_type);
                if (ret_val.ReturnCode != APIReturnCode.Ok) { return ret_val; }
                if (new_mode) { info.id = 0; }
                // The owner, warehouse, status, from-status, work order and activity are passed as
                // ids.
                sqlList.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_InventoryItemTransaction,
                    new QueryParamML(ParamTypeML.Int, info.id),
                    new QueryParamML(ParamTypeML.Int, info.item.id),
                    new QueryParamML(ParamTypeML.String, info.IMI_Serial_No),
                    new QueryParamML(ParamTypeML.Decimal, info.IMI_Measure_Quantity),
                    new QueryParamML(ParamTypeML.String, info.IMI_Unit_Of_Measure),
                    new QueryParamML(ParamTypeML.String, info.IMI__Supplier),
                    new QueryParamML(ParamTypeML.Int, info.IMI_Owner.id),
                    new QueryParamML(ParamTypeML.Int, info.IMI_Warehouse.id),
                    new QueryParamML(ParamTypeML.String, info.IMI_Pick_Location),
                    new QueryParamML(ParamTypeML.Int, info.IMI_Status.id),
                    new QueryParamML(ParamTypeML.String, info.IMI_Transfer_Source),
                    new QueryParamML(ParamTypeML.DateTime, info.IMI_Datetime),
                    new QueryParamML(ParamTypeML.Int, info.IMI_WO.id),
                    new QueryParamML(ParamTypeML.Int, info.IMI_From_Status.id),
                    new QueryParamML(ParamTypeML.String, apiData.name),
                    new QueryParamML(ParamTypeML.Decimal, info.IMI_Split_Qty),
                    new QueryParamML(ParamTypeML.Int, info.IMI_Activity.id),
                    new QueryParamML(ParamTypeML.String, info.IMI_Comment),
                    new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now)
                    ));
                ret_val = DataAccess.SetData(apiData, sqlList);
                if (ret_val.ReturnCode == APIReturnCode.Ok)
                {
                    if (info.id == 0)
                    {
                        //Save it first time
                        info.id = ABConvert.ToInt32(sqlList[0].NewInsertedID);
                    }
                    ret_val.IDValue = info.id.ToString();
                    // The user-defined fields are saved under EtMaterialInstance, not under the
                    // master_type passed in.
                    SaveUDF(apiData, ZENDAFENMenuMaster.EtMaterialInstance, info.id, info.udf);
                }
                return ret_val;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_InventoryItemTransaction " + Environment.NewLine + ex.Message.ToString());
            }
        }
        #endregion
        /// <summary>
        /// Creates every missing folder above a file path. The last part of the path is treated as
        /// a file name and is not created.
        /// </summary>
        internal static bool checkAndCreatePath(string path)
        {
            try
            {
                // Example: for "C:\a\b\c\f.txt" with only "C:\a" present, the walk lists
                // "C:\a\b\c" and then "C:\a\b", and stops at "C:\a" because it exists.
                var TravelPath = path;
                var _Dirs = new List<string>();
                while (TravelPath != null)
                {
                    TravelPath = Path.GetDirectoryName(TravelPath);
                    // Path.GetDirectoryName returns null past the root, which ends the walk.
                    if (TravelPath == null) { break; }
                    if (Directory.Exists(TravelPath)) { break; }
                    // A folder whose parent is null, such as a drive root, is never listed for
                    // creation.
                    if (Path.GetDirectoryName(TravelPath) == null) { break; }
                    _Dirs.Add(TravelPath);
                }
                // The list runs from deepest to shallowest, so it is walked backwards to create
                // parents before children. In the example, "C:\a\b" is created and then
                // "C:\a\b\c".
                for (int _count = _Dirs.Count - 1; _count >= 0; _count--)
                {
                    if (!string.IsNullOrWhiteSpace(_Dirs[_count]))
                    {
                        // Each folder has its own try, so one failed creation is logged and the
                        // rest are still attempted.
                        try
                        {
                            Directory.CreateDirectory(_Dirs[_count]);
                        }
                        catch (Exception ex)
                        {
                            ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, "Inner Path Creation error : " + ex.Message + TravelPath);
                        }
                    }
                }
                // Returns true even if an inner creation failed; only the log shows such failures.
                return true;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, "Path Creation error : " + ex.Message);
                // False comes only from an exception outside the inner try, such as one thrown
                // while walking the path.
                return false;
            }
        }

        #endregion
        #region Master
        #region WorkOrderTaskMaster
        /// <summary>
        /// Saves one work order task master record. No name-uniqueness check applies here.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_WorkOrderTaskMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENWorkOrderTaskMasterInfo info)
        {
            ABServiceRetObject ret_val = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var sqlList = new List<SetDataInfo>();
                info.SetDefaultValuesAndCleanData();
                ret_val = info.IsValid(master_type);
                if (ret_val.ReturnCode != APIReturnCode.Ok) { return ret_val; }
                if (new_mode) { info.id = 0; }
                // The task type is passed twice, first by name and last by its numeric value. The
                // asset and the PD are each passed as both id and name.
                sqlList.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_WorkOrderTaskMaster,
                    new QueryParamML(ParamTypeML.Int, info.id),
                    new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.name),
                    new QueryParamML(ParamTypeML.String, info.type.ToString()),
                    new QueryParamML(ParamTypeML.String, info.response_text),
                    new QueryParamML(ParamTypeML.String, info.response_selection),
                    new QueryParamML(ParamTypeML.String, info.code),
                    new QueryParamML(ParamTypeML.String, info.version),
                    new QueryParamML(ParamTypeML.Decimal, info.meter_reading),
                    new QueryParamML(ParamTypeML.Int, info.asset.id),
                    new QueryParamML(ParamTypeML.String, info.asset.name),
                    new QueryParamML(ParamTypeML.Int, info.PD.id),
                    new QueryParamML(ParamTypeML.String, info.PD.name),
                    new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0),
                    new QueryParamML(ParamTypeML.Int, info.type.GetHashCode())
                    ));
                // This one call sends the single queued command, whose inserted id is at index 0.
                ret_val = DataAccess.SetData(apiData, sqlList);
                if (ret_val.ReturnCode == APIReturnCode.Ok)
                {
                    if (info.id == 0)
                    {
                        //Save it first time
                        info.id = ABConvert.ToInt32(sqlList[0].NewInsertedID);
                    }
                    ret_val.IDValue = info.id.ToString();
                }
                return ret_val;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_WorkOrderTaskMaster " + Environment.NewLine + ex.Message.ToString());
            }
        }
        #endregion
        #endregion
        #region Master
        #region UserDocumentTypesMaster
        /// <summary>
        /// Saves one user document type record after validation and a name-uniqueness check.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_UserDocumentTypesMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUserDocumentTypeMasterInfo info)
        {
            ABServiceRetObject ret_val = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var sqlList = new List<SetDataInfo>();
                info.SetDefaultValuesAndCleanData();
                ret_val = info.IsValid(master_type);

                if (ret_val.ReturnCode != APIReturnCode.Ok) { return ret_val; }
                if (new_mode) { info.id = 0; }
                // The check receives the id after any new_mode reset.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name)) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique"); }
                sqlList.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_UserDocumentTypesMaster,
                    new QueryParamML(ParamTypeML.Int, info.id),
                    new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.name),
                    new QueryParamML(ParamTypeML.Int, info.warning_period),
                    new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0)
                    ));
                ret_val = DataAccess.SetData(apiData, sqlList);
                if (ret_val.ReturnCode == APIReturnCode.Ok)
                {
                    if (info.id == 0)
                    {
                        //Save it first time
                        info.id = ABConvert.ToInt32(sqlList[0].NewInsertedID);
                    }
                    ret_val.IDValue = info.id.ToString();
                }
                return ret_val;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_UserDocumentTypesMaster " + Environment.NewLine + ex.Message.ToString());
            }
        }
        #endregion

        #endregion
        #region Master
        #region SiteTimeRelatedMaster
        /// <summary>
        /// Saves one site time-related record. No name-uniqueness check applies here.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_SiteTimeRelatedMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSiteTimeRelatedMasterInfo info)
        {
            ABServiceRetObject ret_val = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var sqlList = new List<SetDataInfo>();
                info.SetDefaultValuesAndCleanData();
                ret_val = info.IsValid(master_type);
                if (ret_val.ReturnCode != APIReturnCode.Ok) { return ret_val; }
                if (new_mode) { info.id = 0; }
                sqlList.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_SiteTimeRelatedMaster,
                    new QueryParamML(ParamTypeML.Int, info.id),
                    new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.name),
                    new QueryParamML(ParamTypeML.Int, info.Site.id),
                    new QueryParamML(ParamTypeML.DateTime, info.expirydate),
                    new QueryParamML(ParamTypeML.String, info.fileattachment),
                    new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0)
                    ));
                ret_val = DataAccess.SetData(apiData, sqlList);
                if (ret_val.ReturnCode == APIReturnCode.Ok)
                {
                    if (info.id == 0)
                    {
                        //Save it first time
                        info.id = ABConvert.ToInt32(sqlList[0].NewInsertedID);
                    }
                    ret_val.IDValue = info.id.ToString();
                }
                return ret_val;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_SiteTimeRelatedMaster " + Environment.NewLine + ex.Message.ToString());
            }
        }
        #endregion
        #endregion
        #region Master
        #region UserDocumentRuleMaster
        /// <summary>
        /// Saves one user document rule record after validation and a name-uniqueness check.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_UserDocumentRuleMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUserDocumentRuleMasterInfo info)
        {
            ABServiceRetObject ret_val = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var sqlList = new List<SetDataInfo>();
                info.SetDefaultValuesAndCleanData();
                ret_val = info.IsValid(master_type);

                if (ret_val.ReturnCode != APIReturnCode.Ok) { return ret_val; }
                if (new_mode) { info.id = 0; }
                // The check receives the id after any new_mode reset.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name)) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique"); }
                // Department, sub department, designation, proficiency and user document type are
                // passed as ids, and the function as a string.
                sqlList.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_UserDocumentRuleMaster,
                    new QueryParamML(ParamTypeML.Int, info.id),
                    new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.name),
                    new QueryParamML(ParamTypeML.Int, info.department.id),
                    new QueryParamML(ParamTypeML.Int, info.sub_department.id),
                    new QueryParamML(ParamTypeML.Int, info.designation.id),
                    new QueryParamML(ParamTypeML.String, info.function),
                    new QueryParamML(ParamTypeML.Int, info.proficiency.id),
                    new QueryParamML(ParamTypeML.Int, info.user_document_type.id),
                    new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0)
                    ));
                ret_val = DataAccess.SetData(apiData, sqlList);
                if (ret_val.ReturnCode == APIReturnCode.Ok)
                {
                    if (info.id == 0)
                    {
                        //Save it first time
                        info.id = ABConvert.ToInt32(sqlList[0].NewInsertedID);
                    }
                    ret_val.IDValue = info.id.ToString();
                }
                return ret_val;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_UserDocumentRuleMaster " + Environment.NewLine + ex.Message.ToString());
            }
        }
        #endregion
        #endregion
    }
}
