/*
 * Reads and writes document-related records through DataAccess and turns the result rows into info
 * objects. Saving a country master cleans and validates the record, checks that its name is
 * unique, sends one parameterised write and returns the new or existing id. Each child-record
 * loader comes as a pair. One overload runs a query for a single document, given by vtype and vid.
 * The DataSet overload filters that table by vid and maps each row, so the same mapper serves one
 * document or a batch. Get_WorkOrderListForUser uses this split: it fetches notes, tasks, items,
 * assets, surveys, users and attachments for all matching work orders with one query each, then
 * gives each work order its own slice.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace ZENDAFEN
{
    internal static partial class FCMRIDataService
    {
        /// <summary>
        /// Saves a country master record as new or as an update and reports the saved id in
        /// IDValue. The steps run in a fixed order. Cleaning comes before validation so IsValid
        /// sees the default values. Validation and the uniqueness lookup both come before the
        /// write, so a rejected record never reaches SetData.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_CountryMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENCountryMasterInfo info)
        {
            // This is only a starting value; every path returns the validation result, a
            // uniqueness error, the SetData result or an exception result.
            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                // The list holds exactly one entry, and after the save its entry at position 0 is
                // read back for the new id.
                List<SetDataInfo> setDataInfoList = new List<SetDataInfo>();

                //1 Set Default Values
                info.SetDefaultValuesAndCleanData();

                //2 Validate Data
                retObj = info.IsValid(master_type);
                // Any non-Ok result from IsValid goes back to the caller unchanged, with its own
                // code and message.
                if (retObj.ReturnCode != APIReturnCode.Ok)
                {
                    return retObj;
                }

                // Forcing id to 0 sends the record as an insert, even if the caller passed an old
                // id with new_mode set. It also makes the id step after the save read the newly
                // inserted id.
                if (new_mode == true)
                {
                    info.id = 0;
                }

                // The current id is passed along with the name. A clash returns InvalidData before
                // anything is written.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name) == true)
                {
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique");
                }

                // The parameters carry no names, so their position is the only thing that ties
                // them to the SaveUpdate_CountryMaster query; adding or reordering one must follow
                // that query's order. inactive is sent as 1 or 0, and the timestamp is the local
                // time of the call.
                setDataInfoList.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_CountryMaster,
                                new QueryParamML[]
                                {
                                new QueryParamML(ParamTypeML.Int, info.id),
                                new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                                new QueryParamML(ParamTypeML.String, info.name),
                                new QueryParamML(ParamTypeML.String, info.short_name),
                                new QueryParamML(ParamTypeML.Int, (info.inactive == true) ? 1 : 0),
                                new QueryParamML(ParamTypeML.String, info.location_info),
                                new QueryParamML(ParamTypeML.String, info.contact_info),
                                }));

                //6 Save Data
                retObj = DataAccess.SetData(apiData, setDataInfoList);

                // The id is filled in only on success; a failed SetData result is returned as is,
                // without IDValue.
                if (retObj.ReturnCode == APIReturnCode.Ok)
                {
                    // id is 0 only for inserts, so the key is read back from NewInsertedID of the
                    // SetDataInfo passed to SetData. For example, a new country saved as row 42
                    // gives info.id 42 and IDValue "42", while an update of id 7 keeps 7.
                    if (info.id == 0)
                    {
                        info.id = ABConvert.ToInt32(setDataInfoList[0].NewInsertedID);
                    }
                    retObj.IDValue = info.id.ToString();
                }
                return retObj;
            }
            catch (Exception ex)
            {
                // Any exception is logged and turned into an Error result whose message names the
                // method and gives the exception text, so callers get a result object instead of
                // an exception.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_CountryMaster " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Loads the notes of one document; vtype picks the document kind and vid the document. An
        /// error message or an empty DataSet gives null; otherwise the DataSet overload maps the
        /// rows.
        /// </summary>
        internal static List<ZENDAFENDocumentNotes> GetDocumentNotes(APIExtendedData apiData, ZENDAFENMenuMaster vtype, int vid)
        {
            string errorMessage = string.Empty;
            // The ReplaceInQuery parameter carries an extra condition fragment, here limiting rows
            // to one vid; the batch loader passes a subquery in this same slot.
            DataSet ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_DocumentNotes, out errorMessage, new QueryParamML[]
            {
                new QueryParamML(ParamTypeML.Int, vtype.GetHashCode()),
                new QueryParamML(ParamTypeML.ReplaceInQuery, " And vid = "+vid)
            });

            if (string.IsNullOrWhiteSpace(errorMessage) == false || ABConvert.IsEmptyDataSet(ds) == true)
            {
                return null;
            }
            return GetDocumentNotes(ds, vid);
        }

        /// <summary>
        /// Maps the note rows of one document from a DataSet that may hold notes of many documents,
        /// as in the work order batch. Validity is checked with
        /// ZENDAFENValidateData.IsNotValidDataSet, while the other mappers use
        /// ABConvert.IsEmptyDataSet. When no row matches, the result is null rather than an empty
        /// list.
        /// </summary>
        internal static List<ZENDAFENDocumentNotes> GetDocumentNotes(DataSet dsNotes, int vid)
        {
            if (ZENDAFENValidateData.IsNotValidDataSet(dsNotes) == true)
            {
                return null;
            }

            // DataTable.Select takes a filter expression, so the first table needs a vid column;
            // with vid 15 the filter becomes "vid = 15" and returns only that document's rows.
            DataRow[] rows = dsNotes.Tables[0].Select("vid = " + vid);
            if (ABConvert.IsEmptyDataRowArray(rows) == true)
            {
                return null;
            }
            List<ZENDAFENDocumentNotes> list = new List<ZENDAFENDocumentNotes>();
            // Latitude and longitude are kept as doubles and the insert date as a string, exactly
            // as ABConvert converts them.
            foreach (DataRow dr in rows)
            {
                ZENDAFENDocumentNotes info = new ZENDAFENDocumentNotes();
                info.description = ABConvert.ToString(dr["Note_Description"]);
                info.latitude = ABConvert.ToDouble(dr["Note_Latitude"]);
                info.longitude = ABConvert.ToDouble(dr["Note_Longitude"]);
                info.note = ABConvert.ToString(dr["note"]);
                info.Note_Type = ABConvert.ToString(dr["Note_Type"]);
                info.SLA_Start = ABConvert.ToString(dr["SLA_Start"]);
                info.SLA_Stop = ABConvert.ToString(dr["SLA_Stop"]);
                info.user_name = ABConvert.ToString(dr["inserted_user_displayname"]);
                info.insert_date = ABConvert.ToString(dr["inserted_date"]);
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// Loads the tasks of one document in the same way as the notes loader; the condition names
        /// the task table by the alias t.
        /// </summary>
        internal static List<ZENDAFENDocumentTask> GetDocumentTask(APIExtendedData apiData, ZENDAFENMenuMaster vtype, int vid)
        {
            string errorMessage = string.Empty;
            DataSet ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_DocumentTask, out errorMessage, new QueryParamML[]
            {
                new QueryParamML(ParamTypeML.Int, vtype.GetHashCode()),
                new QueryParamML(ParamTypeML.ReplaceInQuery, " And t.vid = "+vid)
            });

            if (string.IsNullOrWhiteSpace(errorMessage) == false || ABConvert.IsEmptyDataSet(ds) == true)
            {
                return null;
            }
            return GetDocumentTask(ds, vid);
        }

        /// <summary>
        /// Maps the task rows of one vid, including the completing user, asset, deliverable,
        /// action, survey type and approval details. It returns null for an empty DataSet or when
        /// no row has this vid.
        /// </summary>
        internal static List<ZENDAFENDocumentTask> GetDocumentTask(DataSet ds, int vid)
        {
            if (ABConvert.IsEmptyDataSet(ds) == true)
            {
                return null;
            }

            DataRow[] rows = ds.Tables[0].Select("vid = " + vid);
            if (ABConvert.IsEmptyDataRowArray(rows) == true)
            {
                return null;
            }
            List<ZENDAFENDocumentTask> list = new List<ZENDAFENDocumentTask>();
            foreach (DataRow dr in rows)
            {
                ZENDAFENDocumentTask info = new ZENDAFENDocumentTask();
                info.id = ABConvert.ToInt32(dr["id"]);
                info.instruction = ABConvert.ToString(dr["instruction"]);
                // completed is true only when the column converts to exactly 1; 0, 2 or any other
                // value reads as false.
                info.completed = ABConvert.ToInt32(dr["completed"]) == 1;
                info.response_text = ABConvert.ToString(dr["response_text"]);
                info.response_selection = ABConvert.ToString(dr["response_selection"]);
                info.code = ABConvert.ToString(dr["code"]);
                info.task_order = ABConvert.ToInt32(dr["taskorder"]);
                info.version = ABConvert.ToString(dr["version"]);
                // The raw value is first made a DateTime and then formatted, so the string follows
                // ABConvert's date-time format.
                info.completed_timedate = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["completed_timedate"]));
                info.completed_user.SetValue(ABConvert.ToInt32(dr["completed_user_PK"]), ABConvert.ToString(dr["completed_user"]));
                // name keeps the raw type text, and id is derived from that text below.
                info.type.name = ABConvert.ToString(dr["type"]);
                // The type id comes from a case-insensitive search of the type name: "selection"
                // gives 0, otherwise "reading" gives 1, otherwise 2. Because selection is tested
                // first, "Reading Selection" gives 0, "Meter Reading" gives 1 and "Checkbox" gives
                // 2.
                if (ABConvert.ToString(dr["type"]).ToUpper().Contains("selection".ToUpper()))
                {
                    info.type.id = 0;
                }
                else if (ABConvert.ToString(dr["type"]).ToUpper().Contains("reading".ToUpper()))
                {
                    info.type.id = 1;
                }
                else
                {
                    info.type.id = 2;
                }
                info.meter_reading = ABConvert.ToDouble(dr["meter_reading"]);
                info.asset.SetValue(ABConvert.ToInt32(dr["asset_pk"]), ABConvert.ToString(dr["asset_name"]));
                info.asset_type = ABConvert.ToString(dr["asset_type"]);
                info.project_deliverable.SetValue(ABConvert.ToInt32(dr["PD_PK"]), ABConvert.ToString(dr["PD_Description"]));
                info.task_comment = ABConvert.ToString(dr["task_comment"]);
                info.task_action.SetValue(ABConvert.ToInt32(dr["FK_task_action_PK"]), ABConvert.ToString(dr["task_action_name"]));
                // Only the survey type id is read from the row, and its name is set empty.
                info.survey_type.SetValue(ABConvert.ToInt32(dr["survey_type_id"]), "");

                // The stored integer is cast straight to ZENDAFENApprovalStatus; the remark, time
                // and approver fill the rest of approval_info.
                info.approval_info.approval_status = (ZENDAFENApprovalStatus)ABConvert.ToInt32(dr["approval_status"]);
                info.approval_info.approval_remark = ABConvert.ToString(dr["approval_remark"]);
                info.approval_info.approval_datetime = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["approval_datetime"]));
                info.approval_info.approved_by.SetValue(ABConvert.ToInt32(dr["approved_by_id"]), ABConvert.ToString(dr["approved_by_name"]));

                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// Loads the STC rows of one document. An item_type of 0 means any type, and any other
        /// value adds a filter on IMM_Type_FK. For example, vid 12 with item_type 3 gives " And
        /// stc.vid = 12 and stc.IMM_Type_FK = 3", while item_type 0 gives only " And stc.vid = 12".
        /// </summary>
        internal static List<ZENDAFENDocumentSTC> GetDocumentSTC(APIExtendedData apiData, ZENDAFENMenuMaster vtype, int vid, int item_type)
        {
            string errorMessage = string.Empty;
            string extraWhere = " And stc.vid = " + vid;
            if (item_type != 0)
            {
                extraWhere += " and stc.IMM_Type_FK = " + item_type;
            }
            DataSet ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_DocumentSTC, out errorMessage, new QueryParamML[]
            {
                new QueryParamML(ParamTypeML.Int, vtype.GetHashCode()),
                new QueryParamML(ParamTypeML.ReplaceInQuery, extraWhere)
            });

            if (string.IsNullOrWhiteSpace(errorMessage) == false || ABConvert.IsEmptyDataSet(ds) == true)
            {
                return null;
            }
            // The mapper filters again by vid only; any type filter has already narrowed the rows
            // in the query.
            return GetDocumentSTC(ds, vid);
        }

        /// <summary>
        /// Loads the survey transactions of one document, using the alias s in the condition; an
        /// error or no rows gives null.
        /// </summary>
        internal static List<ZENDAFENSurveyTransactionInfo> GetDocumentSurvey(APIExtendedData apiData, ZENDAFENMenuMaster vtype, int vid)
        {
            string errorMessage = string.Empty;
            string extraWhere = " And s.vid = " + vid;
            
            DataSet ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_SurveyTransaction, out errorMessage, new QueryParamML[]
            {
                new QueryParamML(ParamTypeML.Int, vtype.GetHashCode()),
                new QueryParamML(ParamTypeML.ReplaceInQuery, extraWhere)
            });

            if (string.IsNullOrWhiteSpace(errorMessage) == false || ABConvert.IsEmptyDataSet(ds) == true)
            {
                return null;
            }
            return GetDocumentSurvey(ds, vid);
        }

        /// <summary>
        /// Maps the survey rows of one vid. Besides the fields read from the row, each survey gets
        /// its snag descriptions from Display_SnagDescription, which is called once per row, so a
        /// batch with many surveys makes that many extra calls.
        /// </summary>
        internal static List<ZENDAFENSurveyTransactionInfo> GetDocumentSurvey(DataSet ds, int vid)
        {
            if (ABConvert.IsEmptyDataSet(ds) == true)
            {
                return null;
            }

            // Surveys of other documents in a shared DataSet are left out here by their vid.
            DataRow[] rows = ds.Tables[0].Select("vid = " + vid);
            if (ABConvert.IsEmptyDataRowArray(rows) == true)
            {
                return null;
            }

            List<ZENDAFENSurveyTransactionInfo> list = new List<ZENDAFENSurveyTransactionInfo>();
            foreach (DataRow dr in rows)
            {
                ZENDAFENSurveyTransactionInfo info = new ZENDAFENSurveyTransactionInfo();
                info.id = ABConvert.ToInt32(dr["id"]);
                info.logical_site.SetValue(ABConvert.ToInt32(dr["site_l_pk"]), ABConvert.ToString(dr["site_l_name"]));
                // logical_site_ids holds the same single site key as text; for example, key 8
                // gives "8".
                info.logical_site_ids = ABConvert.ToInt32(dr["site_l_pk"]).ToString();
                info.user.SetValue(ABConvert.ToInt32(dr["user_id"]), ABConvert.ToString(dr["user_name"]));
                info.survey_template.SetValue(ABConvert.ToInt32(dr["survey_template_id"]), ABConvert.ToString(dr["survey_template_name"]));

                // These dates are formatted directly from the raw column, while approval_datetime
                // below goes through ToDateTime first.
                info.date_created = ABConvert.ToDateTimeString(dr["date_created"]);
                info.date_scheduled = ABConvert.ToDateTimeString(dr["date_Scheduled"]);
                info.date_due = ABConvert.ToDateTimeString(dr["date_due"]);
                info.date_started = ABConvert.ToDateTimeString(dr["date_started"]);
                info.date_closed = ABConvert.ToDateTimeString(dr["date_closed"]);
                // status and closure_type are cast straight from the stored integers to their
                // enums.
                info.status = (ZENDAFENSurveyStatus)ABConvert.ToInt32(dr["status"]);

                info.date_assigned = ABConvert.ToDateTimeString(dr["date_assigned"]);
                info.date_rejected = ABConvert.ToDateTimeString(dr["date_rejected"]);
                info.date_arrived = ABConvert.ToDateTimeString(dr["date_arrived"]);
                info.cancellation_reason.SetValue(ABConvert.ToInt32(dr["cancellation_reason_id"]), ABConvert.ToString(dr["cancellation_reason_name"]));
                info.cancellation_remark = ABConvert.ToString(dr["cancellation_remark"]);
                info.rejection_reason.SetValue(ABConvert.ToInt32(dr["rejection_reason_id"]), ABConvert.ToString(dr["rejection_reason_name"]));
                info.rejection_remark = ABConvert.ToString(dr["rejection_remark"]);
                info.pending_remark = ABConvert.ToString(dr["pending_remark"]);
                info.completion_code.SetValue(ABConvert.ToInt32(dr["completion_code_id"]), ABConvert.ToString(dr["completion_code_name"]));
                info.completion_remark = ABConvert.ToString(dr["completion_remark"]);
                info.closure_type = (ZENDAFENClosureType)ABConvert.ToInt32(dr["closure_type"]);

                // Snags are looked up by the survey's own id under the EtSurvey document type, not
                // by the parent vid, and null is passed for apiData.
                info.snag_description_list = Display_SnagDescription(null, ZENDAFENMenuMaster.EtSurvey, info.id);

                // The counts are read from columns of the survey row; nothing here counts child
                // rows.
                info.count_info.notes_count = ABConvert.ToInt32(dr["notes_count"]);
                info.count_info.attachment_count = ABConvert.ToInt32(dr["attachment_count"]);
                info.count_info.consumable_count = ABConvert.ToInt32(dr["consumable_count"]);
                info.count_info.part_count = ABConvert.ToInt32(dr["part_count"]);
                info.count_info.tools_count = ABConvert.ToInt32(dr["tools_count"]);
                info.count_info.item_count = ABConvert.ToInt32(dr["item_count"]);
                info.count_info.asset_count = ABConvert.ToInt32(dr["asset_count"]);
                info.count_info.task_count = ABConvert.ToInt32(dr["task_count"]);
                info.count_info.survey_count = ABConvert.ToInt32(dr["survey_count"]);
                info.count_info.user_count = ABConvert.ToInt32(dr["user_count"]);

                info.approval_info.approval_status = (ZENDAFENApprovalStatus)ABConvert.ToInt32(dr["approval_status"]);
                info.approval_info.approval_remark = ABConvert.ToString(dr["approval_remark"]);
                info.approval_info.approval_datetime = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["approval_datetime"]));
                info.approval_info.approved_by.SetValue(ABConvert.ToInt32(dr["approved_by_id"]), ABConvert.ToString(dr["approved_by_name"]));

                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// Maps the item rows of one vid into the item and type references, quantity, model and
        /// part numbers, manufacturer, applicability, scope and category. Empty input or no match
        /// gives null.
        /// </summary>
        internal static List<ZENDAFENDocumentSTC> GetDocumentSTC(DataSet ds, int vid)
        {
            if (ABConvert.IsEmptyDataSet(ds) == true)
            {
                return null;
            }

            // Rows of other documents in a batch DataSet are dropped by this filter.
            DataRow[] rows = ds.Tables[0].Select("vid = " + vid);
            if (ABConvert.IsEmptyDataRowArray(rows) == true)
            {
                return null;
            }

            List<ZENDAFENDocumentSTC> list = new List<ZENDAFENDocumentSTC>();
            foreach (DataRow dr in rows)
            {
                ZENDAFENDocumentSTC info = new ZENDAFENDocumentSTC();
                info.item.SetValue(ABConvert.ToInt32(dr["IMM_PK"]), ABConvert.ToString(dr["ItemName"]));
                info.item_type.SetValue(ABConvert.ToInt32(dr["IMM_Type_FK"]), ABConvert.ToString(dr["IMM_Type_name"]));
                info.qty = ABConvert.ToDouble(dr["qty"]);
                info.item_model_no = ABConvert.ToString(dr["IMM_Model_Number"]);
                info.item_part_no = ABConvert.ToString(dr["IMM_Part_Number"]);
                info.Manufacturer = ABConvert.ToString(dr["manufacturer"]);
                info.Applicability = ABConvert.ToString(dr["IMM_Applicability"]);
                info.Scope = ABConvert.ToString(dr["IMM_Scope"]);
                info.Category.SetValue(ABConvert.ToInt32(dr["catId"]), ABConvert.ToString(dr["catagory"]));
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// Builds the open work orders either for one user (is_user true, master_id a user id) or
        /// for one logical site (is_user false, master_id a site key), and returns them as JSON in
        /// JsonDataTable. The main query gets the short whereQuery. The child queries share
        /// joinQuery, a subquery of matching work order ids, so each kind of child record takes one
        /// query in total rather than one per work order.
        /// </summary>
        internal static ABServiceRetObject Get_WorkOrderListForUser(APIExtendedData apiData, bool is_user, int master_id)
        {
            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                string errorMessage = string.Empty;
                string joinQuery = "";
                string whereQuery= "";

                // For a user, joinQuery picks work orders linked to that user through
                // et_document_users under the work order vtype, leaving out the Closed and
                // Rejected statuses. A null status counts as 0 through ifnull, so such work orders
                // stay in.
                if (is_user == true)
                {
                    whereQuery = " And mst_users.id = " + master_id;
                    joinQuery = " select wo.id from  et_work_order wo " +
                        " left outer join et_document_users on (et_document_users.vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() +
                        " and et_document_users.vid = wo.id) " +
                        " where wo.vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() +
                        " And ifnull(wo.wo_status_pk,0) not in (" + ZENDAFENWorkOrderStatus.Closed.GetHashCode() + ", " + ZENDAFENWorkOrderStatus.Rejected.GetHashCode() +
                        ") And et_document_users.User_id = " + master_id;
                }
                else
                {
                    // For a site, no user join is needed; the subquery takes work orders whose
                    // Site_L_PK equals master_id, again leaving out Closed and Rejected ones.
                    whereQuery = " and wo.Site_L_PK = "+ master_id;
                    joinQuery = " select wo.id from  et_work_order wo " +
                       " where wo.vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() +
                       " And ifnull(wo.wo_status_pk,0) not in (" + ZENDAFENWorkOrderStatus.Closed.GetHashCode() + ", " + ZENDAFENWorkOrderStatus.Rejected.GetHashCode() + 
                       ") And wo.Site_L_PK = "+ master_id;
                }

                DataSet dsWO = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Get_WorkOrderForUser, out errorMessage, new QueryParamML[]
                { new QueryParamML(ParamTypeML.ReplaceInQuery,whereQuery) });

                // An error from the main query stops the method. An empty result counts as
                // success, with an empty message and no JsonDataTable set.
                if (string.IsNullOrWhiteSpace(errorMessage) == false)
                {
                    return new ABServiceRetObject(APIReturnCode.Error, errorMessage);
                }
                if (ABConvert.IsEmptyDataSet(dsWO) == true)
                {
                    return new ABServiceRetObject(APIReturnCode.Ok, "");
                }

                // Each child query wraps joinQuery in an In condition on its own vid column (vid,
                // t.vid, stc.vid, ast.vid, s.vid, u.vid, document_id). For example, if the
                // subquery yields 5 and 9, dsNotes holds the notes of both, and the mapping below
                // gives work order 5 only its own rows.
                DataSet dsNotes = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_DocumentNotes, out errorMessage, new QueryParamML[]
                {
                    new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()),
                    new QueryParamML(ParamTypeML.ReplaceInQuery," And vid In (" + joinQuery + ") ")
                });

                DataSet dsTask = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_DocumentTask, out errorMessage, new QueryParamML[]
                {
                   new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()),
                    new QueryParamML(ParamTypeML.ReplaceInQuery," And t.vid In (" + joinQuery + ") ")
                });

                // This query has no item type filter, so items of every type come together in
                // STCList.
                DataSet dsConsumableAndPart = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_DocumentSTC, out errorMessage, new QueryParamML[]
                {
                     new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()),
                    new QueryParamML(ParamTypeML.ReplaceInQuery," And stc.vid In (" + joinQuery + ") ")
                });

                DataSet dsAsset = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_DocumentAsset, out errorMessage, new QueryParamML[]
                {
                    new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()),
                    new QueryParamML(ParamTypeML.ReplaceInQuery," And ast.vid In (" + joinQuery + ") ")
                });

                DataSet dsSurvey = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_SurveyTransaction, out errorMessage, new QueryParamML[]
                {
                    new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()),
                    new QueryParamML(ParamTypeML.ReplaceInQuery," And s.vid In (" + joinQuery + ") ")
                });

                DataSet dsUsers = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_DocumentUsers, out errorMessage, new QueryParamML[]
                {
                    new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()),
                    new QueryParamML(ParamTypeML.ReplaceInQuery," And u.vid In (" + joinQuery + ") ")
                });

                DataSet dsAttachment = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_Attachment, out errorMessage, new QueryParamML[]
                {
                    new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()),
                    new QueryParamML(ParamTypeML.ReplaceInQuery," And document_id In (" + joinQuery + ") ")
                });

                // One info object is built per main-query row; the mapper calls below filter each
                // child DataSet by this id.
                List<ZENDAFENWorkOrderInfo> list = new List<ZENDAFENWorkOrderInfo>();
                foreach (DataRow dr in dsWO.Tables[0].Rows)
                {
                    ZENDAFENWorkOrderInfo info = new ZENDAFENWorkOrderInfo();
                    info.id = ABConvert.ToInt32(dr["id"]);

                    info.request.SetValue(ABConvert.ToInt32(dr["Request_PK"]), ABConvert.ToString(dr["Request_Name"]));
                    info.company.SetValue(ABConvert.ToInt32(dr["Company_PK"]), ABConvert.ToString(dr["Company_Name"]));
                    info.department.SetValue(ABConvert.ToInt32(dr["Department_PK"]), ABConvert.ToString(dr["Department_Name"]));
                    info.sub_department.SetValue(ABConvert.ToInt32(dr["Sub_Department_PK"]), ABConvert.ToString(dr["Sub_Department_Name"]));
                    info.site_info.site_physical.SetValue(ABConvert.ToInt32(dr["Site_PK"]), ABConvert.ToString(dr["Site_Name"]));
                    info.site_info.site_logical.SetValue(ABConvert.ToInt32(dr["Site_L_PK"]), ABConvert.ToString(dr["Site_L_Name"]));
                    // These id strings hold this row's single site keys as raw column text.
                    info.logical_site_ids = ABConvert.ToString(dr["Site_L_PK"]);
                    info.physical_site_ids = ABConvert.ToString(dr["Site_PK"]);
                    info.category.SetValue(ABConvert.ToInt32(dr["WO_Category_pk"]), ABConvert.ToString(dr["WO_Category_name"]));
                    info.status.SetValue(ABConvert.ToInt32(dr["wo_status_pk"]), ABConvert.ToString(dr["status"]));
                    info.vno = ABConvert.ToInt32(dr["vno"]);
                    info.description = ABConvert.ToString(dr["description"]);
                    info.instructions = ABConvert.ToString(dr["instructions"]);

                    // Each date has an _End partner read from its own column, and both are
                    // formatted the same way.
                    info.Date_Created = ABConvert.ToDateTimeString(dr["Date_Created"]);
                    info.Date_Created_End = ABConvert.ToDateTimeString(dr["Date_Created_End"]);
                    
                    info.Date_Scheduled = ABConvert.ToDateTimeString(dr["Date_Scheduled"]);
                    info.Date_Scheduled_End = ABConvert.ToDateTimeString(dr["Date_Scheduled_End"]);
                    
                    info.Date_Started = ABConvert.ToDateTimeString(dr["Date_Started"]);
                    info.Date_Started_End = ABConvert.ToDateTimeString(dr["Date_Started_End"]);
                    
                    info.Date_Due = ABConvert.ToDateTimeString(dr["Date_Due"]);
                    info.Date_Due_End = ABConvert.ToDateTimeString(dr["Date_Due_End"]);
                    
                    info.Date_Closed = ABConvert.ToDateTimeString(dr["Date_Closed"]);
                    info.Date_Closed_End = ABConvert.ToDateTimeString(dr["Date_Closed_End"]);
                    
                    info.tag = ABConvert.ToString(dr["tag"]);
                    info.duration_default = ABConvert.ToInt32(dr["duration_default"]);
                    info.project.SetValue(ABConvert.ToInt32(dr["Project_PK"]), ABConvert.ToString(dr["Project_Name"]));
                    info.pd.SetValue(ABConvert.ToInt32(dr["PD_PK"]), ABConvert.ToString(dr["PD_Name"]));
                    info.business_category.SetValue(ABConvert.ToInt32(dr["Business_Category_PK"]), ABConvert.ToString(dr["Business_Category_Name"]));

                    info.discarded_template = ABConvert.ToString(dr["discarded_template"]);
                    info.frequency = ABConvert.ToInt32(dr["frequency"]);
                    // frequency_template is true only when the column is exactly 1.
                    info.frequency_template = ABConvert.ToInt32(dr["frequency_template"])==1;
                    info.filepath = ABConvert.ToString(dr["filepath"]);

                    info.date_assigned = ABConvert.ToDateTimeString(dr["date_assigned"]);
                    info.date_rejected = ABConvert.ToDateTimeString(dr["date_rejected"]);
                    info.date_arrived = ABConvert.ToDateTimeString(dr["date_arrived"]);
                    info.date_approved = ABConvert.ToDateTimeString(dr["date_approved"]);
                    info.cancellation_reason.SetValue(ABConvert.ToInt32(dr["cancellation_reason_id"]), ABConvert.ToString(dr["cancellation_reason_name"]));
                    info.cancellation_remark = ABConvert.ToString(dr["cancellation_remark"]);
                    info.rejection_reason.SetValue(ABConvert.ToInt32(dr["rejection_reason_id"]), ABConvert.ToString(dr["rejection_reason_name"]));
                    info.rejection_remark = ABConvert.ToString(dr["rejection_remark"]);
                    info.pending_remark = ABConvert.ToString(dr["pending_remark"]);
                    info.completion_code.SetValue(ABConvert.ToInt32(dr["completion_code_id"]), ABConvert.ToString(dr["completion_code_name"]));
                    info.completion_remark = ABConvert.ToString(dr["completion_remark"]);

                    // Each list is null when its child DataSet is empty or has no row for this id,
                    // so the JSON shows null rather than an empty list for such work orders.
                    info.NoteList = GetDocumentNotes(dsNotes, info.id);
                    info.TaskList = GetDocumentTask(dsTask, info.id);
                    info.STCList = GetDocumentSTC(dsConsumableAndPart, info.id);
                    info.AssetList = GetDocumentAsset(dsAsset, info.id);
                    info.SurveyList = GetDocumentSurvey(dsSurvey, info.id);
                    info.AttachmentList = List_DocumentAttachment(dsAttachment, info.id);
                    info.UserList = GetDocumentUser(dsUsers, info.id);

                    list.Add(info);
                }
                // The whole list is serialised at once, and the Ok code and empty message replace
                // the starting Error values.
                retObj.JsonDataTable = ABConvert.ClassToJson(list);
                retObj.ReturnCode = APIReturnCode.Ok;
                retObj.Message = "";
                return retObj;
            }
            catch (Exception ex)
            {
                // The exception is logged and returned as Error; the message text names
                // Get_WorkOrderForUser.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Get_WorkOrderForUser" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Loads the assets of one document. It reuses the ZENDAFENDocumentSTC shape, with item
        /// holding the asset id and name.
        /// </summary>
        internal static List<ZENDAFENDocumentSTC> GetDocumentAsset(APIExtendedData apiData, ZENDAFENMenuMaster vtype, int vid)
        {
            string errorMessage = string.Empty;
            // The condition uses the alias ast, the same alias as the batch form in
            // Get_WorkOrderListForUser.
            string extraWhere = " And ast.vid = " + vid;

            DataSet ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_DocumentAsset, out errorMessage, new QueryParamML[]
            {
                new QueryParamML(ParamTypeML.Int, vtype.GetHashCode()),
                new QueryParamML(ParamTypeML.ReplaceInQuery, extraWhere)
            });

            if (string.IsNullOrWhiteSpace(errorMessage) == false || ABConvert.IsEmptyDataSet(ds) == true)
            {
                return null;
            }
            return GetDocumentAsset(ds, vid);
        }

        /// <summary>
        /// Maps the asset rows of one vid into ZENDAFENDocumentSTC. Only the asset id and name,
        /// qty, model and part numbers and manufacturer are read. item_type, scope, applicability
        /// and category keep whatever a new object holds.
        /// </summary>
        internal static List<ZENDAFENDocumentSTC> GetDocumentAsset(DataSet ds, int vid)
        {
            if (ABConvert.IsEmptyDataSet(ds) == true)
            {
                return null;
            }

            // Assets of other work orders in a batch DataSet are dropped here by vid, and no match
            // gives null.
            DataRow[] rows = ds.Tables[0].Select("vid = " + vid);
            if (ABConvert.IsEmptyDataRowArray(rows) == true)
            {
                return null;
            }

            List<ZENDAFENDocumentSTC> list = new List<ZENDAFENDocumentSTC>();
            foreach (DataRow dr in rows)
            {
                ZENDAFENDocumentSTC info = new ZENDAFENDocumentSTC();
                info.item.SetValue(ABConvert.ToInt32(dr["asset_id"]), ABConvert.ToString(dr["asset_name"]));
                info.qty = ABConvert.ToDouble(dr["qty"]);
                info.item_model_no = ABConvert.ToString(dr["IMM_Model_Number"]);
                info.item_part_no = ABConvert.ToString(dr["IMM_Part_Number"]);
                info.Manufacturer = ABConvert.ToString(dr["manufacturer"]);
                list.Add(info);
            }
            return list;
        }
    }
}
