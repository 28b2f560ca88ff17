/*
 * Saves work orders and their attached lists to a MySQL database through DataAccess, by building
 * lists of SetDataInfo steps and handing each list to DataAccess.SetData in one call. The item and
 * asset savers read the ids already stored, queue a delete of the document's rows followed by one
 * insert per valid entry, and compare the two id sets to write an action-log line naming added and
 * removed ids. SaveUpdate_WorkOrder validates and normalises a work order, then saves one row per
 * listed site; after each successful save it writes the action log, UDFs, system notes, snag
 * descriptions and users. UpdateWorkorderStatus changes only the status and its date and remark
 * columns, after checking the stored start date and the count of open tasks. GetMiscData and
 * ExecuteMisc pass raw query text through for the ad hoc reads and writes the other methods use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.ServiceModel.Channels;
using MySql.Data.MySqlClient;

namespace ZENDAFEN
{
    internal static partial class FCMRIDataService
    {      

        /// <summary>
        /// Replaces the stored item list of one document (vtype, vid) for one item type with
        /// info_list, then logs what changed. For example, with stored ids {3,5} and incoming ids 5
        /// and 7, the batch deletes every old row and inserts 5 and 7. The log text is then "Items
        /// Added: 7,  Items Removed: 3,  ". It returns SetData's result, or an Error object if
        /// anything throws.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_DocumentSTC(APIExtendedData apiData, ZENDAFENMenuMaster vtype, int vid, ZENDAFENItemType item_type, List<ZENDAFENDocumentSTC> info_list)
        {
            try
            {
                // The ids already stored are read only to build the log text. When the data set
                // check fails, the list stays empty and every incoming id is logged as added.
                DataSet ds_existing = GetMiscData(apiData, "select distinct IMM_PK from et_document_stc where vtype = " + vtype.GetHashCode() + " and vid = " + vid + " and IMM_Type_FK = " + item_type.GetHashCode());
                List<int> existing_stc_ids = new List<int>();
                if (!ZENDAFENValidateData.IsNotValidDataSet(ds_existing))
                {                   
                    foreach (DataRow dr in ds_existing.Tables[0].Rows)
                    {
                        existing_stc_ids.Add(ABConvert.ToInt32(dr["IMM_PK"]));
                    }
                }

                List<SetDataInfo> info_set = new List<SetDataInfo>();
                // The delete is queued first, ahead of the inserts, so the save replaces the whole
                // list rather than merging with it.
                info_set.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_DocumentSTC, new QueryParamML[] {
                    new QueryParamML(ParamTypeML.Int, vtype.GetHashCode()),
                    new QueryParamML(ParamTypeML.Int, vid),
                    new QueryParamML(ParamTypeML.Int, item_type.GetHashCode()) }
                                                            ));

                string added_items = string.Empty;
                string removed_items = string.Empty;
                
                foreach (ZENDAFENDocumentSTC stc in info_list)
                {
                    // An entry that fails IsValid is skipped without any error. It is neither
                    // inserted nor logged as added, and if it was stored before, it is deleted and
                    // logged as removed.
                    stc.SetDefaultValuesAndCleanData();
                    var valid = stc.IsValid(ZENDAFENMenuMaster.None);
                    if (valid.ReturnCode == APIReturnCode.Ok)
                    {
                        // The parameters carry no names, so only their order ties them to the
                        // query. Here vtype comes last, while the asset insert puts it first.
                        info_set.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_DocumentSTC, new QueryParamML[] {
                        new QueryParamML(ParamTypeML.Int, vid),
                        new QueryParamML(ParamTypeML.Int, stc.item.id),
                        new QueryParamML(ParamTypeML.Int, item_type.GetHashCode()),
                        new QueryParamML(ParamTypeML.Decimal, stc.qty),
                        new QueryParamML(ParamTypeML.String, stc.item.name),
                        new QueryParamML(ParamTypeML.String, stc.item_model_no),
                        new QueryParamML(ParamTypeML.String, stc.item_part_no),
                        new QueryParamML(ParamTypeML.DateTime, DateTime.Now),
                        new QueryParamML(ParamTypeML.Int, vtype.GetHashCode())}
                                                            ));

                        // A matched id is taken out of existing_stc_ids, so after the loop that
                        // list holds only ids that were stored but not sent again. A repeated
                        // incoming id such as 5,5 against stored {5} removes 5 on the first copy,
                        // logs the second copy as added, and queues both inserts.
                        if (!existing_stc_ids.Contains(stc.item.id))
                        {
                            added_items += stc.item.id + ",";
                        }
                        else
                        {
                            existing_stc_ids.Remove(stc.item.id);
                        }
                    }
                }

                // Each leftover id is appended with a trailing comma; for example, leftovers {3,9}
                // give "3,9,".
                if(existing_stc_ids.Count > 0)
                {
                    foreach (int removed_item_id in existing_stc_ids)
                    {
                        removed_items += removed_item_id + ",";
                    }
                }

                // action_text stays empty when the same ids are sent again. In that case the rows
                // are still rewritten, but no log line is written.
                string action_text = "";
                if(!string.IsNullOrWhiteSpace(added_items))
                {
                    action_text += "Items Added: " + added_items + "  ";
                }
                if(!string.IsNullOrWhiteSpace(removed_items))
                {
                    action_text += "Items Removed: " + removed_items + "  ";
                }

                // The delete and the inserts go in one SetData call, and the log is written only
                // when that call returns Ok.
                var ret = DataAccess.SetData(apiData, info_set);
                if (ret.ReturnCode == APIReturnCode.Ok && !string.IsNullOrWhiteSpace(action_text))
                {
                    // The item type picks the action type, and Part maps to AssetItemChanged. Any
                    // other item type keeps None and is still logged under that name.
                    ZENDAFENActionType actionType = ZENDAFENActionType.None;
                    if (item_type == ZENDAFENItemType.Consumable)
                    {
                        actionType = ZENDAFENActionType.ConsumableItemChanged;
                    }
                    else if (item_type == ZENDAFENItemType.Item)
                    {
                        actionType = ZENDAFENActionType.InventoryItemChanged;
                    }
                    else if (item_type == ZENDAFENItemType.Part)
                    {
                        actionType = ZENDAFENActionType.AssetItemChanged;
                    }
                    else if (item_type == ZENDAFENItemType.Tool)
                    {
                        actionType = ZENDAFENActionType.ToolsItemChanged;
                    }

                    // The entry is filed under EtWorkOrder with vid, whatever vtype was passed in.
                    Save_ActionLog(apiData, ZENDAFENMenuMaster.EtWorkOrder, vid, actionType, actionType.ToString(), action_text);
                }

                return ret;
            }
            catch (Exception ex)
            {
                // The exception is logged and turned into an Error result carrying its message, so
                // callers get a return object rather than an exception.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_WorkOrderSTC " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Does the same replace-and-log as SaveUpdate_DocumentSTC, but for et_document_asset rows
        /// keyed only by vid and vtype, with no item type. The change is logged as AssetItemChanged
        /// under EtRequest.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_Asset(APIExtendedData apiData, ZENDAFENMenuMaster vtype, int vid, List<ZENDAFENDocumentSTC> info_list)
        {
            try
            {

                // Reads the asset_id values already stored; if the check fails, every incoming id
                // is logged as added.
                DataSet ds_existing = GetMiscData(apiData, "select distinct asset_id from et_document_asset where vid = " + vid + " and vtype = " + vtype.GetHashCode());
                List<int> existing_stc_ids = new List<int>();
                if (!ZENDAFENValidateData.IsNotValidDataSet(ds_existing))
                {
                    foreach (DataRow dr in ds_existing.Tables[0].Rows)
                    {
                        existing_stc_ids.Add(ABConvert.ToInt32(dr["asset_id"]));
                    }
                }

                List<SetDataInfo> info_set = new List<SetDataInfo>();
                // Delete_Asset takes vid first and then vtype, the reverse of the insert below.
                info_set.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_Asset, new QueryParamML[] {
                    new QueryParamML(ParamTypeML.Int, vid),
                    new QueryParamML(ParamTypeML.Int, vtype.GetHashCode()) }
                                                            ));

                string added_items = string.Empty;
                string removed_items = string.Empty;
                foreach (ZENDAFENDocumentSTC stc in info_list)
                {
                    stc.SetDefaultValuesAndCleanData();
                    var valid = stc.IsValid(ZENDAFENMenuMaster.None);
                    if (valid.ReturnCode == APIReturnCode.Ok)
                    {
                        // vtype leads this parameter list and there is no item type, so the order
                        // differs from the document item insert.
                        info_set.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_Asset, new QueryParamML[] {
                        new QueryParamML(ParamTypeML.Int, vtype.GetHashCode()),
                        new QueryParamML(ParamTypeML.Int, vid),
                        new QueryParamML(ParamTypeML.Int, stc.item.id),
                        new QueryParamML(ParamTypeML.Decimal, stc.qty),
                        new QueryParamML(ParamTypeML.String, stc.item.name),
                        new QueryParamML(ParamTypeML.String, stc.item_model_no),
                        new QueryParamML(ParamTypeML.String, stc.item_part_no),
                        new QueryParamML(ParamTypeML.DateTime, DateTime.Now)}
                                                            ));
                        // As in the item saver, matched ids leave the list so that only removed
                        // ids remain, and a repeated id is logged as added the second time.
                        if (!existing_stc_ids.Contains(stc.item.id))
                        {
                            added_items += stc.item.id + ",";
                        }
                        else
                        {
                            existing_stc_ids.Remove(stc.item.id);
                        }
                    }
                }

                if (existing_stc_ids.Count > 0)
                {
                    foreach (int removed_item_id in existing_stc_ids)
                    {
                        removed_items += removed_item_id + ",";
                    }
                }

                string action_text = "";
                if (!string.IsNullOrWhiteSpace(added_items))
                {
                    action_text += "Items Added: " + added_items + "  ";
                }
                if (!string.IsNullOrWhiteSpace(removed_items))
                {
                    action_text += "Items Removed: " + removed_items + "  ";
                }

                var ret = DataAccess.SetData(apiData, info_set);
                // The log is written only after a successful save and only when something was
                // added or removed.
                if (ret.ReturnCode == APIReturnCode.Ok)
                {
                    if (!string.IsNullOrWhiteSpace(action_text))
                    {
                        ZENDAFENActionType actionType = ZENDAFENActionType.AssetItemChanged;

                        Save_ActionLog(apiData, ZENDAFENMenuMaster.EtRequest, vid, actionType, actionType.ToString(), action_text);
                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_Asset " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs raw query text through the GetMisc query, placing the text into the query through
        /// ReplaceInQuery rather than binding it as a value. It returns null both when DataAccess
        /// reports an error and when the result is empty, so callers cannot tell a failure from no
        /// rows and must test before reading Tables[0].
        /// </summary>
        internal static DataSet GetMiscData(APIExtendedData apiData, string query)
        {
            string errorString = string.Empty;
            DataSet dataset = DataAccess.GetData(
                apiData,
                DataAccess.GetQuerySubType.GetMisc, out errorString,
                new QueryParamML(ParamTypeML.ReplaceInQuery, query));

            if (!string.IsNullOrWhiteSpace(errorString))
            {
                return null;
            }
            if (ABConvert.IsEmptyDataSet(dataset))
            {
                return null;
            }

            return dataset;
        }
        
        /// <summary>
        /// Wraps one raw statement as a one-step SetData batch and returns SetData's result
        /// unchanged.
        /// </summary>
        internal static ABServiceRetObject ExecuteMisc(APIExtendedData apiData, string Query)
        {
            List<SetDataInfo> info_list = new List<SetDataInfo>();
            info_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] {
                new QueryParamML(ParamTypeML.ReplaceInQuery, Query)
            }));
            return DataAccess.SetData(apiData, info_list);
        }

        /// <summary>
        /// Cleans and validates the work order, derives closure type and status, then saves one row
        /// per site and runs the follow-on saves for each saved row. It returns the first
        /// validation failure, InvalidData for closure rules, or Error when the logical sites
        /// cannot be read. Otherwise it returns the last site's save result, with IDValue holding
        /// the saved id.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_WorkOrder(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENWorkOrderInfo info)
        {
            // This placeholder is overwritten on every path that returns it.
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            // Once set by a status change in edit mode, this stays true for the remaining sites
            // and adds a status-change note to each of them.
            bool status_changed_from_web = false;
            try
            {
                info.SetDefaultValuesAndCleanData();
                ret = info.IsValid(master_type);
                if (ret.ReturnCode != APIReturnCode.Ok)
                    return ret;

                // Closure type is forced from the status the caller sent. Cancelled always gives
                // ClosedAndCancelled. Closed needs a caller-chosen type other than NotApplicable
                // or ClosedAndCancelled, and ClosedAndSnag also needs at least one snag
                // description. Any other status resets it to NotApplicable. In new mode the status
                // is replaced just below, while closure_type keeps what is set here.
                if (info.status.id == ZENDAFENWorkOrderStatus.Cancelled.GetHashCode())
                    info.closure_type = ZENDAFENClosureType.ClosedAndCancelled;
                else if (info.status.id == ZENDAFENWorkOrderStatus.Closed.GetHashCode())
                {
                    if (info.closure_type == ZENDAFENClosureType.NotApplicable || info.closure_type == ZENDAFENClosureType.ClosedAndCancelled)
                        return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: closure_type");
                    if (info.closure_type == ZENDAFENClosureType.ClosedAndSnag)
                    {
                        if (info.snag_description_list == null || info.snag_description_list.Count <= 0)
                            return new ABServiceRetObject(APIReturnCode.InvalidData, "Snag Description cannot be left blank");
                    }
                }
                else
                    info.closure_type = ZENDAFENClosureType.NotApplicable;

                // The caller's duration is overwritten with 2 hours. That value derives every end
                // time in the save; for example, a scheduled time of 10:00 gives a scheduled end
                // of 12:00.
                info.duration_default = 2;
                
                // A new order's status depends only on attached users: any users give Assigned,
                // and none gives Created.
                if(new_mode)
                {
                    if (info.UserList != null && info.UserList.Count > 0)
                    {
                        info.status.id = ZENDAFENWorkOrderStatus.Assigned.GetHashCode();
                        info.status.name = ZENDAFENWorkOrderStatus.Assigned.ToString();
                    }
                    else
                    {
                        info.status.id = ZENDAFENWorkOrderStatus.Created.GetHashCode();
                        info.status.name = ZENDAFENWorkOrderStatus.Created.ToString();
                    }
                }

                // Logical site ids take precedence, and physical_site_ids is used only when
                // logical_site_ids is blank.
                bool site_is_logical = (!string.IsNullOrWhiteSpace(info.logical_site_ids));
                DataSet ds_log_site = null;
                string [] list_site_ids = null;
                if (site_is_logical )
                {
                    // Each id is converted with ABConvert.ToInt32 and rejoined, so the IN list is
                    // built from integers rather than the raw text.
                    string logical_site_ids = string.Join(",", info.logical_site_ids.Split(',').Select(id => ABConvert.ToInt32(id)));
                    // This lookup maps each logical site to its physical site (Site_P_PK). When
                    // nothing comes back, the whole save stops with an Error before any row is
                    // written.
                    ds_log_site = GetMiscData(apiData, "select id, Site_P_PK from mst_site_logical where id in (" + logical_site_ids + ") ");
                    if (ds_log_site == null)
                        return new ABServiceRetObject(APIReturnCode.Error, "logical_site_ids not selected");
                    // The loop walks the raw split strings, and each one is converted again when
                    // it is matched against the lookup rows.
                    list_site_ids = info.logical_site_ids.Split(',');
                }
                else                
                    list_site_ids = info.physical_site_ids.Split(',');

                // One work order is saved per site. When there are several sites in new mode,
                // info.id is reset to 0 each time so that each site gets its own insert. When
                // every site is skipped, nothing is saved and this refusal is the reply.
                ret = new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: logical_site_ids");
                foreach (string site_id in list_site_ids)
                {
                    // These are re-read from info on every pass, so a date stamped with now for
                    // one site does not carry to the next. The date_assigned, date_rejected,
                    // date_arrived and date_approved fields are written back into info below, so
                    // those stamps do carry over. In edit mode the created date comes from the
                    // caller's Date_Created.
                    DateTime Created_Timestamp = (new_mode == true ? DateTime.Now : ABConvert.ToDateTimeFromString(info.Date_Created));
                    DateTime Scheduled_Timestamp = ABConvert.ToDateTimeFromString(info.Date_Scheduled);
                    DateTime Started_Timestamp = ABConvert.ToDateTimeFromString(info.Date_Started);
                    DateTime Due_Timestamp = ABConvert.ToDateTimeFromString(info.Date_Due);
                    DateTime Closed_Timestamp = ABConvert.ToDateTimeFromString(info.Date_Closed);

                    List<SetDataInfo> info_list = new List<SetDataInfo>();

                    if (new_mode)
                        info.id = 0;
                    else
                    {
                        // In edit mode the stored status is compared with the incoming one.
                        // Missing dates are stamped only when the status has changed; an unchanged
                        // status leaves every date as sent.
                        DataSet ds_Status = GetMiscData(apiData, "select wo_status_pk as status from et_work_order where id = " + info.id);
                        if (!ZENDAFENValidateData.IsNotValidDataSet(ds_Status))
                        {
                            if (ABConvert.ToInt32(ds_Status.Tables[0].Rows[0]["status"]) != info.status.id)
                            {
                                status_changed_from_web = true;

                                // For the new status, a date equal to ABConvert.DBMinimumDate is
                                // replaced with now. Closed, Confirmed and Scheduled fill the
                                // local timestamps, while the other cases write a string back into
                                // info.
                                switch ((ZENDAFENWorkOrderStatus)info.status.id)
                                {
                                    case ZENDAFENWorkOrderStatus.Closed:
                                        if (Closed_Timestamp == ABConvert.DBMinimumDate)
                                            Closed_Timestamp = DateTime.Now;

                                        // This step is queued before the save step, so it runs
                                        // first in the batch. It measures minutes from the stored
                                        // Date_Created to now; for example, created at 09:00 and
                                        // closed at 11:30 gives 150.
                                        info_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] {
                                            new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_work_order "
                                            + " Set completion_minute = TimeStampDiff(minute, Date_Created, now()) "
                                            + " where id = " + info.id)
                                        }));

                                        break;
                                    case ZENDAFENWorkOrderStatus.Confirmed:
                                        if (Started_Timestamp == ABConvert.DBMinimumDate)
                                            Started_Timestamp = DateTime.Now;
                                        break;
                                    case ZENDAFENWorkOrderStatus.Scheduled:
                                        if (Scheduled_Timestamp == ABConvert.DBMinimumDate)
                                            Scheduled_Timestamp = DateTime.Now;
                                        break;
                                    case ZENDAFENWorkOrderStatus.Assigned:
                                        if (ABConvert.ToDateTimeFromString(info.date_assigned) == ABConvert.DBMinimumDate)
                                            info.date_assigned = ABConvert.ToDateTimeString(DateTime.Now);
                                        break;
                                    case ZENDAFENWorkOrderStatus.Rejected:
                                        if (ABConvert.ToDateTimeFromString(info.date_rejected) == ABConvert.DBMinimumDate)
                                            info.date_rejected = ABConvert.ToDateTimeString(DateTime.Now);
                                        break;
                                    case ZENDAFENWorkOrderStatus.Arrived:
                                        if (ABConvert.ToDateTimeFromString(info.date_arrived) == ABConvert.DBMinimumDate)
                                            info.date_arrived = ABConvert.ToDateTimeString(DateTime.Now);
                                        break;
                                    case ZENDAFENWorkOrderStatus.Approved:
                                        if (ABConvert.ToDateTimeFromString(info.date_approved) == ABConvert.DBMinimumDate)
                                            info.date_approved = ABConvert.ToDateTimeString(DateTime.Now);
                                        break;
                                }

                            }
                        }
                    }

                    // Both keys start at 0. In physical mode Site_L_PK stays 0, and that affects
                    // the check below.
                    int site_p_pk = 0;
                    int Site_L_PK = 0;
                    if (site_is_logical)
                    {
                        // A logical id missing from the lookup result is skipped, and no row is
                        // saved for it.
                        DataRow[] dr_site = ds_log_site.Tables[0].Select("id = " + ABConvert.ToInt32(site_id));
                        if (dr_site == null || dr_site.Length == 0)
                            continue;
                        Site_L_PK = ABConvert.ToInt32(site_id);
                        site_p_pk = ABConvert.ToInt32(dr_site[0]["Site_P_PK"]);
                    }
                    else
                        site_p_pk = ABConvert.ToInt32(site_id);

                    // A site is saved only when both site keys are nonzero, or when the template
                    // has a name but id 0. So in physical mode, where Site_L_PK is 0, a row is
                    // saved only in the named-template case. For example, site "12" with template
                    // id 5 is skipped.
                    if (!((Site_L_PK != 0 && site_p_pk != 0) || (!string.IsNullOrWhiteSpace(info.template.name) && info.template.id == 0)))
                        continue;

                    // This records where the save step sits, because a completion_minute step may
                    // already be at index 0. NewInsertedID is then read from the right step after
                    // SetData.
                    int last_index = info_list.Count;
                    // The parameters are positional. Each end time is its start time plus
                    // duration_default, except that a start equal to DBMinimumDate is passed
                    // through unchanged as its own end.
                    info_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_WorkOrder, new QueryParamML[] {
                    new QueryParamML(ParamTypeML.Int, info.id),
                    new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.Int, info.request.id),
                    new QueryParamML(ParamTypeML.Int, info.company.id),
                    new QueryParamML(ParamTypeML.Int, info.department.id),
                    new QueryParamML(ParamTypeML.Int, info.sub_department.id),
                    new QueryParamML(ParamTypeML.Int, site_p_pk),
                    new QueryParamML(ParamTypeML.Int, Site_L_PK),
                    new QueryParamML(ParamTypeML.String, info.category.name),
                    new QueryParamML(ParamTypeML.Int, info.vno),
                    new QueryParamML(ParamTypeML.String, info.description),
                    new QueryParamML(ParamTypeML.String, info.instructions),
                    new QueryParamML(ParamTypeML.DateTime, Created_Timestamp),
                    new QueryParamML(ParamTypeML.DateTime, (Created_Timestamp == ABConvert.DBMinimumDate ? Created_Timestamp : Created_Timestamp.AddHours(info.duration_default))),
                    new QueryParamML(ParamTypeML.DateTime, Scheduled_Timestamp),
                    new QueryParamML(ParamTypeML.DateTime, (Scheduled_Timestamp == ABConvert.DBMinimumDate ? Scheduled_Timestamp : Scheduled_Timestamp.AddHours(info.duration_default))),
                    new QueryParamML(ParamTypeML.DateTime, Started_Timestamp),
                    new QueryParamML(ParamTypeML.DateTime, (Started_Timestamp == ABConvert.DBMinimumDate ? Started_Timestamp : Started_Timestamp.AddHours(info.duration_default))),
                    new QueryParamML(ParamTypeML.DateTime, Due_Timestamp),
                    new QueryParamML(ParamTypeML.DateTime, (Due_Timestamp == ABConvert.DBMinimumDate ? Due_Timestamp : Due_Timestamp.AddHours(info.duration_default))),
                    new QueryParamML(ParamTypeML.DateTime, Closed_Timestamp),
                    new QueryParamML(ParamTypeML.DateTime, (Closed_Timestamp == ABConvert.DBMinimumDate ? Closed_Timestamp : Closed_Timestamp.AddHours(info.duration_default))),
                    new QueryParamML(ParamTypeML.String, info.tag),
                    new QueryParamML(ParamTypeML.Int, info.duration_default),
                    new QueryParamML(ParamTypeML.Int, info.template.id),
                    new QueryParamML(ParamTypeML.String, info.discarded_template),
                    new QueryParamML(ParamTypeML.Int, info.project.id),
                    new QueryParamML(ParamTypeML.Int, info.business_category.id),
                    new QueryParamML(ParamTypeML.String, info.filepath),
                    new QueryParamML(ParamTypeML.Int, apiData.user_id),
                    new QueryParamML(ParamTypeML.Int,  master_type.GetHashCode()),
                    new QueryParamML(ParamTypeML.Int,  info.category.id),
                    new QueryParamML(ParamTypeML.Int,  info.status.id),
                    new QueryParamML(ParamTypeML.String,  info.status.name),
                    new QueryParamML(ParamTypeML.Int,  info.frequency),
                    new QueryParamML(ParamTypeML.Int, info.closure_type.GetHashCode()),

                    new QueryParamML(ParamTypeML.DateTime,  info.date_assigned),
                    new QueryParamML(ParamTypeML.DateTime,  info.date_rejected),
                    new QueryParamML(ParamTypeML.DateTime,  info.date_arrived),

                    new QueryParamML(ParamTypeML.Int,  info.cancellation_reason.id),
                    new QueryParamML(ParamTypeML.String,  info.cancellation_remark),
                    new QueryParamML(ParamTypeML.Int,  info.rejection_reason.id),
                    new QueryParamML(ParamTypeML.String,  info.rejection_remark),
                    new QueryParamML(ParamTypeML.String,  info.pending_remark),
                    new QueryParamML(ParamTypeML.Int,  info.completion_code.id),
                    new QueryParamML(ParamTypeML.String,  info.completion_remark),
                    new QueryParamML(ParamTypeML.DateTime,  info.date_approved)
                     }));
                    
                    // If a save fails, the loop still goes on to the next site, and ret holds only
                    // the result of the last site.
                    ret = DataAccess.SetData(apiData, info_list);
                    // On Ok, a new row's id is taken from the save step's NewInsertedID and kept
                    // in info.id. In new mode the next pass resets it to 0, so each site gets a
                    // fresh insert.
                    if (ret.ReturnCode == APIReturnCode.Ok)
                    {
                        if(info.id == 0)
                        {
                            info.id = ABConvert.ToInt32(info_list[last_index].NewInsertedID);
                        }
                        // IDValue ends up holding the id of the most recently saved site.
                        ret.IDValue = info.id.ToString();

                        // These follow-on saves run after the batch. Their results are not checked
                        // and do not change ret.
                        Save_ActionLog(apiData, master_type, info.id, ZENDAFENActionType.SaveWorkOrder, "", "Save Work Order");

                        SaveUDF(apiData, master_type, info.id, info.udf);

                        List<ZENDAFENDocumentNotes> notes_list = new List<ZENDAFENDocumentNotes>();

                        // New orders get a template note, then a status note, plus one note per
                        // assigned user giving name and id. Edited orders get an updater note, a
                        // status-change note when the status changed, and the caller's NoteList.
                        if (new_mode)
                        {
                            if (info.template.id == 0)
                                notes_list.Add(new ZENDAFENDocumentNotes("Workorder Created Without Template", "System Generated"));
                            else
                                notes_list.Add(new ZENDAFENDocumentNotes("Workorder Created With Template " + info.template.name, "System Generated"));

                            if (info.UserList != null && info.UserList.Count > 0)
                            {
                                notes_list.Add(new ZENDAFENDocumentNotes("Status set to Assigned", "System Generated"));
                                foreach(ZENDAFENDocumentUser docUser  in info.UserList)                                
                                    notes_list.Add(new ZENDAFENDocumentNotes("Workorder Assigned To " + docUser.user.name + "("+ docUser.user.id +")", "System Generated"));                                
                            }                                 
                            else
                                notes_list.Add(new ZENDAFENDocumentNotes("Status set to Created", "System Generated"));
                        }
                        else
                        {
                            notes_list.Add(new ZENDAFENDocumentNotes("Workorder Updated by " + apiData.name + " on " + ABConvert.ToDateTimeString(DateTime.Now), "System Generated"));

                            if (status_changed_from_web)
                                notes_list.Add(new ZENDAFENDocumentNotes("Workorder Status Changed to " + ((ZENDAFENWorkOrderStatus)info.status.id).ToString() + " by " + apiData.name, "System Generated"));

                            if (info.NoteList != null)
                            {
                                if (info.NoteList.Count > 0)
                                {
                                    foreach (ZENDAFENDocumentNotes notes in info.NoteList)
                                        notes_list.Add(notes);
                                }
                            }
                        }                 
                                                      

                        // Notes are filed under EtWorkOrder, while the action log, UDFs and snag
                        // descriptions use master_type.
                        SaveUpdate_DocumentNotes(apiData, ZENDAFENMenuMaster.EtWorkOrder, info.id, notes_list);

                        // The logical site key is passed here, and it is 0 for physical sites.
                        SaveSnagDescription(apiData, master_type, info.id, Site_L_PK, info.status.id, info.closure_type, info.snag_description_list);
                        // The user list is saved only when it has entries. With an empty or null
                        // list this method leaves stored users untouched.
                        if(info.UserList != null && info.UserList.Count > 0)                        
                            SaveUpdate_DocumentUser(apiData, ZENDAFENMenuMaster.EtWorkOrder, info.id, info.UserList);                                            
                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_WorkOrder " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the description column of the snag rows for one document, in the order the query
        /// returns them. It returns null on an error string, on an empty result or on an exception,
        /// never an empty list.
        /// </summary>
        internal static List<string> Display_SnagDescription(APIExtendedData apiData, ZENDAFENMenuMaster document_type, int document_id)
        {
            try
            {
                string errorString = string.Empty;
                DataSet ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_SnagDescription, out errorString,
                    new QueryParamML(ParamTypeML.Int, document_type.GetHashCode()),
                    new QueryParamML(ParamTypeML.Int, document_id));

                if (!string.IsNullOrWhiteSpace(errorString))
                {
                    return null;
                }
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    return null;
                }

                List<string> notes = new List<string>();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    notes.Add(ABConvert.ToString(dr["description"]));
                }
                return notes;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Changes only a work order's status and the fields tied to it, then adds a status note
        /// and saves snag descriptions. It returns InvalidData for id 0 or an unknown order, and
        /// Error when a rule below refuses the change.
        /// </summary>
        internal static ABServiceRetObject UpdateWorkorderStatus(APIExtendedData apiData, int workorder_id, ZENDAFENWorkOrderStatus Status, ZENDAFENClosureType closure_type, List<string> snag_description_list, string time_stamp, int status_id, string status_remark)
        {
            if (workorder_id == 0)
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Data: workorder_id");

            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                // One query reads Date_Started and counts this order's tasks whose completed flag
                // is null or 0.
                DataSet ds_1 = GetMiscData(apiData, "select wo.Date_Started, "
                                                    + " (select count(*) from et_document_tasks where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()
                                                    + " and vid = wo.id and ifnull(completed, 0) = 0) as not_completed "
                                                    + " from et_work_order wo "
                                                    + " where wo.id = " + workorder_id);

                if (ZENDAFENValidateData.IsNotValidDataSet(ds_1))
                {
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Data: workorder_id");
                }

                DataRow dr = ds_1.Tables[0].Rows[0];
                // Confirmed is the status that queues the started-time update below, so it skips
                // these checks. Every other status needs a start date within the last 12 hours.
                if (Status != ZENDAFENWorkOrderStatus.Confirmed)
                {
                    if (ABConvert.ToDateTime(dr["Date_Started"]) == ABConvert.DBMinimumDate)
                        return new ABServiceRetObject(APIReturnCode.Error, "Status cannot be " + Status.ToString() + " as work order not yet confirmed");

                    // TotalHours keeps fractions, so 12.5 hours after the start is refused while
                    // exactly 12 is allowed. For example, a start at 08:00 with a request at 21:00
                    // gives 13 hours and is refused.
                    if(DateTime.Now.Subtract(ABConvert.ToDateTime(dr["Date_Started"])).TotalHours > 12)
                        return new ABServiceRetObject(APIReturnCode.Error, "Status updation not allowed after 12 hours");
                    
                    if(Status == ZENDAFENWorkOrderStatus.Closed && ABConvert.ToInt32(dr["not_completed"]) > 0)
                        return new ABServiceRetObject(APIReturnCode.Error, "Workorder Cannot closed as "+ ABConvert.ToInt32(dr["not_completed"]) + " task not completed");
                }

                List<SetDataInfo> info_list = new List<SetDataInfo>();

                // A blank time_stamp becomes now, so the date columns below are always filled.
                if (string.IsNullOrWhiteSpace(time_stamp))
                {
                    time_stamp = ABConvert.ToDateTimeString(DateTime.Now);
                }

                // The status update is always the first step, and the per-status steps follow it
                // in the same batch.
                info_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.UpdateWorkorderStatus, new QueryParamML[] {
                    new QueryParamML(ParamTypeML.Int, workorder_id),
                    new QueryParamML(ParamTypeML.Int, Status.GetHashCode()),
                    new QueryParamML(ParamTypeML.String, Status.ToString()) }));

                // fieldName is set for statuses that stamp a single date column through
                // UpdateWorkOrderDateField. Rejected both sets it and queues its remark.
                string fieldName = string.Empty;
                switch (Status)
                {
                    case ZENDAFENWorkOrderStatus.Confirmed:
                        info_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.UpdateWorkorderStatusStarted
                            , new QueryParamML[] {
                            new QueryParamML(ParamTypeML.Int, workorder_id),
                            new QueryParamML(ParamTypeML.DateTime, time_stamp) }));
                        break;
                    // Closed queues the closed date, then the completion code, remark and minutes
                    // in a second step.
                    case ZENDAFENWorkOrderStatus.Closed:
                        info_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.UpdateWorkorderStatusClosed
                            , new QueryParamML[] {
                            new QueryParamML(ParamTypeML.Int, workorder_id),
                            new QueryParamML(ParamTypeML.DateTime, time_stamp) }));

                        // Here completion_minute is counted from Date_Created, as SaveUpdate_WorkOrder
                        // counts it.
                        info_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] {
                            new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_work_order "
                        + " Set completion_code_id = " + status_id + ", completion_remark = '" + EscapeSqlRemark(status_remark) + "', "
                        + " completion_minute = TimeStampDiff(minute, Date_Created, now()) "
                        + " where id = " + workorder_id)
                        }));
                        break;
                    case ZENDAFENWorkOrderStatus.Assigned:
                        fieldName = "date_assigned";
                        break;
                    case ZENDAFENWorkOrderStatus.Rejected:
                        fieldName = "date_rejected";
                        info_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] {
                        new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_work_order"
                        + " Set rejection_reason_id = " + status_id + ", rejection_remark = '" + EscapeSqlRemark(status_remark) + "'"
                        + " where id = " + workorder_id)
                        }));
                        break;
                    case ZENDAFENWorkOrderStatus.Arrived:
                        fieldName = "date_arrived";
                        break;                       
                    case ZENDAFENWorkOrderStatus.Approved:
                        fieldName = "date_approved";
                        break;
                    case ZENDAFENWorkOrderStatus.Cancelled:
                        info_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] {
                        new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_work_order"
                        + " Set cancellation_reason_id = " + status_id + ", cancellation_remark = '" + EscapeSqlRemark(status_remark) + "'"
                        + " where id = " + workorder_id)
                        }));
                        break;
                    // Pending stores only a remark and stamps no date. A status with no case here,
                    // such as Scheduled, queues only the status update.
                    case ZENDAFENWorkOrderStatus.Pending:
                        info_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] {
                        new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_work_order"
                        + " Set pending_remark = '" + EscapeSqlRemark(status_remark) + "'"
                        + " where id = " + workorder_id)
                        }));
                        break;
                }

                // The column name goes into the query text through ReplaceInQuery, while the
                // timestamp is bound as a DateTime value.
                if (!string.IsNullOrWhiteSpace(fieldName))
                {
                    info_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.UpdateWorkOrderDateField
                            , new QueryParamML[] {
                            new QueryParamML(ParamTypeML.Int, workorder_id),
                            new QueryParamML(ParamTypeML.ReplaceInQuery, fieldName),
                            new QueryParamML(ParamTypeML.DateTime, time_stamp) }));
                }

                // Notes and snag descriptions are written only when the whole batch returns Ok.
                ret = DataAccess.SetData(apiData, info_list);
                if (ret.ReturnCode == APIReturnCode.Ok)
                {
                    List<ZENDAFENDocumentNotes> notes_list = new List<ZENDAFENDocumentNotes>();                    
                    notes_list.Add(new ZENDAFENDocumentNotes("Workorder Status Changed to " + Status.ToString() + " by " + apiData.name, "System Generated"));

                    SaveUpdate_DocumentNotes(apiData, ZENDAFENMenuMaster.EtWorkOrder, workorder_id, notes_list);
                    // The variable named site_p_pk is filled from the Site_L_PK column, the key
                    // SaveUpdate_WorkOrder passes in this position. It stays 0 when the lookup
                    // returns nothing.
                    int site_p_pk = 0;
                    DataSet ds_site = GetMiscData(apiData, "select Site_L_PK from et_work_order where id = " + workorder_id);
                    if (!ZENDAFENValidateData.IsNotValidDataSet(ds_site))
                    {
                        site_p_pk = ABConvert.ToInt32(ds_site.Tables[0].Rows[0]["Site_L_PK"]);
                    }

                    // Snag descriptions are passed for every status, together with the new status
                    // value and the caller's closure_type.
                    SaveSnagDescription(apiData, ZENDAFENMenuMaster.EtWorkOrder, workorder_id, site_p_pk, Status.GetHashCode(), closure_type, snag_description_list);
                }

                return ret;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: UpdateWorkorderStatus " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Null or empty gives an empty string. Any other value goes through
        /// MySqlHelper.EscapeString, which escapes characters such as quotes and backslashes before
        /// callers place the result inside a single-quoted literal.
        /// </summary>
        private static string EscapeSqlRemark(string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : MySqlHelper.EscapeString(value);
        }
    }
}
