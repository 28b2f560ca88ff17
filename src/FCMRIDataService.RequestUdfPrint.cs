/*
 * Reads and saves a master record's ten user-defined values, saves service requests, returns
 * filtered master short lists and builds printable documents. SaveUpdate_Request validates a
 * request and derives its closure type and status timestamps. It then writes the row in one
 * SetData batch and, only on success, runs the action log, document notes, assigned-user and
 * snag-description steps. ShortList_Master builds an " and ..." filter fragment for each list type
 * and splices it into a query template. GetDocumentPrintData normalises a comma-separated id list
 * and gathers one or more tables for the print. GetDocumentPrint renders that DataSet through a
 * .repx layout once per copy and exports a single PDF.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;

namespace ZENDAFEN
{
    internal static partial class FCMRIDataService
    {
        #region Display UDF

        /// <summary>
        /// Returns null both when the query reports an error and when it returns no rows, so a
        /// caller cannot tell the two apart. master_type is sent as its GetHashCode value, the
        /// enum's numeric code, alongside master_id.
        /// </summary>
        internal static CMRIUDFInfo Display_UDF(APIExtendedData apiData, ZENDAFENMenuMaster master_type, int master_id)
        {
            string miscErr = string.Empty;
            DataSet ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_UDF, out miscErr,
                new QueryParamML(ParamTypeML.Int, master_type.GetHashCode()),
                new QueryParamML(ParamTypeML.Int, master_id)
                );
            // The error text in miscErr is dropped here without logging; only the null return
            // signals the failure.
            if (!string.IsNullOrWhiteSpace(miscErr))
            {
                return null;
            }
            if (ABConvert.IsEmptyDataSet(ds))
            {
                return null;
            }
            CMRIUDFInfo udf = new CMRIUDFInfo();
            // Only the first row of the first table is read, so any further rows for the same
            // master are ignored.
            DataRow row = ds.Tables[0].Rows[0];
            udf.udf_value_1 = ABConvert.ToString(row["udf_value_1"]);
            udf.udf_value_2 = ABConvert.ToString(row["udf_value_2"]);
            udf.udf_value_3 = ABConvert.ToString(row["udf_value_3"]);
            udf.udf_value_4 = ABConvert.ToString(row["udf_value_4"]);
            udf.udf_value_5 = ABConvert.ToString(row["udf_value_5"]);
            udf.udf_value_6 = ABConvert.ToString(row["udf_value_6"]);
            udf.udf_value_7 = ABConvert.ToString(row["udf_value_7"]);
            udf.udf_value_8 = ABConvert.ToString(row["udf_value_8"]);
            udf.udf_value_9 = ABConvert.ToString(row["udf_value_9"]);
            udf.udf_value_10 = ABConvert.ToString(row["udf_value_10"]);
            return udf;
        }
        /// <summary>
        /// Sends one SaveUDF command whose parameters are the current timestamp, the master type
        /// code, master_id and the ten values, in that fixed order. The order must match the
        /// placeholders of the SaveUDF query template. If udf is null, reading its first value
        /// throws, and the catch below turns that into an Error result.
        /// </summary>
        internal static ABServiceRetObject SaveUDF(APIExtendedData apiData, ZENDAFENMenuMaster master_type, int master_id, CMRIUDFInfo udf)
        {
            ABServiceRetObject api = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                List<SetDataInfo> setDataInfo = new List<SetDataInfo>();

                // The list holds a single command, but SetData takes a list, so this write follows
                // the same path as the multi-command saves further down.
                setDataInfo.Add(new SetDataInfo(
                    DataAccess.SetQuerySubType.SaveUDF,
                    new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.Int, master_type.GetHashCode()),
                    new QueryParamML(ParamTypeML.Int, master_id),
                    new QueryParamML(ParamTypeML.String, udf.udf_value_1),
                    new QueryParamML(ParamTypeML.String, udf.udf_value_2),
                    new QueryParamML(ParamTypeML.String, udf.udf_value_3),
                    new QueryParamML(ParamTypeML.String, udf.udf_value_4),
                    new QueryParamML(ParamTypeML.String, udf.udf_value_5),
                    new QueryParamML(ParamTypeML.String, udf.udf_value_6),
                    new QueryParamML(ParamTypeML.String, udf.udf_value_7),
                    new QueryParamML(ParamTypeML.String, udf.udf_value_8),
                    new QueryParamML(ParamTypeML.String, udf.udf_value_9),
                    new QueryParamML(ParamTypeML.String, udf.udf_value_10)
                    ));
                // The result of SetData is returned unchanged, so its return code and message
                // reach the caller directly.
                return DataAccess.SetData(apiData, setDataInfo);
            }
            catch (Exception ex)
            {
                // The exception is logged with a null apiData and then wrapped into an Error
                // result whose message starts with the method name.
                ZENDAFENLogger.LogException((APIExtendedData)null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUDF " + Environment.NewLine + ex.Message.ToString());
            }
        }
        #endregion

        #region SaveUpdate_Request

        /// <summary>
        /// Validates and saves a request, then runs the follow-up writes. new_mode true forces an
        /// insert by zeroing info.id. On an update, a change of status stamps the matching date
        /// when it is empty and, for Closed, also queues a completion-minute update. The main save
        /// and any queued statement go to the database in one SetData call. The action log, notes,
        /// assigned users and snags run only if that call returns Ok.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_Request(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENRequestInfo info)
        {
            ABServiceRetObject api = new ABServiceRetObject(APIReturnCode.Error, "Error");
            List<SetDataInfo> setDataInfo;
            int currentSetDataInfoIndex;
            bool StatusChanged;
            try
            {
                setDataInfo = new List<SetDataInfo>();
                currentSetDataInfoIndex = 0;
                // Defaults are applied and the data is cleaned before IsValid runs, so validation
                // sees the normalised values.
                info.SetDefaultValuesAndCleanData();

                // A failed validation result is returned as it is, with its own code and message.
                api = info.IsValid(master_type);
                if (api.ReturnCode != APIReturnCode.Ok)
                {
                    return api;
                }
                // Canceled always forces ClosedAndCancelled, and any status other than Canceled or
                // Closed resets the closure type to NotApplicable. Closed keeps the caller's
                // closure type but rejects NotApplicable and ClosedAndCancelled. For example,
                // status Closed with closure type NotApplicable returns InvalidData "Invalid
                // Input: closure_type".
                if (info.status.id == ZENDAFENRequestStatus.Canceled.GetHashCode())
                {
                    info.closure_type = ZENDAFENClosureType.ClosedAndCancelled;
                }
                else if (info.status.id == ZENDAFENRequestStatus.Closed.GetHashCode())
                {
                    if (info.closure_type == ZENDAFENClosureType.NotApplicable || info.closure_type == ZENDAFENClosureType.ClosedAndCancelled)
                    {
                        return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: closure_type");
                    }
                    else if (info.closure_type == ZENDAFENClosureType.ClosedAndSnag && (info.snag_description_list == null || info.snag_description_list.Count == 0))
                    {
                        return new ABServiceRetObject(APIReturnCode.InvalidData, "Snag Description cannot be left blank");
                    }
                }
                else
                {
                    info.closure_type = ZENDAFENClosureType.NotApplicable;
                }

                // StatusChanged can only become true on the update path, so a new request always
                // gets the "Request Updated" note.
                StatusChanged = false;
                if (new_mode)
                {
                    // An id of 0 marks an insert for the save query and, after the save, makes the
                    // code read back NewInsertedID.
                    info.id = 0;
                }
                else
                {
                    // Reads the stored status of the existing row. If no valid dataset comes back,
                    // no date is stamped and StatusChanged stays false, but the save below still
                    // runs.
                    DataSet dsOld = GetMiscData(apiData, "select status_pk from et_request where id = " + info.id);
                    if (!ZENDAFENValidateData.IsNotValidDataSet(dsOld))
                    {
                        if (ABConvert.ToInt32(dsOld.Tables[0].Rows[0]["status_pk"]) != info.status.id)
                        {
                            StatusChanged = true;

                            // Each listed status stamps its own date with the current time only
                            // when that date parses to DBMinimumDate, so a date sent by the caller
                            // is kept. Canceled and any status not listed here get no stamp.
                            switch ((ZENDAFENRequestStatus)info.status.id)
                            {
                                case ZENDAFENRequestStatus.Closed:
                                    if (ABConvert.ToDateTimeFromString(info.date_closed) == ABConvert.DBMinimumDate)
                                    {
                                        info.date_closed = ABConvert.ToDateTimeString(DateTime.Now);
                                    }
                                    // Closing also queues a statement that sets completion_minute
                                    // to the minutes from date_logged to the database's now(). It
                                    // is added to setDataInfo before the main save and sent in the
                                    // same SetData call.
                                    setDataInfo.Add(new SetDataInfo(
                                        DataAccess.SetQuerySubType.ExecuteMisc,
                                        new QueryParamML(ParamTypeML.ReplaceInQuery, "Update et_request " +
                                        " Set completion_minute = TimeStampDiff(minute, date_logged, now()) " +
                                        " where id = " + info.id)
                                        ));
                                    break;
                                case ZENDAFENRequestStatus.Logged:
                                    if (ABConvert.ToDateTimeFromString(info.date_logged) == ABConvert.DBMinimumDate)
                                    {
                                        info.date_logged = ABConvert.ToDateTimeString(DateTime.Now);
                                    }
                                    break;
                                case ZENDAFENRequestStatus.Acknowledged:
                                    if (ABConvert.ToDateTimeFromString(info.date_confirmed) == ABConvert.DBMinimumDate)
                                    {
                                        info.date_confirmed = ABConvert.ToDateTimeString(DateTime.Now);
                                    }
                                    break;
                                case ZENDAFENRequestStatus.Resolved:
                                    if (ABConvert.ToDateTimeFromString(info.date_resolved) == ABConvert.DBMinimumDate)
                                    {
                                        info.date_resolved = ABConvert.ToDateTimeString(DateTime.Now);
                                    }
                                    break;
                                case ZENDAFENRequestStatus.Assigned:
                                    if (ABConvert.ToDateTimeFromString(info.date_assigned) == ABConvert.DBMinimumDate)
                                    {
                                        info.date_assigned = ABConvert.ToDateTimeString(DateTime.Now);
                                    }
                                    break;
                                case ZENDAFENRequestStatus.Rejected:
                                    if (ABConvert.ToDateTimeFromString(info.date_rejected) == ABConvert.DBMinimumDate)
                                    {
                                        info.date_rejected = ABConvert.ToDateTimeString(DateTime.Now);
                                    }
                                    break;
                                case ZENDAFENRequestStatus.Arrived:
                                    if (ABConvert.ToDateTimeFromString(info.date_arrived) == ABConvert.DBMinimumDate)
                                    {
                                        info.date_arrived = ABConvert.ToDateTimeString(DateTime.Now);
                                    }
                                    break;
                            }
                        }
                    }
                }

                // Resolves the physical site and its owner from the logical site. The left outer
                // join means a logical site without a physical row still returns a row, with null
                // columns.
                DataSet dsLogical = GetMiscData(apiData, "select mst_site_logical.Site_P_PK, mst_site_physical.Owner_PK " +
                    " from mst_site_logical " +
                    " left outer join mst_site_physical on mst_site_physical.id = mst_site_logical.Site_P_PK " +
                    " where mst_site_logical.id = " + info.site_logical.id);
                // A null dataset or no rows means the logical site id does not exist, and the
                // request is not saved.
                if (dsLogical == null || dsLogical.Tables[0].Rows.Count <= 0)
                {
                    return new ABServiceRetObject(APIReturnCode.Error, "Invalid logical site id");
                }

                // These overwrite whatever physical site and owner the caller sent. A DBNull from
                // the outer join makes Convert.ToInt32 throw, and the catch turns that into an
                // Error result.
                info.site_physical.id = Convert.ToInt32(dsLogical.Tables[0].Rows[0]["Site_P_PK"]);
                info.owner.id = Convert.ToInt32(dsLogical.Tables[0].Rows[0]["Owner_PK"]);
                // A blank tt_id falls back to the NOC ticket's incident id when one is present.
                if (string.IsNullOrWhiteSpace(info.tt_id) && info.noc_ticket != null && !string.IsNullOrWhiteSpace(info.noc_ticket.incident_id))
                {
                    info.tt_id = info.noc_ticket.incident_id;
                }
                // Records where the main save sits in the list, because a Closed status change has
                // already queued one statement ahead of it. The index is 1 in that case and 0
                // otherwise, and it is used to read NewInsertedID.
                currentSetDataInfoIndex = setDataInfo.Count;
                // Parameter order must match the SaveUpdate_Request query template position by
                // position. apiData.name is recorded as the saving user, the closure type is sent
                // as its numeric code and service_impact as 1 or 0.
                setDataInfo.Add(new SetDataInfo(
                    DataAccess.SetQuerySubType.SaveUpdate_Request,
                    new QueryParamML(ParamTypeML.Int, info.id),
                    new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.Int, info.site_physical.id),
                    new QueryParamML(ParamTypeML.Int, info.site_logical.id),
                    new QueryParamML(ParamTypeML.Int, info.request_type.id),
                    new QueryParamML(ParamTypeML.Int, info.category.id),
                    new QueryParamML(ParamTypeML.Int, info.organization.id),
                    new QueryParamML(ParamTypeML.Int, info.priority.id),
                    new QueryParamML(ParamTypeML.String, info.priority.name),
                    new QueryParamML(ParamTypeML.Int, info.severity.id),
                    new QueryParamML(ParamTypeML.String, info.requested_user),
                    new QueryParamML(ParamTypeML.String, info.tt_id),
                    new QueryParamML(ParamTypeML.Int, info.owner.id),
                    new QueryParamML(ParamTypeML.Int, info.status.id),
                    new QueryParamML(ParamTypeML.String, info.description),
                    new QueryParamML(ParamTypeML.Decimal, info.sla_restoration),
                    new QueryParamML(ParamTypeML.DateTime, info.date_requested),
                    new QueryParamML(ParamTypeML.DateTime, info.date_logged),
                    new QueryParamML(ParamTypeML.DateTime, info.date_confirmed),
                    new QueryParamML(ParamTypeML.DateTime, info.date_due),
                    new QueryParamML(ParamTypeML.DateTime, info.date_resolved),
                    new QueryParamML(ParamTypeML.DateTime, info.date_closed),
                    new QueryParamML(ParamTypeML.DateTime, info.date_logged),
                    new QueryParamML(ParamTypeML.Int, info.project.id),
                    new QueryParamML(ParamTypeML.String, apiData.name),
                    new QueryParamML(ParamTypeML.Decimal, info.sla_transit),
                    new QueryParamML(ParamTypeML.Int, info.closure_type.GetHashCode()),
                    new QueryParamML(ParamTypeML.Int, info.request_description_type.id),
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
                    new QueryParamML(ParamTypeML.Int, (info.service_impact ? 1 : 0))
                    ));
                // From here on, api holds this result; the later steps do not reassign it, so the
                // caller sees the outcome of the main save.
                api = DataAccess.SetData(apiData, setDataInfo);
                if (api.ReturnCode == APIReturnCode.Ok)
                {
                    // info.id is still 0 only when the row was just inserted, so this reads the
                    // new key and exposes it through IDValue.
                    if (info.id == 0)
                    {
                        info.id = ABConvert.ToInt32(setDataInfo[currentSetDataInfoIndex].NewInsertedID);
                        api.IDValue = info.id.ToString();

                        // The NOC ticket is saved only for new requests that carry an incident id,
                        // and only after the request id is known.
                        if (info.noc_ticket != null && !string.IsNullOrWhiteSpace(info.noc_ticket.incident_id) && new_mode)
                        {
                            SaveUpdate_RequestNOCTicket(apiData, info.noc_ticket, true);
                        }
                    }
                    // The action log always records SaveRequest against the passed master_type,
                    // whether this was an insert or an update.
                    Save_ActionLog(apiData, master_type, info.id, ZENDAFENActionType.SaveRequest, "", "SaveRequest");

                    #region document notes
                    List<ZENDAFENDocumentNotes> docNotesListSave = new List<ZENDAFENDocumentNotes>();
                    if (StatusChanged)
                    {
                        // Produces text such as "Request Status Changed to Closed by" followed by
                        // the user's name, using the enum name of the new status.
                        docNotesListSave.Add(new ZENDAFENDocumentNotes("Request Status Changed to " + ((ZENDAFENRequestStatus)info.status.id).ToString() + " by " + apiData.name, "System Generated"));
                    }
                    else
                    {
                        docNotesListSave.Add(new ZENDAFENDocumentNotes("Request Updated by " + apiData.name, "System Generated"));
                    }
                    // The notes are always filed under EtRequest, whatever master_type was passed
                    // in.
                    SaveUpdate_DocumentNotes(apiData, ZENDAFENMenuMaster.EtRequest, info.id, docNotesListSave);
                    #endregion

                    #region assigned to user id
                    // A blank assigned_to_user_ids skips this block, so existing assignments stay
                    // as they are.
                    if (!string.IsNullOrWhiteSpace(info.assigned_to_user_ids))
                    {
                        // Clearing the list discards the commands already executed, so the reused
                        // list holds only the assignment commands.
                        setDataInfo.Clear();
                        setDataInfo.Add(new SetDataInfo(
                            DataAccess.SetQuerySubType.Delete_DocumentUsers,
                            new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtRequest.GetHashCode()),
                            new QueryParamML(ParamTypeML.Int, info.id)
                            ));
                        // Existing document users are deleted first, then one row is added per id.
                        // An entry that converts to 0 is skipped, so "5,0,12" yields the delete
                        // plus two inserts.
                        foreach (string user_id_str in info.assigned_to_user_ids.Split(new char[] { ',' }))
                        {
                            if (ABConvert.ToInt32(user_id_str) != 0)
                            {
                                setDataInfo.Add(new SetDataInfo(
                                    DataAccess.SetQuerySubType.SaveUpdate_DocumentUser,
                                    new QueryParamML(ParamTypeML.Int, info.id),
                                    new QueryParamML(ParamTypeML.Int, ABConvert.ToInt32(user_id_str)),
                                    new QueryParamML(ParamTypeML.Decimal, 0),
                                    new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                                    new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtRequest.GetHashCode())
                                    ));
                            }
                        }
                        // The result of this SetData is not checked, so a failure here still
                        // leaves api as Ok.
                        DataAccess.SetData(apiData, setDataInfo);
                    }
                    #endregion

                    #region save snag description
                    // Snag descriptions are saved after every successful save and receive the
                    // final status and closure type.
                    SaveSnagDescription(apiData, master_type, info.id, info.site_logical.id, info.status.id, info.closure_type, info.snag_description_list);
                    #endregion
                }
                return api;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException((APIExtendedData)null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_Request " + Environment.NewLine + ex.Message.ToString());
            }
        }

        #endregion

        #region ShortList_Master

        /// <summary>
        /// Returns a master list as JSON, optionally narrowed to one id. Each list type has its own
        /// query and column alias for the id filter, such as sc, T, S, sg or s. The four inventory
        /// variants share one query and differ only by the item type filter. Other list types use a
        /// generic query on a table name derived from the list type.
        /// </summary>
        internal static ABServiceRetObject ShortList_Master(APIExtendedData apiData, ZENDAFENMasterListType list_type, int new_id)
        {
            ABServiceRetObject api = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                string miscErr = string.Empty;
                // The fragment always starts with " and", so each query template must already
                // contain a WHERE clause for it to extend.
                string subquery = "";
                DataSet ds = null;
                switch (list_type)
                {
                    case ZENDAFENMasterListType.fltRequestDescriptionType:
                        // A new_id of 0 means no id filter, and the full list is returned.
                        if (new_id != 0)
                        {
                            subquery += " and sc.id = " + new_id;
                        }
                        ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.ShortList_RequestSubCategory, out miscErr,
                            new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                        break;
                    case ZENDAFENMasterListType.fltWorkOrderTemplate:
                        if (new_id != 0)
                        {
                            subquery += " and id = " + new_id;
                        }
                        ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.ShortList_WorkOrderTemplate, out miscErr,
                            new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                        break;
                    case ZENDAFENMasterListType.fltWorkOrderInstruction:
                        if (new_id != 0)
                        {
                            subquery += " and id = " + new_id;
                        }
                        ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.ShortList_WorkOrderInstruction, out miscErr,
                            new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                        break;
                    case ZENDAFENMasterListType.fltRequestPriority:
                        if (new_id != 0)
                        {
                            subquery += " and id = " + new_id;
                        }
                        ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.ShortList_RequestPriority, out miscErr,
                            new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                        break;
                    case ZENDAFENMasterListType.fltInventoryItemConsumable:
                        if (new_id != 0)
                        {
                            subquery += " and id = " + new_id;
                        }
                        // For example, new_id 7 gives " and id = 7 and mst_inv_item.IMM_Type_FK =
                        // " followed by the Consumable code.
                        subquery += " and mst_inv_item.IMM_Type_FK = " + ZENDAFENItemType.Consumable.GetHashCode();
                        ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.ShortList_InventoryItem, out miscErr,
                            new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                        break;
                    case ZENDAFENMasterListType.fltInventoryItemItem:
                        if (new_id != 0)
                        {
                            subquery += " and id = " + new_id;
                        }
                        subquery += " and mst_inv_item.IMM_Type_FK = " + ZENDAFENItemType.Item.GetHashCode();
                        ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.ShortList_InventoryItem, out miscErr,
                            new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                        break;
                    case ZENDAFENMasterListType.fltInventoryItemPart:
                        if (new_id != 0)
                        {
                            subquery += " and id = " + new_id;
                        }
                        subquery += " and mst_inv_item.IMM_Type_FK = " + ZENDAFENItemType.Part.GetHashCode();
                        ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.ShortList_InventoryItem, out miscErr,
                            new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                        break;
                    case ZENDAFENMasterListType.fltInventoryItemTool:
                        if (new_id != 0)
                        {
                            subquery += " and id = " + new_id;
                        }
                        subquery += " and mst_inv_item.IMM_Type_FK = " + ZENDAFENItemType.Tool.GetHashCode();
                        ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.ShortList_InventoryItem, out miscErr,
                            new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                        break;
                    case ZENDAFENMasterListType.fltWarehousesVehicle:
                        if (new_id != 0)
                        {
                            subquery += " and id = " + new_id;
                        }
                        ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.ShortList_WarehousesVehicle, out miscErr,
                            new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                        break;
                    case ZENDAFENMasterListType.fltFLMTemplate:
                        if (new_id != 0)
                        {
                            subquery += " and T.id = " + new_id;
                        }
                        ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.ShortList_FLMTemplate, out miscErr,
                            new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                        break;
                    case ZENDAFENMasterListType.fltSurveyTemplate:
                        if (new_id != 0)
                        {
                            subquery += " and S.id = " + new_id;
                        }
                        ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.ShortList_SurveyTemplate, out miscErr,
                            new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                        break;
                    case ZENDAFENMasterListType.fltAssetSubGroup:
                        if (new_id != 0)
                        {
                            subquery += " and sg.id = " + new_id;
                        }
                        ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.ShortList_AssetSubGroup, out miscErr,
                            new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                        break;
                    case ZENDAFENMasterListType.fltSnagPriority:
                        if (new_id != 0)
                        {
                            subquery += " and s.id = " + new_id;
                        }
                        ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.ShortList_SnagPriority, out miscErr,
                            new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                        break;
                    default:
                        if (new_id != 0)
                        {
                            subquery += " and id = " + new_id;
                        }
                        // The list type is mapped to a menu master and then to a table name; an
                        // empty name ends the call with an Error result.
                        string table_name = ABConvert.GetTableName(ABConvert.ToMenuMaster(list_type));
                        if (string.IsNullOrWhiteSpace(table_name))
                        {
                            return new ABServiceRetObject(APIReturnCode.Error, "Invalid master_type");
                        }
                        // Physical sites and work orders also exclude rows that mst_user_rights
                        // bars for the current user, by site owner or by project.
                        if (list_type == ZENDAFENMasterListType.fltSitePhysical)
                        {
                            subquery += " and mst_site_physical.Owner_PK not in (select master_id from mst_user_rights where right_type = " + ZENDAFENUserRightType.DisallowSiteOwner.GetHashCode() + " and user_id = " + apiData.user_id + ") ";
                        }
                        else if (list_type == ZENDAFENMasterListType.fltWorkOrderNo)
                        {
                            subquery += " and et_work_order.Project_PK not in (select master_id from mst_user_rights where right_type = " + ZENDAFENUserRightType.DisallowProjects.GetHashCode() + " and user_id = " + apiData.user_id + ") ";
                        }
                        // The generic template takes two replacements in order: first the table
                        // name, then the filter fragment.
                        ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.ShortList_Master, out miscErr,
                            new QueryParamML(ParamTypeML.ReplaceInQuery, table_name),
                            new QueryParamML(ParamTypeML.ReplaceInQuery, subquery)
                        );
                        break;
                }
                // A query error is passed back as the message of an Error result.
                if (!string.IsNullOrWhiteSpace(miscErr))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, miscErr);
                }
                // An empty result is Ok with no JsonDataTable set, so callers treat a missing
                // table as an empty list.
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    return new ABServiceRetObject(APIReturnCode.Ok, "");
                }
                // Only the first table of the result is serialised.
                api.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);
                api.ReturnCode = APIReturnCode.Ok;
                api.Message = "";
                return api;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException((APIExtendedData)null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: ShortList_Master" + Environment.NewLine + ex.Message.ToString());
            }
        }

        #endregion

        #region GetDocumentPrintData

        /// <summary>
        /// Checks the inputs, then runs the print query for the given type. For work orders it also
        /// appends related tables, and it returns the whole DataSet as JSON together with its
        /// schema.
        /// </summary>
        internal static ABServiceRetObject GetDocumentPrintData(ZENDAFENPrintType print_type, string voucher_ids)
        {
            ABServiceRetObject api = new ABServiceRetObject(APIReturnCode.Error, "Error");
            if (print_type == ZENDAFENPrintType.None)
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: print_type");
            }
            if (string.IsNullOrWhiteSpace(voucher_ids))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: voucher_ids");
            }
            List<string> voucherIdList = new List<string>();
            // Each entry is trimmed and kept only if int.TryParse accepts it, then rejoined. For
            // example, " 12, abc,7" becomes "12,7", so only integer text goes into the
            // ReplaceInQuery parameter.
            foreach (string voucher_id_str in voucher_ids.Split(new char[] { ',' }))
            {
                int voucher_id;
                if (int.TryParse(voucher_id_str.Trim(), out voucher_id))
                {
                    voucherIdList.Add(voucher_id.ToString());
                }
            }
            // If no entry parses, the call fails here before any data access.
            if (voucherIdList.Count == 0)
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: voucher_ids");
            }
            voucher_ids = string.Join(",", voucherIdList);
            try
            {
                // The extended data is built from api; if it comes back null, api is returned as
                // it stands.
                APIExtendedData apiData = APIExtendedData.GetExtendedData(api, false);
                if (apiData == null)
                {
                    return api;
                }
                // Only WorkOrder and Request map to a print query; any other type leaves the
                // subtype as None.
                DataAccess.GetQuerySubType querySubType = DataAccess.GetQuerySubType.None;
                switch (print_type)
                {
                    case ZENDAFENPrintType.WorkOrder:
                        querySubType = DataAccess.GetQuerySubType.PrintDocument_WorkOrder;
                        break;
                    case ZENDAFENPrintType.Request:
                        querySubType = DataAccess.GetQuerySubType.PrintDocument_Request;
                        break;
                }
                string miscErr = string.Empty;
                DataSet ds = DataAccess.GetData(apiData, querySubType, out miscErr,
                    new QueryParamML(ParamTypeML.ReplaceInQuery, voucher_ids)
                );
                if (!string.IsNullOrWhiteSpace(miscErr))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, miscErr);
                }
                // Naming the first table MainData lets later consumers address it by name, next to
                // the tables appended below.
                ds.Tables[0].TableName = "MainData";
                // AddAdditionalData adds tables to ds in place, and its failure result is passed
                // back unchanged.
                ABServiceRetObject apiAdd = AddAdditionalData(apiData, ds, querySubType, voucher_ids);
                if (apiAdd.ReturnCode != APIReturnCode.Ok)
                {
                    return apiAdd;
                }
                // The schema is written alongside the JSON, and GetDocumentPrint rebuilds a
                // DataSet from this JsonDataTable.
                api.WriteDatasetSchema(ds);
                api.JsonDataTable = ABConvert.ClassToJson(ds);
                api.Message = "";
                api.ReturnCode = APIReturnCode.Ok;
                return api;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException((APIExtendedData)null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetDocumentPrintData" + Environment.NewLine + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Adds tables to ds in place, and only for work-order prints. It runs the Notes, STC, Task
        /// and User queries in that order and appends a copy of each first table. Copy is needed
        /// because a DataTable that belongs to one DataSet cannot be added to another. It stops at
        /// the first error, leaving any tables already added in ds, and other print types return Ok
        /// without changes.
        /// </summary>
        private static ABServiceRetObject AddAdditionalData(APIExtendedData apiData, DataSet ds, DataAccess.GetQuerySubType querySubType, string voucher_ids)
        {
            DataSet ds2 = null;
            string miscErr = string.Empty;
            if (querySubType == DataAccess.GetQuerySubType.PrintDocument_WorkOrder)
            {
                ds2 = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.PrintDocument_WorkOrderNotes, out miscErr,
                    new QueryParamML(ParamTypeML.ReplaceInQuery, voucher_ids)
                );
                if (!string.IsNullOrWhiteSpace(miscErr))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, miscErr);
                }
                ds.Tables.Add(ds2.Tables[0].Copy());
                // The table just added is always last, so it is named through Count - 1.
                ds.Tables[ds.Tables.Count - 1].TableName = "Notes";

                ds2 = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.PrintDocument_WorkOrderSTC, out miscErr,
                    new QueryParamML(ParamTypeML.ReplaceInQuery, voucher_ids)
                );
                if (!string.IsNullOrWhiteSpace(miscErr))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, miscErr);
                }
                ds.Tables.Add(ds2.Tables[0].Copy());
                ds.Tables[ds.Tables.Count - 1].TableName = "STC";

                ds2 = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.PrintDocument_WorkOrderTask, out miscErr,
                    new QueryParamML(ParamTypeML.ReplaceInQuery, voucher_ids)
                );
                if (!string.IsNullOrWhiteSpace(miscErr))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, miscErr);
                }
                ds.Tables.Add(ds2.Tables[0].Copy());
                ds.Tables[ds.Tables.Count - 1].TableName = "Task";

                ds2 = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.PrintDocument_WorkOrderUser, out miscErr,
                    new QueryParamML(ParamTypeML.ReplaceInQuery, voucher_ids)
                );
                if (!string.IsNullOrWhiteSpace(miscErr))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, miscErr);
                }
                ds.Tables.Add(ds2.Tables[0].Copy());
                ds.Tables[ds.Tables.Count - 1].TableName = "User";
            }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
        #endregion

        #region GetDocumentPrint
        /// <summary>
        /// Builds a PDF from the .repx layout named after the print type and the data from
        /// GetDocumentPrintData. It returns the file bytes, the PDF path and the MainData table as
        /// JSON.
        /// </summary>
        internal static ABServiceRetObject GetDocumentPrint(ZENDAFENPrintType print_type, string voucher_ids, int copies)
        {
            if (string.IsNullOrWhiteSpace(voucher_ids))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input : voucher_id");
            }
            // copies 0 becomes 1; a negative value leaves the loop below unrun, so an empty report
            // is exported.
            if (copies == 0)
            {
                copies = 1;
            }
            // The Guid makes the output name unique per call, for example WorkOrder_ followed by a
            // new Guid.
            string FileName = print_type.ToString() + "_" + Guid.NewGuid().ToString();
            // The layout must exist as <print type>.repx in the blank-format directory; the PDF
            // goes into the link directory.
            string filePath = ZENDAFENUtility.GetServiceExecutionDirectory(ZENDAFENFilePath.docBlankFormat) + "\\" + print_type.ToString() + ".repx";
            string filePathLinked = ZENDAFENUtility.GetServiceExecutionDirectory(ZENDAFENFilePath.docLink) + "\\" + FileName + ".pdf";

            // The layout is checked before any data is queried, so a missing file costs no
            // database work.
            if (!File.Exists(filePath))
            {
                return new ABServiceRetObject(APIReturnCode.Error, "File format not exist on " + filePath);
            }
            ABServiceRetObject api = new ABServiceRetObject(APIReturnCode.Error, "Error");

            //get data
            api = GetDocumentPrintData(print_type, voucher_ids);
            // Any failure from the data step is reported as DataNotExist, and its original message
            // is dropped.
            if (api.ReturnCode != APIReturnCode.Ok)
            {
                return new ABServiceRetObject(APIReturnCode.DataNotExist, "No record found to create file.");
            }

            //create document
            DevExpress.XtraReports.UI.XtraReport xrReport = new DevExpress.XtraReports.UI.XtraReport();
            // The DataSet is rebuilt from the JSON that GetDocumentPrintData produced, including
            // the MainData table and any tables added for work orders.
            DataSet ds = ABConvert.JsonToClass(typeof(DataSet), api.JsonDataTable) as DataSet;

            // Each copy loads the layout fresh from file, binds the same DataSet and renders on
            // its own. If the layout defines an ABCopy parameter, it gets the 1-based copy number,
            // so copy 2 of 3 sees 2.
            for (int loopCount = 1; loopCount <= copies; loopCount++)
            {
                DevExpress.XtraReports.UI.XtraReport xrReport_copy = new DevExpress.XtraReports.UI.XtraReport();
                xrReport_copy.BeginUpdate();
                xrReport_copy = DevExpress.XtraReports.UI.XtraReport.FromFile(filePath, true);
                xrReport_copy.DataSource = ds;
                DevExpress.XtraReports.Parameters.Parameter _copyNo = xrReport_copy.Parameters["ABCopy"];
                if (_copyNo != null)
                {
                    _copyNo.Value = loopCount;
                }
                xrReport_copy.CreateDocument();
                xrReport_copy.EndUpdate();
                // If adding a copy's pages throws, the exception is swallowed and that copy is
                // left out of the PDF.
                try
                {
                    xrReport.Pages.AddRange(xrReport_copy.Pages);
                }
                catch (Exception)
                {
                }
            }
            // The combined pages are exported to the Guid-named PDF path.
            xrReport.ExportToPdf(filePathLinked);

            bool FileSizeExceeded = false;
            // The PDF is read back as bytes up to MaxArrayLength. If the file is larger, a
            // FileSizeExceeded result is returned and the file stays on disk.
            api.DocumentFile = ABConvert.FileToByteArray(filePathLinked,
                ABConvert.MaxArrayLength,
                out FileSizeExceeded);
            if (FileSizeExceeded)
            {
                return new ABServiceRetObject(APIReturnCode.FileSizeExceeded, "PDF File Size Exceeded");
            }
            // The path to the PDF is returned in JsonDataTableExtn, and JsonDataTable is replaced
            // by the MainData table alone.
            api.JsonDataTableExtn = filePathLinked;
            api.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);
            api.Message = "";
            api.ReturnCode = APIReturnCode.Ok;
            return api;
        }

        #endregion
    }
}
