/*
 * Handles snag display and update, survey status changes, approval status updates and user group
 * rights for the data service. Each public method first builds a request context with
 * APIExtendedData.GetExtendedData. It then either reads a dataset and serializes an info object to
 * JSON, or collects SetDataInfo statements in a list that a single DataAccess.SetData call
 * receives in list order. Some writes run follow-up steps only after that call returns Ok, such as
 * action logs, system notes, document-user reassignment or snag descriptions. Every method catches
 * exceptions, logs them through ZENDAFENLogger and returns an Error object that names the method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using MySql.Data.MySqlClient;

namespace ZENDAFEN
{
    //------------------------------------------------------------------------------------------------------------------------
    public partial class ZENDAFENDataService : ICMRIDataService
    {
        //------------------------------------------------------------------------------------------------------------------------
        public ABServiceRetObject Display_Snag(int id)
        {
            // Starts as a generic error so that any early return before the end reports failure;
            // it only becomes Ok after the info has been serialized.
            ABServiceRetObject service_ret_obj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            // Filled field by field from the first result row. SetValue is called on user, status,
            // category and the other reference members without null checks, so they must exist
            // once the object is constructed.
            ZENDAFENSnagInfo info = new ZENDAFENSnagInfo();
            try
            {
                // A null result means the request context could not be built; GetExtendedData is
                // given service_ret_obj and the object is then returned unchanged, so whatever
                // that call leaves in it goes back to the caller.
                APIExtendedData api_ext_data = APIExtendedData.GetExtendedData(service_ret_obj, false);
                if (api_ext_data == null)
                    return service_ret_obj;

                // GetData fills reason only through its out parameter; an empty or whitespace
                // value after the call is taken as success.
                string reason = string.Empty;
                // The id is passed as a typed Int parameter rather than concatenated into the
                // query text.
                DataSet ds = DataAccess.GetData(api_ext_data, DataAccess.GetQuerySubType.Display_Snag, out reason, new QueryParamML[] { new QueryParamML(ParamTypeML.Int, id) });
                // A non-empty reason means the query failed; the caller gets that text instead of
                // a dataset.
                if (!string.IsNullOrWhiteSpace(reason))
                    return new ABServiceRetObject(APIReturnCode.Error, reason);

                // An unknown id yields NoRecordFound rather than an error, so callers can tell a
                // missing snag from a failure.
                if (ABConvert.IsEmptyDataSet(ds))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                // Only the first row is read; any further rows for the same id are ignored.
                DataRow dr_main = ds.Tables[0].Rows[0];

                // The column names read from here on must match what the Display_Snag query
                // returns. A missing column makes the DataRow indexer throw, and the catch below
                // turns that into an Error reply rather than a partial object.
                info.id = ABConvert.ToInt32(dr_main["id"]);
                // Each reference member holds an id and a display name together, set in one call
                // from a pair of columns such as user_id and user_name. Update_Snag later writes
                // back only the id part.
                info.user.SetValue(ABConvert.ToInt32(dr_main["user_id"]), ABConvert.ToString(dr_main["user_name"]));
                info.logical_site.SetValue(ABConvert.ToInt32(dr_main["site_l_id"]), ABConvert.ToString(dr_main["site_l_name"]));
                info.description = ABConvert.ToString(dr_main["description"]);
                info.status.SetValue(ABConvert.ToInt32(dr_main["status"]), ABConvert.ToString(dr_main["status_name"]));
                info.vno = ABConvert.ToInt32(dr_main["vno"]);
                // document_type is cast from the stored integer to ZENDAFENMenuMaster in the same
                // way as closure_type below, so an unmatched number is kept as is.
                info.document_type = (ZENDAFENMenuMaster)ABConvert.ToInt32(dr_main["document_type"]);
                // Dates are returned as strings produced by ToDateTimeString. Update_Snag reads
                // them back with ToDateTimeFromString and compares them with DBMinimumDate to
                // decide whether a date was supplied.
                info.assigned_date = ABConvert.ToDateTimeString(dr_main["assigned_date"]);
                info.closed_date = ABConvert.ToDateTimeString(dr_main["closed_date"]);
                // snag_date comes from the updated_at column, not from a column of its own.
                // Update_SnagStatus stamps updated_at for statuses that have no dedicated date
                // column, so this value moves with those changes.
                info.snag_date = ABConvert.ToDateTimeString(dr_main["updated_at"]);
                // Read as a double here, while Update_Snag sends sla_minutes back as a Decimal
                // parameter.
                info.sla_minutes = ABConvert.ToDouble(dr_main["sla_minutes"]);
                info.date_requested = ABConvert.ToDateTimeString(dr_main["date_requested"]);
                info.date_logged = ABConvert.ToDateTimeString(dr_main["date_logged"]);
                info.date_confirmed = ABConvert.ToDateTimeString(dr_main["date_confirmed"]);
                info.date_due = ABConvert.ToDateTimeString(dr_main["date_due"]);
                info.date_resolved = ABConvert.ToDateTimeString(dr_main["date_resolved"]);
                info.date_rejected = ABConvert.ToDateTimeString(dr_main["date_rejected"]);
                info.date_arrived = ABConvert.ToDateTimeString(dr_main["date_arrived"]);
                // The stored integer is cast straight to the enum, so a value with no matching
                // member still passes through as a number.
                info.closure_type = (ZENDAFENClosureType)ABConvert.ToInt32(dr_main["closure_type"]);
                // Category, sub-category and priority use the *_pk columns for their ids; the user
                // and site pairs above use *_id columns.
                info.category.SetValue(ABConvert.ToInt32(dr_main["category_pk"]), ABConvert.ToString(dr_main["category_name"]));
                info.sub_category.SetValue(ABConvert.ToInt32(dr_main["sub_category_pk"]), ABConvert.ToString(dr_main["sub_category_name"]));
                info.priority.SetValue(ABConvert.ToInt32(dr_main["priority_pk"]), ABConvert.ToString(dr_main["priority_name"]));
                info.cancellation_remark = ABConvert.ToString(dr_main["cancellation_remark"]);
                info.rejection_remark = ABConvert.ToString(dr_main["rejection_remark"]);
                info.pending_remark = ABConvert.ToString(dr_main["pending_remark"]);
                // These reason ids are the ones Update_SnagStatus fills from status_id when a snag
                // is rejected or canceled.
                info.cancellation_reason.SetValue(ABConvert.ToInt32(dr_main["cancellation_reason_id"]), ABConvert.ToString(dr_main["cancellation_reason_name"]));
                info.rejection_reason.SetValue(ABConvert.ToInt32(dr_main["rejection_reason_id"]), ABConvert.ToString(dr_main["rejection_reason_name"]));

                // Assigned users are kept in a separate document-user list keyed by menu type and
                // snag id, not in the main row.
                List<ZENDAFENDocumentUser> assigned_to_user_list = FCMRIDataService.GetDocumentUser(api_ext_data, ZENDAFENMenuMaster.EtSnag, info.id);
                // When nobody is assigned, assigned_to_user_ids and assigned_to_user_names keep
                // whatever ZENDAFENSnagInfo starts them with.
                if (assigned_to_user_list != null && assigned_to_user_list.Count > 0)
                {
                    // Both strings start empty and are assigned to info only after the loop, so
                    // info never sees a partly built list.
                    string assigned_to_user_ids = "";
                    string assigned_to_user_names = "";
                    foreach (ZENDAFENDocumentUser assigned_to_user in assigned_to_user_list)
                    {
                        // Builds parallel comma lists, for example users 4 and 9 give "4,9,"
                        // before the trim; ids and names stay in the same order.
                        assigned_to_user_ids += assigned_to_user.user.id + ",";
                        assigned_to_user_names += assigned_to_user.user.name + ",";
                    }
                    // Drops the trailing comma; the list is known to be non-empty here, so the
                    // string has at least one character to remove.
                    assigned_to_user_ids = assigned_to_user_ids.Remove(assigned_to_user_ids.Length - 1);
                    assigned_to_user_names = assigned_to_user_names.Remove(assigned_to_user_names.Length - 1);
                    // For example, users 4 and 9 end up as "4,9" here. Update_Snag splits this
                    // same comma format when it reassigns users.
                    info.assigned_to_user_ids = assigned_to_user_ids;
                    info.assigned_to_user_names = assigned_to_user_names;
                }

                // The counts are read from columns of the same main row, so the Display_Snag query
                // must provide all of them alongside the snag fields.
                info.count_info.notes_count = ABConvert.ToInt32(dr_main["notes_count"]);
                info.count_info.attachment_count = ABConvert.ToInt32(dr_main["attachment_count"]);
                info.count_info.consumable_count = ABConvert.ToInt32(dr_main["consumable_count"]);
                info.count_info.part_count = ABConvert.ToInt32(dr_main["part_count"]);
                info.count_info.tools_count = ABConvert.ToInt32(dr_main["tools_count"]);
                info.count_info.item_count = ABConvert.ToInt32(dr_main["item_count"]);
                info.count_info.asset_count = ABConvert.ToInt32(dr_main["asset_count"]);
                info.count_info.task_count = ABConvert.ToInt32(dr_main["task_count"]);
                info.count_info.survey_count = ABConvert.ToInt32(dr_main["survey_count"]);
                info.count_info.user_count = ABConvert.ToInt32(dr_main["user_count"]);

                // JsonDataTable carries the serialized snag. The Ok code and empty message are set
                // only on this path, after every field has been read.
                service_ret_obj.JsonDataTable = ABConvert.ClassToJson(info);
                service_ret_obj.ReturnCode = APIReturnCode.Ok;
                service_ret_obj.Message = "";
                return service_ret_obj;
            }
            catch (Exception ex)
            {
                // The exception is logged and its message returned in the reply instead of being
                // rethrown across the service boundary.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                // The method name is put before the exception text so the caller can tell which
                // operation failed.
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_Snag" + Environment.NewLine + ex.Message.ToString());
            }
        }
        //------------------------------------------------------------------------------------------------------------------------
        public ABServiceRetObject Update_Snag(ZENDAFENSnagInfo info)
        {
            // A null body is rejected before any context or database work is done.
            if (info == null)
                return new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData: info");

            // Same starting value as in Display_Snag: Error until SetData replaces it with its own
            // result.
            ABServiceRetObject service_ret_obj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                // If the context cannot be built, nothing has been written yet and service_ret_obj
                // is returned unchanged.
                APIExtendedData api_ext_data = APIExtendedData.GetExtendedData(service_ret_obj, false);
                if (api_ext_data == null)
                    return service_ret_obj;

                // work on closure state
                switch ((ZENDAFENSnagStatus)info.status.id)
                {
                    // Canceled always forces ClosedAndCancelled, and every status other than
                    // Closed falls to NotApplicable. A client-sent closure_type therefore survives
                    // only for Closed. For example, sending Resolved with a closing kind stores
                    // NotApplicable.
                    case ZENDAFENSnagStatus.Canceled:
                        info.closure_type = ZENDAFENClosureType.ClosedAndCancelled;
                        break;
                    case ZENDAFENSnagStatus.Closed:
                        // A Closed snag must carry a real closing kind, so NotApplicable and
                        // ClosedAndCancelled are refused and nothing is written.
                        if (info.closure_type == ZENDAFENClosureType.NotApplicable || info.closure_type == ZENDAFENClosureType.ClosedAndCancelled)
                            return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: closure_type");
                        break;
                    default:
                        // This also covers statuses such as Pending and Logged, so a snag leaving
                        // Closed has its closure_type reset when it is saved.
                        info.closure_type = ZENDAFENClosureType.NotApplicable;
                        break;
                }

                // check valid incident id
                DataSet ds = FCMRIDataService.GetMiscData(api_ext_data, "select status from et_snag where id = " + info.id);
                // Besides confirming that the id exists, this row's status is the stored value
                // that is compared with the incoming status to detect a change.
                if (ZENDAFENValidateData.IsNotValidDataSet(ds))
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: info.id");

                // set sp list
                bool isStatusChanged = false;
                // Every statement for the first SetData call goes into this list. A
                // status-specific statement is added before the main update, so it comes first in
                // the batch.
                List<SetDataInfo> sp_list = new List<SetDataInfo>();
                // The status-specific dates below are stamped only on an actual transition, so
                // re-saving a snag with the same status never touches them.
                if (ABConvert.ToInt32(ds.Tables[0].Rows[0]["status"]) != info.status.id)
                {
                    // Kept for the system note after the save, which names the new status only
                    // when this is true.
                    isStatusChanged = true;
                    switch ((ZENDAFENSnagStatus)info.status.id)
                    {
                        case ZENDAFENSnagStatus.Closed:
                            // A client-supplied closed date is kept; only a missing one, read back
                            // as the database minimum date, is replaced with the current time.
                            if (ABConvert.ToDateTimeFromString(info.closed_date) == ABConvert.DBMinimumDate)
                                info.closed_date = ABConvert.ToDateTimeString(DateTime.Now);
                            // This statement is added to the list before the main update, so
                            // completion_minute is computed from the date_logged value stored at
                            // that moment.
                            sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] { 
                                new QueryParamML(ParamTypeML.ReplaceInQuery, 
                                "Update et_snag  Set completion_minute = TimeStampDiff(minute, date_logged, now())  where id = " + info.id)
                            }));
                            break;
                        // This case and the ones below mirror the Closed date handling: the date
                        // tied to the new status is set to now only when the client left it at the
                        // minimum date. For example, moving to Resolved with no date_resolved
                        // stamps the current time, while a supplied date is kept.
                        case ZENDAFENSnagStatus.Logged:
                            if (ABConvert.ToDateTimeFromString(info.date_logged) == ABConvert.DBMinimumDate)
                                info.date_logged = ABConvert.ToDateTimeString(DateTime.Now);
                            break;
                        case ZENDAFENSnagStatus.Acknowledged:
                            if (ABConvert.ToDateTimeFromString(info.date_confirmed) == ABConvert.DBMinimumDate)
                                info.date_confirmed = ABConvert.ToDateTimeString(DateTime.Now);
                            break;
                        case ZENDAFENSnagStatus.Resolved:
                            if (ABConvert.ToDateTimeFromString(info.date_resolved) == ABConvert.DBMinimumDate)
                                info.date_resolved = ABConvert.ToDateTimeString(DateTime.Now);
                            break;
                        case ZENDAFENSnagStatus.Assigned:
                            if (ABConvert.ToDateTimeFromString(info.assigned_date) == ABConvert.DBMinimumDate)
                                info.assigned_date = ABConvert.ToDateTimeString(DateTime.Now);
                            break;
                        case ZENDAFENSnagStatus.Rejected:
                            if (ABConvert.ToDateTimeFromString(info.date_rejected) == ABConvert.DBMinimumDate)
                                info.date_rejected = ABConvert.ToDateTimeString(DateTime.Now);
                            break;
                        case ZENDAFENSnagStatus.Arrived:
                            if (ABConvert.ToDateTimeFromString(info.date_arrived) == ABConvert.DBMinimumDate)
                                info.date_arrived = ABConvert.ToDateTimeString(DateTime.Now);
                            break;
                        // Statuses with no date of their own here, such as Canceled and Pending,
                        // change nothing before the main update.
                        default:
                            break;
                    }
                }

                // adding attributes
                sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.Update_Snag, new QueryParamML[] {
                    new QueryParamML(ParamTypeML.Int, info.id),
                    new QueryParamML(ParamTypeML.DateTime, info.assigned_date),
                    new QueryParamML(ParamTypeML.Int, info.status.id),
                    new QueryParamML(ParamTypeML.DateTime, info.closed_date),
                    new QueryParamML(ParamTypeML.Int, info.category.id),
                    new QueryParamML(ParamTypeML.Int, info.sub_category.id),
                    new QueryParamML(ParamTypeML.Int, info.priority.id),
                    new QueryParamML(ParamTypeML.Decimal, info.sla_minutes),
                    new QueryParamML(ParamTypeML.DateTime, info.date_requested),
                    new QueryParamML(ParamTypeML.DateTime, info.date_logged),
                    new QueryParamML(ParamTypeML.DateTime, info.date_confirmed),
                    new QueryParamML(ParamTypeML.DateTime, info.date_due),
                    new QueryParamML(ParamTypeML.DateTime, info.date_resolved),
                    new QueryParamML(ParamTypeML.DateTime, info.date_arrived),
                    new QueryParamML(ParamTypeML.Int, info.closure_type.GetHashCode()),
                    new QueryParamML(ParamTypeML.DateTime, info.date_rejected),
                    new QueryParamML(ParamTypeML.Int, info.cancellation_reason.id),
                    new QueryParamML(ParamTypeML.String, info.cancellation_remark),
                    new QueryParamML(ParamTypeML.Int, info.rejection_reason.id),
                    new QueryParamML(ParamTypeML.String, info.rejection_remark),
                    new QueryParamML(ParamTypeML.String, info.pending_remark)
                
                }));

                // The status-based completion update and the main update are sent together in one
                // SetData call.
                service_ret_obj = DataAccess.SetData(api_ext_data, sp_list);
                // The parameter list of the main update above is positional, so its order must
                // match the Update_Snag query; closure_type is sent as its GetHashCode integer.
                // The action log, system note and user reassignment run only when this batch
                // returns Ok; otherwise the SetData result goes back as it is.
                if (service_ret_obj.ReturnCode == APIReturnCode.Ok)
                {
                    // save action and notes
                    FCMRIDataService.Save_ActionLog(api_ext_data, ZENDAFENMenuMaster.EtSnag, info.id, ZENDAFENActionType.UpdateSnag, "", ZENDAFENActionType.UpdateSnag.ToString());

                    // A single system-generated note is built for this save, with
                    // api_ext_data.name as the user who made it.
                    List<ZENDAFENDocumentNotes> dn_list = new List<ZENDAFENDocumentNotes>();
                    // The system note names the new status when it changed; otherwise it records a
                    // plain update.
                    if (isStatusChanged == true)
                        dn_list.Add(new ZENDAFENDocumentNotes("Snag Status Changed to " + ((ZENDAFENSnagStatus)info.status.id).ToString() + " by " + api_ext_data.name, "System Generated"));
                    else
                        dn_list.Add(new ZENDAFENDocumentNotes("Snag Updated by " + api_ext_data.name, "System Generated"));

                    // Notes are stored under the EtSnag menu type and the snag id, the same pair
                    // Display_Snag uses to read assigned users.
                    FCMRIDataService.SaveUpdate_DocumentNotes(api_ext_data, ZENDAFENMenuMaster.EtSnag, info.id, dn_list);

                    // An empty or whitespace user list leaves the current assignments untouched; a
                    // non-empty one replaces them all.
                    if (!string.IsNullOrWhiteSpace(info.assigned_to_user_ids))
                    {
                        // The list is reused, so it is cleared of the update statements already
                        // sent.
                        sp_list.Clear();
                        // Existing assignments are deleted first, then the new ones are inserted
                        // in the same batch.
                        sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_DocumentUsers, new QueryParamML[] { 
                        new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtSnag.GetHashCode()), 
                        new QueryParamML(ParamTypeML.Int, info.id)
                    }));

                        // For example, "4,9" gives "4" and "9"; each entry is converted on its own
                        // and becomes one insert row.
                        string[] user_ids = info.assigned_to_user_ids.Split(',');
                        foreach (string user_id in user_ids)
                        {
                            // Entries that convert to 0, such as blanks from "4,,9" or a trailing
                            // comma, are skipped.
                            if (ABConvert.ToInt32(user_id) != 0)
                            {
                                // Each assignment row gets the snag id, the user id, a zero
                                // decimal, the current timestamp and the EtSnag menu type, which
                                // is the key the earlier delete uses.
                                sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_DocumentUser, new QueryParamML[] { 
                                new QueryParamML(ParamTypeML.Int, info.id),
                                new QueryParamML(ParamTypeML.Int, ABConvert.ToInt32(user_id)),
                                new QueryParamML(ParamTypeML.Decimal, 0), 
                                new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                                new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtSnag.GetHashCode())
                            }
                                    ));
                            }
                        }
                        // A failure of this batch is the reply; otherwise the reply is the main
                        // update's.
                        ABServiceRetObject users_ret_obj = DataAccess.SetData(api_ext_data, sp_list);
                        if (users_ret_obj.ReturnCode != APIReturnCode.Ok)
                            return users_ret_obj;
                    }
                }
                // On success this is the main update's Ok result. When the first SetData failed,
                // it is that failure, and no follow-up step has run.
                return service_ret_obj;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                // Same logging and reply shape as Display_Snag, with the method name first.
                return new ABServiceRetObject(APIReturnCode.Error, "API: Update_Snag " + Environment.NewLine + ex.Message.ToString());
            }
        }
        //------------------------------------------------------------------------------------------------------------------------
        public ABServiceRetObject Update_SnagStatus(ZENDAFENUpdateSnagStatusInput info)
        {
            // As in Update_Snag, a null body is rejected before the switch below reads it.
            if (info == null)
                return new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData: info");

            // Stays Error unless GetExtendedData changes it; on success the method returns
            // SetData's own result instead.
            ABServiceRetObject service_ret_obj = new ABServiceRetObject(APIReturnCode.Error, "Error");

            // work on closure state
            switch (info.status)
            {
                // Same closure rules as Update_Snag, but applied before the try and before any
                // context is built, so an invalid closure_type for Closed is refused without
                // touching the database. The snag id is not looked up beforehand, unlike in
                // Update_Snag.
                case ZENDAFENSnagStatus.Canceled:
                    info.closure_type = ZENDAFENClosureType.ClosedAndCancelled;
                    break;
                case ZENDAFENSnagStatus.Closed:
                    if (info.closure_type == ZENDAFENClosureType.NotApplicable || info.closure_type == ZENDAFENClosureType.ClosedAndCancelled)
                        return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: closure_type");
                    break;
                default:
                    info.closure_type = ZENDAFENClosureType.NotApplicable;
                    break;
            }

            // Only the context and data steps below are covered by the catch; the closure switch
            // above runs outside it.
            try
            {
                APIExtendedData api_ext_data = APIExtendedData.GetExtendedData(service_ret_obj, false);
                if (api_ext_data == null)
                    return service_ret_obj;

                // set sp list
                List<SetDataInfo> sp_list = new List<SetDataInfo>();
                // Names the date column to set for the new status; statuses without their own
                // column, including Canceled and Pending, stamp updated_at.
                string strDate = "updated_at";
                // strDate is substituted into the Update_SnagStatus query text as a column name,
                // while the value stamped into it is time_stamp as a typed DateTime. Only the
                // fixed column names in this switch are ever assigned to it.
                switch (info.status)
                {
                    case ZENDAFENSnagStatus.Logged:
                        strDate = "date_logged";
                        break;
                    case ZENDAFENSnagStatus.Acknowledged:
                        strDate = "date_confirmed";
                        break;
                    case ZENDAFENSnagStatus.Resolved:
                        strDate = "date_resolved";
                        break;
                    // completion_minute is computed in the database from the stored date_logged
                    // and the server's current time. time_stamp is not used for it, and time_stamp
                    // goes into closed_date through the main update.
                    case ZENDAFENSnagStatus.Closed:
                        strDate = "closed_date";
                        sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] { 
                           new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_snag  Set completion_minute = TimeStampDiff(minute, date_logged, now())  where id = " + info.snag_id)
                        }));
                        break;
                    case ZENDAFENSnagStatus.Assigned:
                        strDate = "assigned_date";
                        break;
                    // status_id is stored as the rejection reason id. The remark goes through
                    // EscapeSqlText and is placed inside single quotes in the statement text. For
                    // example, status_id 3 writes rejection_reason_id = 3 next to the remark.
                    case ZENDAFENSnagStatus.Rejected:
                        strDate = "date_rejected";
                        sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] { 
                           new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_snag Set rejection_reason_id = " + info.status_id + ", rejection_remark = '" + EscapeSqlText(info.status_remark) + "' where id = " + info.snag_id)
                        }));
                        break;
                    case ZENDAFENSnagStatus.Arrived:
                        strDate = "date_arrived";
                        break;
                    // Canceled has no date column of its own, so the main update stamps
                    // updated_at, and status_id becomes the cancellation reason id.
                    case ZENDAFENSnagStatus.Canceled:
                        sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] { 
                           new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_snag Set cancellation_reason_id = " + info.status_id + ", cancellation_remark = '" + EscapeSqlText(info.status_remark) + "' where id = " + info.snag_id)
                        }));
                        break;
                    // Only the remark is written for Pending; status_id is not used on this path.
                    case ZENDAFENSnagStatus.Pending:
                        sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] { 
                           new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_snag Set pending_remark = '" + EscapeSqlText(info.status_remark) + "' where id = " + info.snag_id)
                        }));
                        break;
                    // Other statuses add no extra statement, and only the main update runs,
                    // stamping updated_at.
                    default:
                        break;
                }

                // adding attributes
                sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.Update_SnagStatus, new QueryParamML[] {
                    new QueryParamML(ParamTypeML.Int, info.snag_id),
                    new QueryParamML(ParamTypeML.Int, info.status.GetHashCode()),
                    new QueryParamML(ParamTypeML.Int, info.closure_type.GetHashCode()),
                    new QueryParamML(ParamTypeML.ReplaceInQuery, strDate),
                    new QueryParamML(ParamTypeML.DateTime, info.time_stamp)
                }));

                // Unlike Update_Snag, this path writes no action log or system note.
                return DataAccess.SetData(api_ext_data, sp_list);
            }
            catch (Exception ex)
            {
                // The exception is logged with the current method and returned as an Error reply
                // rather than rethrown.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                // Same reply shape as the other methods: method name, a line break, then the
                // exception message.
                return new ABServiceRetObject(APIReturnCode.Error, "API: Update_SnagStatus " + Environment.NewLine + ex.Message.ToString());
            }
        }
        //------------------------------------------------------------------------------------------------------------------------
        public ABServiceRetObject Update_SurveyStatus(int survey_id, ZENDAFENSurveyStatus status, ZENDAFENClosureType closure_type, List<string> snag_description_list, string time_stamp, int status_id, string status_remark)
        {
            // Begins as Error and is replaced by the status update's result once SetData runs.
            ABServiceRetObject service_ret_obj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                // No survey id check is made before the update, unlike Update_Snag with its snag
                // lookup.
                APIExtendedData api_ext_data = APIExtendedData.GetExtendedData(service_ret_obj, false);
                if (api_ext_data == null)
                    return service_ret_obj;

                // set sp list
                List<SetDataInfo> sp_list = new List<SetDataInfo>();
                // Same pattern as for snags: a status with no date column of its own stamps
                // updated_at.
                string strDate = "updated_at";
                // As for snags, this switch picks the date column and adds any status-specific
                // statement ahead of the main survey update.
                switch (status)
                {
                    case ZENDAFENSurveyStatus.Acknowledged:
                        // Acknowledged stamps date_created in the survey table.
                        strDate = "date_created";
                        break;
                    // Assigned maps to date_assigned here, while the snag table uses
                    // assigned_date.
                    case ZENDAFENSurveyStatus.Assigned:
                        strDate = "date_assigned";
                        break;
                    // This single statement stores the completion code from status_id, the escaped
                    // remark, the closure type and the completion minutes. closure_type is not
                    // written into the text; it goes as a separate Int parameter next to the @1
                    // placeholder. Only this path writes closure_type for a survey.
                    case ZENDAFENSurveyStatus.Closed:
                        strDate = "date_closed";
                        sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] { 
                           new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_survey  Set completion_code_id = " + status_id + ", completion_remark = '" + EscapeSqlText(status_remark) + "', closure_type = @1,  completion_minute = TimeStampDiff(minute, date_started, now())  where id = " + survey_id),
                           new QueryParamML(ParamTypeML.Int, closure_type.GetHashCode())
                        }));
                        break;
                    // status_id becomes the rejection reason id, and the remark is escaped and
                    // quoted as for snags.
                    case ZENDAFENSurveyStatus.Rejected:
                        strDate = "date_rejected";
                        sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] { 
                           new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_survey Set rejection_reason_id = " + status_id + ", rejection_remark = '" + EscapeSqlText(status_remark) + "' where id = " + survey_id)
                        }));
                        break;
                    // Arrived only changes the date column and adds no extra statement.
                    case ZENDAFENSurveyStatus.Arrived:
                        strDate = "date_arrived";
                        break;
                    // No date column is chosen, so the main update stamps updated_at along with
                    // the cancellation reason and remark.
                    case ZENDAFENSurveyStatus.Canceled:
                        sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] { 
                           new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_survey Set cancellation_reason_id = " + status_id + ", cancellation_remark = '" + EscapeSqlText(status_remark) + "' where id = " + survey_id)
                        }));
                        break;
                    // Only pending_remark is written, and updated_at stays as the column to stamp.
                    case ZENDAFENSurveyStatus.Pending:
                        sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.ExecuteMisc, new QueryParamML[] { 
                           new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_survey Set pending_remark = '" + EscapeSqlText(status_remark) + "' where id = " + survey_id)
                        }));
                        break;
                    // Any other status runs only the main update against updated_at.
                    default:
                        break;
                }

                // adding attributes
                sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.Update_SurveyStatus, new QueryParamML[] {
                    new QueryParamML(ParamTypeML.Int, survey_id),
                    new QueryParamML(ParamTypeML.Int, status.GetHashCode()),
                    new QueryParamML(ParamTypeML.String, status.ToString()),
                    new QueryParamML(ParamTypeML.ReplaceInQuery, strDate),
                    new QueryParamML(ParamTypeML.DateTime, time_stamp)
                }));

                // The main survey update, added last, sends the status both as its integer and as
                // its name text, with strDate substituted as the column that receives time_stamp.
                service_ret_obj = DataAccess.SetData(api_ext_data, sp_list);
                // The note, site lookup and snag descriptions run only after the status batch
                // returned Ok.
                if (service_ret_obj.ReturnCode == APIReturnCode.Ok)
                {
                    List<ZENDAFENDocumentNotes> dn_list = new List<ZENDAFENDocumentNotes>();
                    // The note names the new status by its enum name, for example "Survey Status
                    // Changed to Closed by User" followed by the caller's name.
                    dn_list.Add(new ZENDAFENDocumentNotes("Survey Status Changed to " + status.ToString() + " by User " + api_ext_data.name, "System Generated"));
                    FCMRIDataService.SaveUpdate_DocumentNotes(api_ext_data, ZENDAFENMenuMaster.EtSurvey, survey_id, dn_list);

                    // Default used when the survey row or its site column cannot be read.
                    int site_id = 0;
                    // The survey's site is looked up for the snag descriptions; if the row is
                    // missing, site 0 is used.
                    DataSet ds = FCMRIDataService.GetMiscData(api_ext_data, "select site_l_pk from et_survey where id = " + survey_id);
                    // When the dataset is valid, the first row's site_l_pk is used as the site.
                    if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                        site_id = ABConvert.ToInt32(ds.Tables[0].Rows[0]["site_l_pk"]);

                    // Snag descriptions are saved only after the status update succeeded.
                    FCMRIDataService.SaveSnagDescription(api_ext_data, ZENDAFENMenuMaster.EtSurvey, survey_id, site_id, status.GetHashCode(), closure_type, snag_description_list);
                }

                // The reply is the status batch's SetData result; the note and snag-description
                // calls made after it do not change it.
                return service_ret_obj;
            }
            catch (Exception ex)
            {
                // Exceptions from the follow-up steps also land here, so an error can be returned
                // even after the status batch succeeded.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Update_SurveyStatus " + Environment.NewLine + ex.Message.ToString());
            }
        }
        //------------------------------------------------------------------------------------------------------------------------
        public ABServiceRetObject Update_ApprovalStatus(ZENDAFENApprovalType approval_type, int id, ZENDAFENApprovalInfo info)
        {
            // Starts as Error, which a null context returns unchanged.
            ABServiceRetObject service_ret_obj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                // Context failure returns before the approval type is checked.
                APIExtendedData api_ext_data = APIExtendedData.GetExtendedData(service_ret_obj, false);
                if (api_ext_data == null)
                    return service_ret_obj;

                // set sp list
                List<SetDataInfo> sp_list = new List<SetDataInfo>();
                // An empty name marks an unsupported approval type and is checked right after the
                // switch.
                string table_name = "";
                // The approval type picks the table name, which is substituted into the query
                // text, so only these fixed names may reach it.
                switch (approval_type)
                {
                    // Task approvals are written to the document tasks table.
                    case ZENDAFENApprovalType.Task:
                        table_name = "et_document_tasks";
                        break;
                    // Survey approvals use the same et_survey table as Update_SurveyStatus.
                    case ZENDAFENApprovalType.Survey:
                        table_name = "et_survey";
                        break;
                    // Leaves table_name empty, which the check below rejects.
                    default:
                        break;
                }

                // Any approval type outside Task and Survey is rejected before a query is built.
                if (table_name == "")
                    return new ABServiceRetObject(APIReturnCode.Error, "Invalid Input: approval_type");

                // adding attributes
                sp_list.Add(new SetDataInfo(DataAccess.SetQuerySubType.Update_ApprovalStatus, new QueryParamML[] {
                    new QueryParamML(ParamTypeML.ReplaceInQuery, table_name),
                    new QueryParamML(ParamTypeML.Int, id),
                    new QueryParamML(ParamTypeML.Int, info.approval_status.GetHashCode()),
                    new QueryParamML(ParamTypeML.String, info.approval_remark),
                    new QueryParamML(ParamTypeML.DateTime, info.approval_datetime),
                    new QueryParamML(ParamTypeML.Int, info.approved_by.id)
                }));

                // Only table_name is substituted into the query text. The id, the approval status
                // as its GetHashCode integer, the remark, the date and the approver id are typed
                // parameters, in the order the Update_ApprovalStatus query expects.
                return DataAccess.SetData(api_ext_data, sp_list);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Update_ApprovalStatus " + Environment.NewLine + ex.Message.ToString());
            }
        }
        //------------------------------------------------------------------------------------------------------------------------
        public ABServiceRetObject SaveUpdate_UserGroupRights(int user_group_id, List<ZENDAFENUserGroupRightType> right_list)
        {
            // Returned unchanged if GetExtendedData yields null.
            ABServiceRetObject service_ret_obj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                // The context must be built before the shared routine can run.
                APIExtendedData api_ext_data = APIExtendedData.GetExtendedData(service_ret_obj, false);
                if (api_ext_data == null)
                    return service_ret_obj;

                // All rights handling, including empty or null lists, is left to the shared
                // FCMRIDataService routine.
                return FCMRIDataService.SaveUpdate_UserGroupRights(api_ext_data, user_group_id, right_list);
            }
            catch (Exception ex)
            {
                // Only exceptions thrown here or inside the shared routine reach this catch; an
                // error result from that routine is returned directly.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_UserGroupRights " + Environment.NewLine + ex.Message.ToString());
            }
        }
        //------------------------------------------------------------------------------------------------------------------------
        public ABServiceRetObject Display_UserGroupRights(int user_group_id)
        {
            // Starts as Error and becomes Ok only after the rights list is serialized.
            ABServiceRetObject service_ret_obj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData api_ext_data = APIExtendedData.GetExtendedData(service_ret_obj, false);
                if (api_ext_data == null)
                    return service_ret_obj;

                // Whatever list the shared routine returns is serialized and reported as Ok;
                // unlike Display_Snag, there is no NoRecordFound case for a group without rights.
                List<ZENDAFENUserGroupRightType> group_rights = FCMRIDataService.Display_UserGroupRights(api_ext_data, user_group_id);
                service_ret_obj.JsonDataTable = ABConvert.ClassToJson(group_rights);
                service_ret_obj.ReturnCode = APIReturnCode.Ok;
                service_ret_obj.Message = "";
                return service_ret_obj;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                // Same error reply shape as the other methods, naming Display_UserGroupRights.
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_UserGroupRights" + Environment.NewLine + ex.Message.ToString());
            }
        }
        //------------------------------------------------------------------------------------------------------------------------
    }
    //------------------------------------------------------------------------------------------------------------------------
}
