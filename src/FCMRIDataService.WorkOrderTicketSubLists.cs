/*
 * Reads database rows into document objects (request items, a work order's full detail, assigned
 * users, NOC ticket data, attachments) and saves notes, users, tasks and NOC tickets for a
 * document. Most readers come in pairs: the overload taking apiData runs the query and hands the
 * DataSet to the overload that filters rows by document id. Each save method builds a list of
 * SetDataInfo commands, cleaning and validating each item and skipping invalid ones, then commits
 * them with one DataAccess.SetData call. Exceptions are logged and come back as an Error result
 * rather than being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;

namespace ZENDAFEN
{
    internal static partial class FCMRIDataService
    {
        /// <summary>
        /// Builds the item lines of one request from table 0 of ds, keeping only rows whose vid
        /// equals request_id, so one DataSet holding items for many requests can serve several
        /// calls.
        /// </summary>
        internal static List<ZENDAFENDocumentSTC> GetRequestSTC(DataSet ds, int request_id)
        {
            // An empty DataSet and a DataSet with no matching rows both give null, not an empty
            // list, so callers must check for null.
            if (ABConvert.IsEmptyDataSet(ds))
            {
                return null;
            }

            // DataTable.Select filters in memory; for example, request_id 7 becomes the filter
            // "vid = 7" and returns only that request's rows, in table order.
            DataRow[] drArray = ds.Tables[0].Select("vid = " + request_id);
            if (drArray == null || drArray.Length == 0)
            {
                return null;
            }

            List<ZENDAFENDocumentSTC> item_list = new List<ZENDAFENDocumentSTC>();

            foreach (DataRow dr in drArray)
            {
                ZENDAFENDocumentSTC stc = new ZENDAFENDocumentSTC();
                // Each id/name pair from the row goes into its holder through SetValue, and the
                // same is done for item type and category below.
                stc.item.SetValue(ABConvert.ToInt32(dr["IMM_PK"]), ABConvert.ToString(dr["ItemName"]));
                stc.item_type.SetValue(ABConvert.ToInt32(dr["IMM_Type_FK"]), ABConvert.ToString(dr["IMM_Type_name"]));
                stc.qty = ABConvert.ToDouble(dr["qty"]);
                stc.item_model_no = ABConvert.ToString(dr["IMM_Model_Number"]);
                stc.item_part_no = ABConvert.ToString(dr["IMM_Part_Number"]);
                stc.Manufacturer = ABConvert.ToString(dr["manufacturer"]);
                stc.Applicability = ABConvert.ToString(dr["IMM_Applicability"]);
                stc.Scope = ABConvert.ToString(dr["IMM_Scope"]);
                stc.Category.SetValue(ABConvert.ToInt32(dr["catId"]), ABConvert.ToString(dr["catagory"]));

                item_list.Add(stc);
            }

            return item_list;
        }


        /// <summary>
        /// Loads one work order by id and returns it serialized as JSON in JsonDataTable. Only the
        /// first row of table 0 is read. Custom fields and snag descriptions come from separate
        /// calls made partway through, and master_type is passed only to the custom-field lookup.
        /// </summary>
        internal static ABServiceRetObject Display_WorkOrder(APIExtendedData apiData, ZENDAFENMenuMaster master_type, int id)
        {
            // Starts as an Error result; it is replaced on success, and every other exit returns a
            // new object of its own.
            ABServiceRetObject abret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENWorkOrderInfo info = new ZENDAFENWorkOrderInfo();

            try
            {
                string strErrorMessage = string.Empty;
                // The id is the only query parameter, passed as an Int, and any failure text from
                // the query comes back through strErrorMessage.
                DataSet ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_WorkOrder, out strErrorMessage, new QueryParamML(ParamTypeML.Int, id));

                // A query error is checked before the empty-data check, so the caller gets the
                // database message instead of NoRecordFound.
                if (!string.IsNullOrWhiteSpace(strErrorMessage))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, strErrorMessage);
                }

                // No row for the id gives NoRecordFound, a separate code from Error, so callers
                // can tell a missing work order from a failed query.
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");
                }

                // Only the first row is used; any further rows for the same id are ignored.
                DataRow dr = ds.Tables[0].Rows[0];

                // info.id is set first because the custom-field and snag lookups further down are
                // keyed on it.
                info.id = ABConvert.ToInt32(dr["id"]);
                info.request.SetValue(ABConvert.ToInt32(dr["Request_PK"]), ABConvert.ToString(dr["Request_Name"]));
                info.company.SetValue(ABConvert.ToInt32(dr["Company_PK"]), ABConvert.ToString(dr["Company_Name"]));
                info.department.SetValue(ABConvert.ToInt32(dr["Department_PK"]), ABConvert.ToString(dr["Department_Name"]));
                info.sub_department.SetValue(ABConvert.ToInt32(dr["Sub_Department_PK"]), ABConvert.ToString(dr["Sub_Department_Name"]));
                info.category.SetValue(ABConvert.ToInt32(dr["wo_category_pk"]), ABConvert.ToString(dr["WO_Category_name"]));
                info.status.SetValue(ABConvert.ToInt32(dr["wo_status_pk"]), ABConvert.ToString(dr["workorder_status_name"]));
                info.vno = ABConvert.ToInt32(dr["vno"]);
                info.description = ABConvert.ToString(dr["description"]);
                info.instructions = ABConvert.ToString(dr["instructions"]);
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
                info.template.id = ABConvert.ToInt32(dr["work_order_pk_template"]);
                info.template.name = ABConvert.ToString(dr["template_name"]);
                info.project.SetValue(ABConvert.ToInt32(dr["Project_PK"]), ABConvert.ToString(dr["Project_Name"]));
                info.pd.SetValue(ABConvert.ToInt32(dr["PD_PK"]), ABConvert.ToString(dr["PD_Name"]));
                info.business_category.SetValue(ABConvert.ToInt32(dr["Business_Category_PK"]), ABConvert.ToString(dr["Business_Category_Name"]));
                info.discarded_template = ABConvert.ToString(dr["discarded_template"]);
                info.frequency = ABConvert.ToInt32(dr["frequency"]);
                // The stored flag is an integer; only the value 1 counts as true, so 0, 2 or any
                // other number gives false.
                info.frequency_template = ABConvert.ToInt32(dr["frequency_template"]) == 1;
                info.filepath = ABConvert.ToString(dr["filepath"]);

                // The custom-field lookup uses the menu type passed in by the caller, not a fixed
                // work order type.
                info.udf = Display_UDF(apiData, master_type, info.id);

                // The stored integer is cast straight to the enum; a value that matches no named
                // member still becomes an enum value without an exception.
                info.closure_type = (ZENDAFENClosureType)ABConvert.ToInt32(dr["closure_type"]);
                // Snag descriptions are always looked up under EtWorkOrder, whatever master_type
                // the caller passed.
                info.snag_description_list = Display_SnagDescription(apiData, ZENDAFENMenuMaster.EtWorkOrder, info.id);

                // Each of the logical and physical site id strings holds a single id taken from
                // this row, for example "12", and the same id is stored again in site_info with
                // its name.
                info.logical_site_ids = ABConvert.ToInt32(dr["Site_L_PK"]).ToString();
                info.site_info.site_logical.SetValue(ABConvert.ToInt32(dr["Site_L_PK"]), ABConvert.ToString(dr["Site_L_Name"]));
                info.physical_site_ids = ABConvert.ToInt32(dr["Site_PK"]).ToString();
                info.site_info.site_physical.SetValue(ABConvert.ToInt32(dr["Site_PK"]), ABConvert.ToString(dr["Site_Name"]));
                info.site_info.region = ABConvert.ToString(dr["Region"]);
                info.site_info.area = ABConvert.ToString(dr["Area"]);
                info.site_info.address = ABConvert.ToString(dr["Address"]);
                info.site_info.logical_site_id = ABConvert.ToString(dr["ETC_Site_ID"]);
                info.site_info.floor = ABConvert.ToString(dr["Floor_Number"]);
                info.site_info.room_type = ABConvert.ToString(dr["Room_Type"]);
                info.site_info.building_name = ABConvert.ToString(dr["Building_Name"]);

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

                // These counts are read from columns of the same row, so no sub-list queries are
                // needed to fill them.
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
                                
                // Only this success path sets the return code to Ok and clears the message.
                abret.JsonDataTable = ABConvert.ClassToJson(info);
                abret.ReturnCode = APIReturnCode.Ok;
                abret.Message = "";
                return abret;
            }
            catch (Exception e)
            {
                // Any failure while reading columns, such as a column missing from the result,
                // ends here: it is logged and returned as Error with the method name prefixed to
                // the exception message.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_WorkOrder" + Environment.NewLine + e.Message.ToString());
            }
        }
        
        /// <summary>
        /// Runs the document-user query for the document type and id, then maps the rows through
        /// the DataSet overload below.
        /// </summary>
        internal static List<ZENDAFENDocumentUser> GetDocumentUser(APIExtendedData apiData, ZENDAFENMenuMaster vtype, int vid)
        {
            string errorMessage = string.Empty;
            // The type goes in as a parameter from vtype's hash code, while the vid condition is
            // appended to the query text through ReplaceInQuery, so the query returns only this
            // document's users.
            DataSet ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_DocumentUser, out errorMessage,
                                                    new QueryParamML(ParamTypeML.Int, vtype.GetHashCode()),
                                                    new QueryParamML(ParamTypeML.ReplaceInQuery, " And u.vid = " + vid));


            // A query error gives null, the same value as "no users", so callers cannot tell the
            // two apart from the return value.
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                return null;
            }

            // The DataSet overload filters by vid again, which gives the same rows here because
            // the query was already restricted to this vid.
            return GetDocumentUser(ds, vid);
        }


        /// <summary>
        /// Turns a NOC ticket table into one object: ticket fields come from the first row and
        /// every row adds one status entry. dt must hold at least one row, since Rows[0] is read
        /// without a check.
        /// </summary>
        internal static CMRINOCRequestTicketInfo Display_RequestNOCTicket(DataTable dt)
        {
            // The ticket columns are expected to repeat on every row, so the first row stands for
            // the whole ticket.
            DataRow dr = dt.Rows[0];

            CMRINOCRequestTicketInfo info = new CMRINOCRequestTicketInfo();

            info.customer = ABConvert.ToString(dr["noc_customer"]);
            info.incident_id = ABConvert.ToString(dr["noc_incident_id"]);
            info.site_id = ABConvert.ToString(dr["noc_site_id"]);
            info.service = ABConvert.ToString(dr["noc_service"]);
            info.impacted_configuration_item = ABConvert.ToString(dr["noc_impacted_configuration_item"]);
            info.tt_status = ABConvert.ToString(dr["noc_tt_status"]);
            info.priority = ABConvert.ToString(dr["noc_priority"]);
            // Only a stored 1 marks service impact; any other value is false.
            info.service_impact = ABConvert.ToInt32(dr["noc_service_impact"]) == 1;
            info.category = ABConvert.ToString(dr["noc_category"]);
            info.impact = ABConvert.ToString(dr["noc_impact"]);
            info.description = ABConvert.ToString(dr["noc_description"]);
            info.incident_start_time = ABConvert.ToString(dr["noc_incident_start_time"]);
            info.estimated_restoration_time = ABConvert.ToString(dr["noc_estimated_restoration_time"]);
            info.actual_restoration_time = ABConvert.ToString(dr["noc_actual_restoration_time"]);
            info.incident_manger = ABConvert.ToString(dr["noc_incident_manger"]);

            info.status_list = new List<CMRINOCRequestTicketStatus>();
            // All rows are walked, including the first, so a table of 3 rows gives a status list
            // of 3 entries in row order.
            foreach (DataRow nr in dt.Rows)
            {
                CMRINOCRequestTicketStatus status = new CMRINOCRequestTicketStatus();
                status.date_time = ABConvert.ToDateTimeString(nr["noc_status_date"]);
                status.remark = ABConvert.ToString(nr["noc_status_remark"]);
                info.status_list.Add(status);
            }
            
            return info;
        }

        /// <summary>
        /// Maps the user rows of one document, keeping only rows whose vid equals vid; an empty
        /// DataSet or no match gives null.
        /// </summary>
        internal static List<ZENDAFENDocumentUser> GetDocumentUser(DataSet ds, int vid)
        {
            if (ABConvert.IsEmptyDataSet(ds))
            {
                return null;
            }

            // For example, vid 15 becomes the filter "vid = 15", so a DataSet loaded for many
            // documents can be shared across calls.
            DataRow[] drArray = ds.Tables[0].Select("vid = " + vid);
            if (drArray == null || drArray.Length == 0)
            {
                return null;
            }

            List<ZENDAFENDocumentUser> user_list = new List<ZENDAFENDocumentUser>();

            foreach (DataRow dr in drArray)
            {
                ZENDAFENDocumentUser doc_user = new ZENDAFENDocumentUser();
                doc_user.user.SetValue(ABConvert.ToInt32(dr["user_id"]), ABConvert.ToString(dr["user_name"]));
                doc_user.workunits = ABConvert.ToDouble(dr["workunits"]);
                doc_user.department.SetValue(ABConvert.ToInt32(dr["department_id"]), ABConvert.ToString(dr["department_name"]));
                doc_user.sub_department.SetValue(ABConvert.ToInt32(dr["subdepartment_id"]), ABConvert.ToString(dr["sub_department_name"]));
                doc_user.designation.SetValue(ABConvert.ToInt32(dr["designation_id"]), ABConvert.ToString(dr["designation_name"]));
                doc_user.function = ABConvert.ToString(dr["function"]);
                doc_user.mobile_no_1 = ABConvert.ToString(dr["mobile_no_1"]);
                doc_user.mobile_no_2 = ABConvert.ToString(dr["mobile_no_2"]);
                doc_user.team = ABConvert.ToString(dr["team"]);
                doc_user.status = ABConvert.ToString(dr["status"]);
                user_list.Add(doc_user);
            }

            return user_list;
        }

        /// <summary>
        /// Saves a NOC ticket against a request found by its incident id. When fromRequest is
        /// false, it first updates that request or creates one; then it writes the ticket header
        /// and replaces its whole status list in one batch. When fromRequest is true and no request
        /// matches, nothing is written.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_RequestNOCTicket(APIExtendedData apiData, CMRINOCRequestTicketInfo info, bool fromRequest)
        {
            ABServiceRetObject abret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                List<SetDataInfo> list = new List<SetDataInfo>();

                int request_id = 0;
                DataSet ds = null;
                // An empty or blank incident id skips the lookup, so request_id stays 0.
                if (!string.IsNullOrWhiteSpace(info.incident_id))
                {
                    // The incident id is escaped with MySqlHelper.EscapeString before it is placed
                    // between quotes in the query text.
                    ds = GetMiscData(apiData, "select id from et_request where tt_id = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(info.incident_id) + "'");
                    // The first matching request is used when more than one has the same incident
                    // id.
                    if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                    {
                        request_id = ABConvert.ToInt32(ds.Tables[0].Rows[0]["id"]);
                    }
                }
                

                // With fromRequest true, the request row itself is never touched here; only an
                // existing request can receive the ticket.
                if (!fromRequest)
                {
                    
                    // An existing request gets its incident id, current time and description
                    // updated in the same batch as the ticket rows below.
                    if (request_id != 0)
                    {
                        list.Add(new SetDataInfo(DataAccess.SetQuerySubType.Update_Request_BasedOnNOCTicket,
                                                                new QueryParamML(ParamTypeML.String, info.incident_id),
                                                                new QueryParamML(ParamTypeML.DateTime, DateTime.Now),
                                                                new QueryParamML(ParamTypeML.String, info.description)
                            ));
                    }
                    else
                    {

                        // A new request is built from the incident id, the caller's name, the
                        // description and the current time.
                        list.Add(new SetDataInfo(DataAccess.SetQuerySubType.Insert_Request_BasedOnNOCTicket,
                                                                new QueryParamML(ParamTypeML.String, info.incident_id),
                                                                new QueryParamML(ParamTypeML.DateTime, DateTime.Now),
                                                                new QueryParamML(ParamTypeML.String, apiData.name),
                                                                new QueryParamML(ParamTypeML.String, info.description),
                                                                new QueryParamML(ParamTypeML.DateTime, DateTime.Now)
                            ));
                        // The insert is committed on its own right away, because its generated id
                        // is needed as a parameter for the ticket rows.
                        abret = DataAccess.SetData(apiData, list);

                        if (abret == null || abret.ReturnCode != APIReturnCode.Ok)
                        {
                            return abret;
                        }
                        
                        // NewInsertedID is read from the insert command after SetData ran;
                        // clearing the list afterward keeps the insert from being sent again with
                        // the ticket batch.
                        request_id = ABConvert.ToInt32(list[0].NewInsertedID);
                        list.Clear();
                    }
                    
                }

                // With request_id still 0 (fromRequest true and no match, or no incident id),
                // abret is still the initial Error result; after the insert it would be that
                // insert's Ok result.
                if(request_id == 0)
                {
                    return abret;
                }
                
                // The header save comes first, then the status delete, then the status inserts,
                // and all go to SetData together in that order.
                list.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_RequestNOCTicket,
                                                        new QueryParamML(ParamTypeML.DateTime, DateTime.Now),
                                                        new QueryParamML(ParamTypeML.Int, request_id),
                                                        new QueryParamML(ParamTypeML.String, info.customer),
                                                        new QueryParamML(ParamTypeML.String, info.incident_id),
                                                        new QueryParamML(ParamTypeML.String, info.site_id),
                                                        new QueryParamML(ParamTypeML.String, info.service),
                                                        new QueryParamML(ParamTypeML.String, info.impacted_configuration_item),
                                                        new QueryParamML(ParamTypeML.String, info.tt_status),
                                                        new QueryParamML(ParamTypeML.String, info.priority),
                                                        new QueryParamML(ParamTypeML.Int, info.service_impact ? 1 : 0),
                                                        new QueryParamML(ParamTypeML.String, info.category),
                                                        new QueryParamML(ParamTypeML.String, info.impact),
                                                        new QueryParamML(ParamTypeML.String, info.description),
                                                        new QueryParamML(ParamTypeML.String, info.incident_start_time),
                                                        new QueryParamML(ParamTypeML.String, info.estimated_restoration_time),
                                                        new QueryParamML(ParamTypeML.String, info.actual_restoration_time),
                                                        new QueryParamML(ParamTypeML.String, info.incident_manger)
                    ));

                // All stored statuses for the request are deleted before the new ones are added,
                // so the saved list always equals status_list rather than growing with each save.
                list.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_RequestNOCTicketStatus,
                                                                new QueryParamML(ParamTypeML.Int, request_id)));

                // A null status_list still runs the delete, which leaves the request with no
                // statuses.
                if (info.status_list != null)
                {
                    foreach (CMRINOCRequestTicketStatus status in info.status_list)
                    {
                        list.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_RequestNOCTicketStatus,
                                                                new QueryParamML(ParamTypeML.DateTime, DateTime.Now),
                                                                new QueryParamML(ParamTypeML.Int, request_id),
                                                                new QueryParamML(ParamTypeML.DateTime, status.date_time),
                                                                new QueryParamML(ParamTypeML.String, status.remark)
                            ));                       
                    }
                }

                // The result of this final batch is what the caller gets; an earlier separate
                // insert is not undone if this batch fails.
                return DataAccess.SetData(apiData, list);
            }
            catch (Exception e)
            {
                // Exceptions, including failures in the lookup or the early insert, are logged and
                // returned as Error with the method name prefixed.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_RequestNOCTicket " + Environment.NewLine + e.Message.ToString());
            }
        }
        

        /// <summary>
        /// Adds notes to a document in one batch; each note is cleaned, validated and skipped
        /// silently if invalid, so the batch may hold fewer notes than were passed.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_DocumentNotes(APIExtendedData apiData, ZENDAFENMenuMaster vtype, int vid, List<ZENDAFENDocumentNotes> info_list)
        {
            ABServiceRetObject abret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                List<SetDataInfo> list = new List<SetDataInfo>();

                // A null info_list throws here and comes back as an Error result through the catch
                // block.
                foreach (ZENDAFENDocumentNotes info in info_list)
                {
                    // Cleaning runs before validation so that default values count when IsValid
                    // checks the note.
                    info.SetDefaultValuesAndCleanData();

                    ABServiceRetObject retObject = info.IsValid(ZENDAFENMenuMaster.None);
                    if (retObject.ReturnCode != APIReturnCode.Ok)
                    {
                        // An invalid note is dropped without any message to the caller, and the
                        // remaining notes are still saved.
                        continue;
                    }

                    // The insert date uses the note's own insert_date when it is given and parsed
                    // from its string, else the current time; the user id, name and time of the
                    // caller are stored with each note.
                    list.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_DocumentNotes,
                                                            new QueryParamML(ParamTypeML.Int, vid),
                                                            new QueryParamML(ParamTypeML.String, info.note),
                                                            new QueryParamML(ParamTypeML.Decimal, info.longitude),
                                                            new QueryParamML(ParamTypeML.Decimal, info.latitude),
                                                            new QueryParamML(ParamTypeML.String, info.description),
                                                            new QueryParamML(ParamTypeML.String, info.Note_Type),
                                                            new QueryParamML(ParamTypeML.DateTime, info.SLA_Start),
                                                            new QueryParamML(ParamTypeML.DateTime, info.SLA_Stop),
                                                            new QueryParamML(ParamTypeML.DateTime, !string.IsNullOrWhiteSpace(info.insert_date) ? ABConvert.ToDateTimeFromString(info.insert_date) : DateTime.Now),
                                                            new QueryParamML(ParamTypeML.String, apiData.user_id),
                                                            new QueryParamML(ParamTypeML.String, apiData.name),
                                                            new QueryParamML(ParamTypeML.DateTime, DateTime.Now),
                                                            new QueryParamML(ParamTypeML.Int, vtype.GetHashCode())
                        ));
                }
                
                // Every valid note is sent in one SetData call.
                return DataAccess.SetData(apiData, list);
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_DocumentNotes " + Environment.NewLine + e.Message.ToString());
            }
        }

        /// <summary>
        /// Queries the attachments of one document and maps them through the DataSet overload; a
        /// query error gives null.
        /// </summary>
        internal static List<ZENDAFENDocumentAttachmentInfo> List_DocumentAttachment(APIExtendedData apiData, ZENDAFENMenuMaster document_type, int document_id)
        {
            string errorMessage = string.Empty;
            // The document type is passed as a parameter, while the document_id condition is
            // appended to the query text through ReplaceInQuery.
            DataSet ds = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.List_DocumentAttachment, out errorMessage,
                                                    new QueryParamML(ParamTypeML.Int, document_type.GetHashCode()),
                                                    new QueryParamML(ParamTypeML.ReplaceInQuery, " And  document_id = " + document_id));


            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                return null;
            }

            // The rows are filtered by document_id once more in memory by the overload below.
            return List_DocumentAttachment(ds, document_id);
        }

        /// <summary>
        /// Maps attachment rows whose document_id matches; an empty DataSet or no match gives null
        /// rather than an empty list.
        /// </summary>
        internal static List<ZENDAFENDocumentAttachmentInfo> List_DocumentAttachment(DataSet ds, int document_id)
        {
            if (ABConvert.IsEmptyDataSet(ds))
            {
                return null;
            }

            // For example, document_id 42 becomes the filter "document_id = 42".
            DataRow[] drArray = ds.Tables[0].Select("document_id = " + document_id);
            if (drArray == null || drArray.Length == 0)
            {
                return null;
            }

            List<ZENDAFENDocumentAttachmentInfo> attach_list = new List<ZENDAFENDocumentAttachmentInfo>();

            foreach (DataRow dr in drArray)
            {
                ZENDAFENDocumentAttachmentInfo attachment = new ZENDAFENDocumentAttachmentInfo();
                attachment.id = ABConvert.ToInt32(dr["id"]);
                attachment.description = ABConvert.ToString(dr["description"]);
                attachment.type = ABConvert.ToString(dr["type"]);
                attachment.file_name = ABConvert.ToString(dr["file_name"]);
                // The url column is stored in url_extention.
                attachment.url_extention = ABConvert.ToString(dr["url"]);
                attach_list.Add(attachment);
            }

            return attach_list;
        }


        /// <summary>
        /// Writes attachment bytes to the file path given in url. Base64 text takes precedence over
        /// the byte array; with no path, or no data from either source, nothing is written.
        /// </summary>
        internal static void SaveAttachmentToURL(byte[] attachment, string attachment_base64, string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                return;
            
            // When both are given, the decoded base64 text replaces the passed bytes; text that is
            // not valid base64 throws FormatException, which this method does not catch.
            if (!string.IsNullOrWhiteSpace(attachment_base64))
            {
                attachment = Convert.FromBase64String(attachment_base64);
            }

            // An empty array is not null and still gets written, which creates or empties the
            // file.
            if (attachment == null)
                return;
            
            // Forward slashes become backslashes, so "docs/wo/1.pdf" becomes "docs\wo\1.pdf" as a
            // Windows-style path.
            url = url.Replace("/", "\\");

            // WriteAllBytes overwrites any existing file at the path, and it throws if the
            // directory does not exist.
            File.WriteAllBytes(url, attachment);
        }
        

        /// <summary>
        /// Replaces the users assigned to a document and notifies users who were added or removed.
        /// It compares the stored user ids with the new list, sends email or SMS for each change,
        /// deletes and re-adds all users in one batch, and records an action log when something
        /// changed and the save succeeded.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_DocumentUser(APIExtendedData apiData, ZENDAFENMenuMaster vtype, int vid, List<ZENDAFENDocumentUser> user_list)
        {
            ABServiceRetObject abret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                List<SetDataInfo> list = new List<SetDataInfo>();

                // The current assignments are read before anything is changed, so the added and
                // removed lists can be worked out from them.
                DataSet ods = GetMiscData(apiData, "select user_id from et_document_users where vtype = "+ vtype.GetHashCode() + " and vid = " + vid);
                // The id list starts with "0" so the IN clause below is never empty; for example,
                // stored users 5 and 7 with new users 7 and 9 give "0,5,7,7,9".
                string ids = "0";
                List<int> old_ids = new List<int>();
                if (!ZENDAFENValidateData.IsNotValidDataSet(ods))
                {
                    foreach (DataRow o in ods.Tables[0].Rows)
                    {
                        old_ids.Add(ABConvert.ToInt32(o["user_id"]));
                        ids = ids + "," + ABConvert.ToInt32(o["user_id"]);
                    }
                }
                

                // New user ids are added too, so one query gets the contact details of both added
                // and removed users.
                foreach (ZENDAFENDocumentUser user in user_list)
                {
                    ids = ids + "," + user.user.id;
                }

                // The work order number is taken from et_work_order by vid whatever vtype is, and
                // repeats on every returned row as wono.
                DataSet dsUserDetailsForSMS = GetMiscData(apiData, "select id, name, mobile_no_1, fenlavio_email, (select vno from et_work_order where id = " + vid + ") as wono, allow_sms, allow_mail " +
                    " from mst_users "+
                        " where id in (" + ids + ")");


                // Every stored user for this type and id is deleted first, and the valid users are
                // inserted after it in the same batch, so the result is a full replacement.
                list.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_DocumentUser,
                                                        new QueryParamML(ParamTypeML.Int, vtype.GetHashCode()),
                                                        new QueryParamML(ParamTypeML.Int, vid)
                    ));
                
                string user_add_log = string.Empty;
                string user_delete_log = string.Empty;
                    

                // Each user is cleaned and validated before it is compared with the stored ids.
                foreach (ZENDAFENDocumentUser user in user_list)
                {
                    user.SetDefaultValuesAndCleanData();

                    // An invalid user is skipped before the stored-id check; if that user was
                    // stored before, its id stays in old_ids, so it is logged and notified as
                    // removed, which matches the delete above.
                    ABServiceRetObject retObject = user.IsValid(ZENDAFENMenuMaster.None);
                    if (retObject.ReturnCode != APIReturnCode.Ok)
                    {
                        continue;
                    }

                    list.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_DocumentUser,
                                                            new QueryParamML(ParamTypeML.Int, vid),
                                                            new QueryParamML(ParamTypeML.Int, user.user.id),
                                                            new QueryParamML(ParamTypeML.Decimal, user.workunits),
                                                            new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                                                            new QueryParamML(ParamTypeML.Int, vtype.GetHashCode())
                        ));

                    // A valid user not stored before counts as added; a user listed twice who was
                    // not stored before is logged and notified once for each listing.
                    if (!old_ids.Contains(user.user.id))
                    {
                        user_add_log = user_add_log + user.user.id + ",";

                        //send sms to new user
                        if (!ZENDAFENValidateData.IsNotValidDataSet(dsUserDetailsForSMS))
                        {
                            // The contact row is found by user id in the details already loaded,
                            // so no extra query runs for each user.
                            DataRow[] drdtALLTaskCOunt = dsUserDetailsForSMS.Tables[0].Select("id = " + user.user.id);
                            if (drdtALLTaskCOunt != null && drdtALLTaskCOunt.Length != 0){
                                DataRow dr = drdtALLTaskCOunt[0];
                                // Whether SMS and email are sent depends on the allow_sms and
                                // allow_mail flags, each true only when it equals 1. Notices go
                                // out while the batch is still being built, before SetData runs.
                                EmailSMSUtility.SendGenericEmailAndSMS(ABConvert.ToString(dr["mobile_no_1"]), ABConvert.ToString(dr["fenlavio_email"]),
                                    "Work Order Added", "Dear " + ABConvert.ToString(dr["name"]) + " Work Order No. " + ABConvert.ToString(dr["wono"]) + " has been assigned to you",
                                    ABConvert.ToInt32(dr["allow_sms"]) == 1, ABConvert.ToInt32(dr["allow_mail"]) == 1);
                            }
                        }
                    }
                    else
                    {
                        // Removing a kept user from old_ids leaves only the users who are no
                        // longer assigned; with stored 5 and 7 and new 7 and 9, only 5 remains.
                        old_ids.Remove(user.user.id);
                    }
                }

                // Every id still in old_ids was assigned before and is missing from the new valid
                // list, so it is logged and notified as removed.
                if (old_ids.Count > 0)
                {
                    foreach (int id in old_ids)
                    {
                        user_delete_log = user_delete_log + id + ",";

                        //send sms to removed user
                        if (!ZENDAFENValidateData.IsNotValidDataSet(dsUserDetailsForSMS))
                        {
                            DataRow[] drdtALLTaskCOunt = dsUserDetailsForSMS.Tables[0].Select("id = " + id);
                            if (drdtALLTaskCOunt != null && drdtALLTaskCOunt.Length != 0){
                                DataRow dr = drdtALLTaskCOunt[0];
                                EmailSMSUtility.SendGenericEmailAndSMS(ABConvert.ToString(dr["mobile_no_1"]), ABConvert.ToString(dr["fenlavio_email"]),
                                    "Work Order Removed", "Dear " + ABConvert.ToString(dr["name"]) + " Work Order No. " + ABConvert.ToString(dr["wono"]) + " has been removed from your list",
                                        ABConvert.ToInt32(dr["allow_sms"]) == 1, ABConvert.ToInt32(dr["allow_mail"]) == 1);
                            }
                        }
                    }
                }

                // With the example above, the log reads "User Added: 9   User Removed: 5";
                // Remove(Length - 1) drops the trailing comma from each list.
                string log = "";

                if (!string.IsNullOrWhiteSpace(user_add_log))
                {
                    log = log + "User Added: " + user_add_log.Remove(user_add_log.Length - 1) + "   ";
                }

                if (!string.IsNullOrWhiteSpace(user_delete_log))
                {
                    log = log + "User Removed: " + user_delete_log.Remove(user_delete_log.Length - 1);
                }


                // The delete and all inserts are committed together in this single call.
                ABServiceRetObject ret = DataAccess.SetData(apiData, list);
                // The action log is written only when the save returned Ok and at least one user
                // was added or removed; a save with no changes writes no log.
                if (ret.ReturnCode == APIReturnCode.Ok && !string.IsNullOrWhiteSpace(log))
                {
                    Save_ActionLog(apiData, vtype, ABConvert.ToInt32(vid), ZENDAFENActionType.WorkOrderUserChanged, "WorkOrderUserChanged", log);
                }

                return ret;
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_DocumentUser " + Environment.NewLine + e.Message.ToString());
            }
        }

        /// <summary>
        /// Saves a document's task list: stored tasks missing from the list are deleted, then each
        /// valid task in the list is saved with its id, all in one batch.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_DocumentTask(APIExtendedData apiData, ZENDAFENMenuMaster vtype, int vid, List<ZENDAFENDocumentTask> info_list)
        {
            ABServiceRetObject abret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                List<SetDataInfo> list = new List<SetDataInfo>();

                // Only nonzero ids are collected, so tasks with id 0 never protect any stored row
                // from the delete.
                string ids = string.Empty;
                foreach (ZENDAFENDocumentTask info in info_list)
                {
                    if (info.id != 0)
                    {
                        ids = ids + info.id + ",";
                    }
                }

                // For example, ids 4, 0 and 6 give "4,6," and then " and id not in (4,6)" after
                // the trailing comma is removed.
                string strIdsCondition = string.Empty;
                if (!string.IsNullOrWhiteSpace(ids))
                {
                    ids = ids.Remove(ids.Length - 1);
                    strIdsCondition = strIdsCondition + " and id not in (" + ids + ")";
                }

                // The tasks the list no longer holds are deleted; with no stored id in the list,
                // that is all of them.
                list.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_DocumentTask,
                                                            new QueryParamML(ParamTypeML.Int, vtype.GetHashCode()),
                                                            new QueryParamML(ParamTypeML.Int, vid),
                                                            new QueryParamML(ParamTypeML.ReplaceInQuery, strIdsCondition)
                    ));

                // Cleaning and validation run only after the delete condition was built, so an
                // invalid task with a stored id is kept in the database but not updated.
                foreach (ZENDAFENDocumentTask info in info_list)
                {
                    info.SetDefaultValuesAndCleanData();

                    ABServiceRetObject retObject = info.IsValid(ZENDAFENMenuMaster.None);
                    if (retObject.ReturnCode != APIReturnCode.Ok)
                    {
                        continue;
                    }

                    // The task's own id goes first, so the save command can tell which stored task
                    // each entry refers to; the current time and the type number from vtype are
                    // stored with each task.
                    list.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_DocumentTask,
                                                            new QueryParamML(ParamTypeML.Int, info.id),
                                                            new QueryParamML(ParamTypeML.Int, vid),
                                                            new QueryParamML(ParamTypeML.String, info.instruction),
                                                            new QueryParamML(ParamTypeML.Int, info.task_order),
                                                            new QueryParamML(ParamTypeML.Int, info.completed ? 1 : 0),
                                                            new QueryParamML(ParamTypeML.String, info.type.name),
                                                            new QueryParamML(ParamTypeML.String, info.response_text),
                                                            new QueryParamML(ParamTypeML.String, info.response_selection),
                                                            new QueryParamML(ParamTypeML.String, info.code),
                                                            new QueryParamML(ParamTypeML.String, info.version),
                                                            new QueryParamML(ParamTypeML.DateTime, info.completed_timedate),
                                                            new QueryParamML(ParamTypeML.Int, info.completed_user.id),
                                                            new QueryParamML(ParamTypeML.String, info.completed_user.name),
                                                            new QueryParamML(ParamTypeML.Decimal, info.meter_reading),
                                                            new QueryParamML(ParamTypeML.Int, info.asset.id),
                                                            new QueryParamML(ParamTypeML.String, info.asset.name),
                                                            new QueryParamML(ParamTypeML.String, info.asset_type),
                                                            new QueryParamML(ParamTypeML.Int, info.project_deliverable.id),
                                                            new QueryParamML(ParamTypeML.String, info.project_deliverable.name),
                                                            new QueryParamML(ParamTypeML.String, info.task_comment),
                                                            new QueryParamML(ParamTypeML.Int, info.task_action.id),
                                                            new QueryParamML(ParamTypeML.Int, info.survey_type.id),
                                                            new QueryParamML(ParamTypeML.DateTime, DateTime.Now),
                                                            new QueryParamML(ParamTypeML.Int, vtype.GetHashCode())
                        ));
                }

                // The delete and all task saves go to SetData together in one call, with the
                // delete first.
                return DataAccess.SetData(apiData, list);
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_DocumentTask " + Environment.NewLine + e.Message.ToString());
            }
        }
    }
}
