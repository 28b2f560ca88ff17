/*
 * Serves the service endpoints for requests (incidents and NOC tickets), work orders, the records
 * linked to a document (tasks, STC, assets, users, notes) and work order templates. Most methods
 * start from an Error result and fetch the per-call context with APIExtendedData.GetExtendedData,
 * returning early when it is null. They then either hand off to FCMRIDataService or query through
 * DataAccess and serialise the outcome to JSON in JsonDataTable. Every method catches exceptions,
 * logs them through ZENDAFENLogger and answers Error with its own name and the exception text. No
 * state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Activation;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data;
using MySql.Data.MySqlClient;
using System.ServiceModel.Web;
using System.Net.Mail;
using System.Xml.Serialization;
using Newtonsoft.Json.Serialization;
using System.Net.Mime;
using System.Xml.XPath;
using MySql.Data.Types;
using System.Drawing.Imaging;
using MySql.Data;
using System.Web;

using StackExchange.Redis;
using System.Data.SqlClient;
using System.ServiceModel;
using System.Data.Common;
using System.Xml.Linq;
using System.Web.UI;
using System.Data.OleDb;

namespace ZENDAFEN
{
    public partial class ZENDAFENDataService : ICMRIDataService
    {

        #region Request As Request / Incident / NOC Ticket

        /// <summary>
        /// Forwards a request save or update to FCMRIDataService.SaveUpdate_Request and returns
        /// that result unchanged. master_type, new_mode and info pass through as given, and info
        /// goes on without a null check in this method.
        /// </summary>
        public ABServiceRetObject SaveUpdate_Request(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENRequestInfo info)
        {
            // This default Error object is handed to GetExtendedData. When that lookup yields
            // null, this same object is what the caller receives.
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData extdata = APIExtendedData.GetExtendedData(retobj);
                if (extdata == null)
                    return retobj;

                // Any result from the delegate, success or failure, reaches the caller untouched.
                return FCMRIDataService.SaveUpdate_Request(extdata, master_type, new_mode, info);
            }
            catch (Exception ex)
            {
                // Exceptions from the context lookup or the delegate are logged. They come back as
                // an Error whose message is the endpoint name, a newline and the exception text.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_Request " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Saves a NOC ticket request by handing info to
        /// FCMRIDataService.SaveUpdate_RequestNOCTicket, with a fixed false as the third argument.
        /// </summary>
        public ABServiceRetObject SaveUpdate_RequestNOCTicket(CMRINOCRequestTicketInfo info)
        {
            // A null info is refused with InvalidData before any context lookup or database work.
            if (info == null) return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input: info");
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData extdata = APIExtendedData.GetExtendedData(retobj);
                if (extdata == null)
                    return retobj;

                return FCMRIDataService.SaveUpdate_RequestNOCTicket(extdata, info, false);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_RequestNOCTicket " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Loads one request by id in a single query and copies the first row into a
        /// ZENDAFENRequestInfo. It adds snag descriptions, NOC ticket data and assigned users from
        /// further calls, then returns the whole object as JSON.
        /// </summary>
        public ABServiceRetObject Display_Request(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            // The SetValue calls below rely on ZENDAFENRequestInfo's constructor creating its
            // nested members, such as site_physical and count_info. A missing member would throw
            // and end up in the catch block.
            ZENDAFENRequestInfo obj = new ZENDAFENRequestInfo();
            try
            {
                APIExtendedData extdata = APIExtendedData.GetExtendedData(retobj);
                if (extdata == null)
                    return retobj;

                string error = string.Empty;
                // The id is the only query parameter. A non-blank error text from DataAccess is
                // returned as an Error before the dataset is looked at.
                DataSet ds = DataAccess.GetData(extdata, DataAccess.GetQuerySubType.Display_Request, out error, new QueryParamML(ParamTypeML.Int, id));
                if (!string.IsNullOrWhiteSpace(error))
                    return new ABServiceRetObject(APIReturnCode.Error, error);

                // An empty dataset gives NoRecordFound. The list endpoints below answer Ok with no
                // data in that case instead.
                if (ABConvert.IsEmptyDataSet(ds))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                // Only the first row is read; if the query returned several rows for one id, the
                // others are ignored.
                DataRow dr = ds.Tables[0].Rows[0];
                obj.id                 = ABConvert.ToInt32(dr["id"]);
                // Each lookup field is stored as an id and name pair through SetValue. The id
                // comes from a *_pk or *_id column and the name from its matching *_name column.
                obj.site_physical.SetValue(ABConvert.ToInt32(dr["site_p_pk"]), ABConvert.ToString(dr["site_p_name"]));
                obj.site_logical.SetValue(ABConvert.ToInt32(dr["site_l_pk"]), ABConvert.ToString(dr["site_l_name"]));
                obj.request_type.SetValue(ABConvert.ToInt32(dr["request_type_pk"]), ABConvert.ToString(dr["request_type_name"]));
                obj.request_description_type.SetValue(ABConvert.ToInt32(dr["request_description_type_id"]), ABConvert.ToString(dr["request_description_type_name"]));
                obj.category.SetValue(ABConvert.ToInt32(dr["category_pk"]), ABConvert.ToString(dr["category_name"]));
                obj.organization.SetValue(ABConvert.ToInt32(dr["organization_pk"]), ABConvert.ToString(dr["organization_name"]));
                obj.priority.SetValue(ABConvert.ToInt32(dr["priority_pk"]), ABConvert.ToString(dr["priority_name"]));
                obj.severity.SetValue(ABConvert.ToInt32(dr["severity_pk"]), ABConvert.ToString(dr["severity_name"]));
                obj.tt_id              = ABConvert.ToString(dr["tt_id"]);
                obj.owner.SetValue(ABConvert.ToInt32(dr["owner_pk"]), ABConvert.ToString(dr["owner_name"]));
                obj.status.SetValue(ABConvert.ToInt32(dr["status_pk"]), ABConvert.ToString(dr["status_name"]));
                obj.description        = ABConvert.ToString(dr["description"]);
                obj.requested_user     = ABConvert.ToString(dr["req_user_id"]);
                // The restoration SLA is read from the column named sla, not sla_restoration.
                obj.sla_restoration    = ABConvert.ToDouble(dr["sla"]);
                obj.sla_transit        = ABConvert.ToDouble(dr["sla_transit"]);
                // Each date goes through ToDateTime and then ToDateTimeString. The client
                // therefore receives dates as strings in the format ABConvert produces, not as
                // DateTime values.
                obj.date_requested     = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_requested"]));
                obj.date_logged        = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_logged"]));
                obj.date_confirmed     = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_confirmed"]));
                obj.date_due           = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_due"]));
                obj.date_resolved      = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_resolved"]));
                obj.date_assigned      = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_assigned"]));
                obj.date_rejected      = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_rejected"]));
                obj.date_arrived       = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_arrived"]));
                obj.date_closed        = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_closed"]));
                // Only a stored value of exactly 1 counts as a service impact; 0, 2 or any other
                // number gives false.
                obj.service_impact     = ABConvert.ToInt32(dr["service_impact"]) == 1;
                obj.sla_clock_start    = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["sla_clock_start"]));
                obj.project.SetValue(ABConvert.ToInt32(dr["project_pk"]), ABConvert.ToString(dr["project_name"]));
                // Casting an int to an enum never fails in C#, so a stored number outside
                // ZENDAFENClosureType comes through as an unnamed enum value.
                obj.closure_type       = (ZENDAFENClosureType)ABConvert.ToInt32(dr["closure_type"]);
                // Snag descriptions take a separate call with extdata, keyed on EtRequest and the
                // id read just above.
                obj.snag_description_list = FCMRIDataService.Display_SnagDescription(extdata, ZENDAFENMenuMaster.EtRequest, obj.id);
                obj.cancellation_reason.SetValue(ABConvert.ToInt32(dr["cancellation_reason_id"]),ABConvert.ToString(dr["cancellation_reason_name"]));
                obj.cancellation_remark = ABConvert.ToString(dr["cancellation_remark"]);
                obj.rejection_reason.SetValue(ABConvert.ToInt32(dr["rejection_reason_id"]),ABConvert.ToString(dr["rejection_reason_name"]));
                obj.rejection_remark = ABConvert.ToString(dr["rejection_remark"]);
                obj.pending_remark = ABConvert.ToString(dr["pending_remark"]);
                obj.completion_code.SetValue(ABConvert.ToInt32(dr["completion_code_id"]),ABConvert.ToString(dr["completion_code_name"]));
                obj.completion_remark = ABConvert.ToString(dr["completion_remark"]);
                // NOC ticket details are built from the same result table as the request. The
                // Display_Request query therefore has to return the columns
                // Display_RequestNOCTicket reads as well.
                obj.noc_ticket = FCMRIDataService.Display_RequestNOCTicket(ds.Tables[0]);
                // The linked-record counts arrive as columns of the same row. A DataRow indexer
                // throws on an unknown column name, so a renamed column in the query ends in the
                // catch block.
                obj.count_info.notes_count = ABConvert.ToInt32(dr["notes_count"]);
                obj.count_info.attachment_count = ABConvert.ToInt32(dr["attachment_count"]);
                obj.count_info.consumable_count = ABConvert.ToInt32(dr["consumable_count"]);
                obj.count_info.part_count = ABConvert.ToInt32(dr["part_count"]);
                obj.count_info.tools_count = ABConvert.ToInt32(dr["tools_count"]);
                obj.count_info.item_count = ABConvert.ToInt32(dr["item_count"]);
                obj.count_info.asset_count = ABConvert.ToInt32(dr["asset_count"]);
                obj.count_info.task_count = ABConvert.ToInt32(dr["task_count"]);
                obj.count_info.survey_count = ABConvert.ToInt32(dr["survey_count"]);
                obj.count_info.user_count = ABConvert.ToInt32(dr["user_count"]);

                // Assigned users are flattened into two parallel comma-separated strings, ids and
                // names, in the order GetDocumentUser returns them. When no users come back, both
                // properties keep whatever the constructor gave them.
                List<ZENDAFENDocumentUser> users_list = FCMRIDataService.GetDocumentUser(extdata, ZENDAFENMenuMaster.EtRequest, obj.id);
                if(users_list != null && users_list.Count > 0)
                {
                    string ids = "";
                    string names = "";
                    foreach(ZENDAFENDocumentUser x in users_list)
                    {
                        // For users with ids 3 and 7 named A and B, the loop builds "3,7," and
                        // "A,B,". The Remove calls below strip the trailing comma, giving "3,7"
                        // and "A,B".
                        ids = ids + x.user.id + ",";
                        names = names + x.user.name + ",";
                    }

                    // The count check above guarantees at least one appended comma, so Length - 1
                    // is never negative here.
                    ids = ids.Remove(ids.Length - 1);
                    names = names.Remove(names.Length - 1);
                    obj.assigned_to_user_ids = ids;
                    obj.assigned_to_user_names = names;
                }
                // ReturnCode and Message are set only after serialisation has succeeded. A
                // serialisation exception still leaves the caller with the catch block's Error.
                retobj.JsonDataTable = ABConvert.ClassToJson(obj);

                retobj.ReturnCode = APIReturnCode.Ok;
                retobj.Message = "";
                return retobj;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_Request" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the requests that the GetRequestForUser query yields for the calling user, each
        /// with its attachments, STC, assets, tasks, notes and surveys filled in. The related
        /// records are loaded with one query per kind for all of that user's requests, then handed
        /// out per request id.
        /// </summary>
        public ABServiceRetObject GetRequestForUser()
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData extdata = APIExtendedData.GetExtendedData(retobj);
                if (extdata == null)
                    return retobj;
                string error = string.Empty;
                //request data
                DataSet ds = DataAccess.GetData(extdata, DataAccess.GetQuerySubType.GetRequestForUser, out error, new QueryParamML(ParamTypeML.Int, extdata.user_id));
                if (!string.IsNullOrWhiteSpace(error))
                    return new ABServiceRetObject(APIReturnCode.Error, error);

                // A user with no requests gets Ok with an empty message and no JsonDataTable set
                // by this method.
                if (ABConvert.IsEmptyDataSet(ds))
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                // ids holds SQL text, not a list of numbers. It is a subquery that selects
                // requests linked to this user through et_document_users whose status is neither
                // Closed nor Rejected; a null status counts as 0. The enums are turned into
                // numbers with GetHashCode, which for an int-based enum is its numeric value.
                string ids = " select req.id " 
                            + "  from et_request req "
                            + "  left outer join et_document_users on et_document_users.vid = req.id "
                            + "  where ifnull(req.status_pk,0) not in (" + ZENDAFENRequestStatus.Closed.GetHashCode() + ", " + ZENDAFENRequestStatus.Rejected.GetHashCode() + ")"
                            + " And et_document_users.vtype = " + ZENDAFENMenuMaster.EtRequest.GetHashCode()
                            + " and et_document_users.user_id = " + extdata.user_id;
                //attachment
                DataSet ds_attch = DataAccess.GetData(extdata, DataAccess.GetQuerySubType.List_DocumentAttachment, out error,
                                                      new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtRequest.GetHashCode()),
                                                      new QueryParamML(ParamTypeML.ReplaceInQuery, " And document_id In ("+ids+") "));
                // The out parameter overwrites the shared error variable on every GetData call.
                // Checking it after each call makes the first failing query end the method with
                // its own error text.
                if (!string.IsNullOrWhiteSpace(error))
                    return new ABServiceRetObject(APIReturnCode.Error, error);
                //stc
                DataSet ds_stc = DataAccess.GetData(extdata, DataAccess.GetQuerySubType.Display_DocumentSTC, out error,
                                                      new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtRequest.GetHashCode()),
                                                      new QueryParamML(ParamTypeML.ReplaceInQuery, " And stc.vid In (" + ids + ") "));
                // Each related query gets the record type number plus a ReplaceInQuery fragment
                // holding the same subquery. The alias before vid (stc, ast, t, s or none) has to
                // match the one used in the named query it is inserted into.
                if (!string.IsNullOrWhiteSpace(error))
                    return new ABServiceRetObject(APIReturnCode.Error, error);
                //document asset
                DataSet ds_doc_asset = DataAccess.GetData(extdata, DataAccess.GetQuerySubType.Display_DocumentAsset, out error,
                                                      new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtRequest.GetHashCode()),
                                                      new QueryParamML(ParamTypeML.ReplaceInQuery, " And ast.vid In (" + ids + ") "));
                if (!string.IsNullOrWhiteSpace(error))
                    return new ABServiceRetObject(APIReturnCode.Error, error);
                //document task
                DataSet ds_doc_task = DataAccess.GetData(extdata, DataAccess.GetQuerySubType.Display_DocumentTask, out error,
                                                      new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtRequest.GetHashCode()),
                                                      new QueryParamML(ParamTypeML.ReplaceInQuery, " And t.vid In (" + ids + ") "));
                // Task rows for all the user's open requests are loaded here in one go, alongside
                // the other related kinds.
                if (!string.IsNullOrWhiteSpace(error))
                    return new ABServiceRetObject(APIReturnCode.Error, error);
                //survey
                DataSet ds_survey = DataAccess.GetData(extdata, DataAccess.GetQuerySubType.Display_SurveyTransaction, out error,
                                                      new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtRequest.GetHashCode()),
                                                      new QueryParamML(ParamTypeML.ReplaceInQuery, " And s.vid In (" + ids + ") "));
                if (!string.IsNullOrWhiteSpace(error))
                    return new ABServiceRetObject(APIReturnCode.Error, error);
                //notes
                DataSet ds_notes = DataAccess.GetData(extdata, DataAccess.GetQuerySubType.Display_DocumentNotes, out error,
                                                      new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtRequest.GetHashCode()),
                                                      new QueryParamML(ParamTypeML.ReplaceInQuery, " And vid In (" + ids + ") "));
                // Notes use vid with no alias, unlike the other related queries above.
                if (!string.IsNullOrWhiteSpace(error))
                    return new ABServiceRetObject(APIReturnCode.Error, error);
                List<ZENDAFENRequestInfo> list = new List<ZENDAFENRequestInfo>();
                // One ZENDAFENRequestInfo is built per row of the main query, using the same
                // column mapping as Display_Request. It leaves out requested_user, the counts, the
                // NOC ticket and the assigned users.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    ZENDAFENRequestInfo obj = new ZENDAFENRequestInfo();
                    // The id is read first because the snag call and every list helper below are
                    // keyed on it.
                    obj.id = ABConvert.ToInt32(dr["id"]);
                    obj.site_physical.SetValue(ABConvert.ToInt32(dr["site_p_pk"]), ABConvert.ToString(dr["site_p_name"]));
                    obj.site_logical.SetValue(ABConvert.ToInt32(dr["site_l_pk"]), ABConvert.ToString(dr["site_l_name"]));
                    obj.request_type.SetValue(ABConvert.ToInt32(dr["request_type_pk"]), ABConvert.ToString(dr["request_type_name"]));
                    obj.request_description_type.SetValue(ABConvert.ToInt32(dr["request_description_type_id"]), ABConvert.ToString(dr["request_description_type_name"]));
                    obj.category.SetValue(ABConvert.ToInt32(dr["category_pk"]), ABConvert.ToString(dr["category_name"]));
                    obj.organization.SetValue(ABConvert.ToInt32(dr["organization_pk"]), ABConvert.ToString(dr["organization_name"]));
                    obj.priority.SetValue(ABConvert.ToInt32(dr["priority_pk"]), ABConvert.ToString(dr["priority_name"]));
                    obj.severity.SetValue(ABConvert.ToInt32(dr["severity_pk"]), ABConvert.ToString(dr["severity_name"]));
                    obj.tt_id = ABConvert.ToString(dr["tt_id"]);
                    obj.owner.SetValue(ABConvert.ToInt32(dr["owner_pk"]), ABConvert.ToString(dr["owner_name"]));
                    obj.status.SetValue(ABConvert.ToInt32(dr["status_pk"]), ABConvert.ToString(dr["status_name"]));
                    obj.closure_type = (ZENDAFENClosureType)ABConvert.ToInt32(dr["closure_type"]);
                    obj.description = ABConvert.ToString(dr["description"]);
                    obj.sla_restoration = ABConvert.ToDouble(dr["sla"]);
                    obj.sla_transit = ABConvert.ToDouble(dr["sla_transit"]);
                    // Snag descriptions are still fetched through a call with extdata for each
                    // row, unlike the lists below that come from the shared datasets.
                    obj.snag_description_list = FCMRIDataService.Display_SnagDescription(extdata, ZENDAFENMenuMaster.EtRequest, obj.id);
                    obj.date_requested = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_requested"]));
                    obj.date_logged = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_logged"]));
                    obj.date_confirmed = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_confirmed"]));
                    obj.date_due = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_due"]));
                    obj.date_resolved = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_resolved"]));
                    obj.date_assigned = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_assigned"]));
                    obj.date_rejected = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_rejected"]));
                    obj.date_arrived = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_arrived"]));
                    obj.date_closed = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_closed"]));
                    obj.service_impact = ABConvert.ToInt32(dr["service_impact"]) == 1;
                    obj.sla_clock_start = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["sla_clock_start"]));
                    obj.project.SetValue(ABConvert.ToInt32(dr["project_pk"]), ABConvert.ToString(dr["project_name"]));
                    obj.cancellation_reason.SetValue(ABConvert.ToInt32(dr["cancellation_reason_id"]), ABConvert.ToString(dr["cancellation_reason_name"]));
                    obj.cancellation_remark = ABConvert.ToString(dr["cancellation_remark"]);
                    obj.rejection_reason.SetValue(ABConvert.ToInt32(dr["rejection_reason_id"]), ABConvert.ToString(dr["rejection_reason_name"]));
                    obj.rejection_remark = ABConvert.ToString(dr["rejection_remark"]);
                    obj.pending_remark = ABConvert.ToString(dr["pending_remark"]);
                    obj.completion_code.SetValue(ABConvert.ToInt32(dr["completion_code_id"]), ABConvert.ToString(dr["completion_code_name"]));
                    obj.completion_remark = ABConvert.ToString(dr["completion_remark"]);
                    // These lists come from the datasets loaded before the loop. Each helper
                    // receives the whole dataset together with the request id.
                    obj.AttachmentList = FCMRIDataService.List_DocumentAttachment(ds_attch, obj.id);
                    obj.STCList = FCMRIDataService.GetRequestSTC(ds_stc, obj.id);
                    obj.AssetList = FCMRIDataService.GetDocumentAsset(ds_doc_asset, obj.id);
                    obj.TaskList = FCMRIDataService.GetDocumentTask(ds_doc_task, obj.id);
                    obj.NoteList = FCMRIDataService.GetDocumentNotes(ds_notes, obj.id);
                    obj.SurveyList = FCMRIDataService.GetDocumentSurvey(ds_survey, obj.id);
                    list.Add(obj);
                }
                // The result is a JSON array with one element per main-query row, in the order the
                // query returned them.
                retobj.JsonDataTable = ABConvert.ClassToJson(list);
                retobj.ReturnCode = APIReturnCode.Ok;
                retobj.Message = "";
                return retobj;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetRequestForUser" + Environment.NewLine + ex.Message.ToString());
            }
        }

        #endregion

        #region WorkOrder 

        /// <summary>
        /// Forwards a work order save or update to FCMRIDataService.SaveUpdate_WorkOrder. It uses
        /// the same context lookup and error handling as the request save.
        /// </summary>
        public ABServiceRetObject SaveUpdate_WorkOrder(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENWorkOrderInfo info)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData extdata = APIExtendedData.GetExtendedData(retobj);
                if (extdata == null)
                    return retobj;

                return FCMRIDataService.SaveUpdate_WorkOrder(extdata, master_type, new_mode, info);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_WorkOrder " + Environment.NewLine + ex.Message.ToString());
            }

        }

        /// <summary>
        /// Creates work orders from a stored template. It loads the template through
        /// Display_WorkOrder, overrides the site ids and the scheduled and due dates with the
        /// caller's values, and saves the result in new mode. The dates travel as the strings
        /// received, with no parsing here.
        /// </summary>
        public ABServiceRetObject CreateFLMWorkOrder(string logical_site_ids, int template_id, string scheduled_date, string due_date)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData extdata = APIExtendedData.GetExtendedData(retobj);
                if (extdata == null)
                    return retobj;

                // The template is read as an EtWorkOrder record by its id, and any non-Ok result
                // is returned to the caller as is.
                retobj = FCMRIDataService.Display_WorkOrder(extdata, ZENDAFENMenuMaster.EtWorkOrder, template_id);
                if (retobj.ReturnCode != APIReturnCode.Ok)
                    return retobj;

                // The `as` cast gives null when the JSON does not deserialize into
                // ZENDAFENWorkOrderInfo, and that case is reported as an invalid template id.
                ZENDAFENWorkOrderInfo template_info = ABConvert.JsonToClass(typeof(ZENDAFENWorkOrderInfo), retobj.JsonDataTable) as ZENDAFENWorkOrderInfo;
                if (template_info == null)
                    return new ABServiceRetObject(APIReturnCode.Error, "Invalid template id");

                // logical_site_ids is handed on as the single string the caller supplied.
                template_info.logical_site_ids = logical_site_ids;
                template_info.Date_Scheduled = scheduled_date;
                template_info.Date_Due = due_date;
                // The new work orders point at the template they came from, as List_FLMTemplate
                // reads them. new_mode is true on the save, so it runs as a creation and not an
                // update of the template row.
                template_info.template.id = template_id;
                
                // Every field not set above keeps the value read from the template.
                return FCMRIDataService.SaveUpdate_WorkOrder(extdata, ZENDAFENMenuMaster.EtWorkOrder, true, template_info);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: CreateFLMWorkOrder " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns one work order through FCMRIDataService.Display_WorkOrder. CreateFLMWorkOrder
        /// calls that same method to load its template.
        /// </summary>
        public ABServiceRetObject Display_WorkOrder(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData extdata = APIExtendedData.GetExtendedData(retobj);
                if (extdata == null)
                    return retobj;

                return FCMRIDataService.Display_WorkOrder(extdata, master_type, id);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_WorkOrder" + Environment.NewLine + ex.Message.ToString());
            }
        }

        #endregion

        #region Common Records - Task / STC / Asset / Users / Notes etc..

        /// <summary>
        /// Returns the tasks linked to one record, given by its record type vtype and its id vid,
        /// as JSON.
        /// </summary>
        public ABServiceRetObject Display_DocumentTask(ZENDAFENMenuMaster vtype, int vid)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData extdata = APIExtendedData.GetExtendedData(retobj);
                if (extdata == null)
                    return retobj;
                //workorder task
                List<ZENDAFENDocumentTask> task_list = FCMRIDataService.GetDocumentTask(extdata, vtype, vid);
                // Null and empty lists both give Ok with an empty message and no JsonDataTable set
                // here. Callers see no data rather than an error.
                if (task_list == null || task_list.Count <= 0)
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                retobj.JsonDataTable = ABConvert.ClassToJson(task_list);
                retobj.Message = "";
                retobj.ReturnCode = APIReturnCode.Ok;
                return retobj;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_DocumentTask" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the STC lines of one record as JSON, with item_type passed to GetDocumentSTC as
        /// given.
        /// </summary>
        public ABServiceRetObject Display_DocumentSTC(ZENDAFENMenuMaster vtype, int vid, int item_type) 
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData extdata = APIExtendedData.GetExtendedData(retobj);
                if (extdata == null)
                    return retobj;
                //document stc
                List<ZENDAFENDocumentSTC> stc_list = FCMRIDataService.GetDocumentSTC(extdata, vtype, vid, item_type);
                if (stc_list == null || stc_list.Count <= 0)
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                retobj.JsonDataTable = ABConvert.ClassToJson(stc_list);
                retobj.Message = "";
                retobj.ReturnCode = APIReturnCode.Ok;
                return retobj;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_DocumentSTC" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the asset lines of one record. They come as ZENDAFENDocumentSTC objects, the
        /// same type the STC endpoint uses.
        /// </summary>
        public ABServiceRetObject Display_DocumentAsset(ZENDAFENMenuMaster vtype, int vid) 
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData extdata = APIExtendedData.GetExtendedData(retobj);
                if (extdata == null)
                    return retobj;
                //document asset
                List<ZENDAFENDocumentSTC> ast_list = FCMRIDataService.GetDocumentAsset(extdata, vtype, vid);
                if (ast_list == null || ast_list.Count <= 0)
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                retobj.JsonDataTable = ABConvert.ClassToJson(ast_list);
                retobj.Message = "";
                retobj.ReturnCode = APIReturnCode.Ok;
                return retobj;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_DocumentAsset" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the users linked to one record as JSON, with the same Ok-with-no-data answer
        /// when there are none.
        /// </summary>
        public ABServiceRetObject Display_DocumentUser(ZENDAFENMenuMaster vtype, int vid)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData extdata = APIExtendedData.GetExtendedData(retobj);
                if (extdata == null)
                    return retobj;
                //document user
                List<ZENDAFENDocumentUser> user_list = FCMRIDataService.GetDocumentUser(extdata, vtype, vid);
                if (user_list == null || user_list.Count <= 0)
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                retobj.JsonDataTable = ABConvert.ClassToJson(user_list);
                retobj.Message = "";
                retobj.ReturnCode = APIReturnCode.Ok;
                return retobj;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_DocumentUser" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the notes linked to one record as JSON, with the same Ok-with-no-data answer
        /// when there are none.
        /// </summary>
        public ABServiceRetObject Display_DocumentNotes(ZENDAFENMenuMaster vtype, int vid)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData extdata = APIExtendedData.GetExtendedData(retobj);
                if (extdata == null)
                    return retobj;
                //document notes
                List<ZENDAFENDocumentNotes> notes_list = FCMRIDataService.GetDocumentNotes(extdata, vtype, vid);
                if (notes_list == null || notes_list.Count <= 0)
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                retobj.JsonDataTable = ABConvert.ClassToJson(notes_list);
                retobj.Message = "";
                retobj.ReturnCode = APIReturnCode.Ok;
                return retobj;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_DocumentNotes" + Environment.NewLine + ex.Message.ToString());
            }
        }

        #endregion

        #region Document :- WorkOrder, Incident ..Return Only Users

        /// <summary>
        /// Returns the users linked to one work order, with the record type fixed to EtWorkOrder.
        /// </summary>
        public ABServiceRetObject Get_UserForWorkOrder(int workorder_id)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData extdata = APIExtendedData.GetExtendedData(retobj);
                if (extdata == null)
                    return retobj;

                // There is no empty check here: whatever GetDocumentUser returns, an empty list
                // included, is serialised and reported as Ok. Display_DocumentUser behaves
                // differently in that case.
                List<ZENDAFENDocumentUser> users = FCMRIDataService.GetDocumentUser(extdata, ZENDAFENMenuMaster.EtWorkOrder, workorder_id);
                retobj.JsonDataTable = ABConvert.ClassToJson(users);
                retobj.ReturnCode = APIReturnCode.Ok;
                retobj.Message = "";
                return retobj;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Get_UserForWorkOrder" + Environment.NewLine + ex.Message.ToString());
            }
        }

        #endregion

        #region workorder templates

        /// <summary>
        /// Copies a work order into a new template record in two writes: a header insert, then a
        /// batch that copies its tasks and STC rows under the new template id. A work order can be
        /// turned into a template only once, and a template name may be used only once in
        /// et_work_order.
        /// </summary>
        public ABServiceRetObject WorkOrderSaveAsTemplate(int workorder_id, string template_name)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                // Input is checked before the context lookup, so a blank name or a zero id fails
                // without touching the database. Negative ids pass this check.
                if (string.IsNullOrWhiteSpace(template_name))
                    return new ABServiceRetObject(APIReturnCode.Error, "Invalid Template Name");

                if (workorder_id == 0)
                    return new ABServiceRetObject(APIReturnCode.Error, "Invalid Work Order ID");

                APIExtendedData extdata = APIExtendedData.GetExtendedData(retobj);
                if (extdata == null)
                    return retobj;
                string error = string.Empty;
                // One ad hoc select returns two counts: templates already made from this work
                // order (against_wo_id) and rows already using this name. The name is escaped with
                // MySqlHelper.EscapeString and placed inside quotes; the id is an int, so it goes
                // in as digits.
                DataSet ds = DataAccess.GetData(extdata, DataAccess.GetQuerySubType.GetMisc, out error, new QueryParamML(ParamTypeML.ReplaceInQuery, " select (select count(*) from et_work_order where ifnull(against_wo_id, 0) = " + workorder_id + ") as against_wo_count, "
                                                                                                                                                                                           + " (select count(*) from et_work_order where ifnull(template_name, '') = '" + MySqlHelper.EscapeString(template_name) + "' ) as template_count "));
                if (!string.IsNullOrWhiteSpace(error))
                    return new ABServiceRetObject(APIReturnCode.Error, error);

                // If the count query returns no rows, both duplicate checks are skipped and the
                // insert goes ahead.
                if (!ABConvert.IsEmptyDataSet(ds))
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    // The work order check comes first, so a work order that already has a
                    // template reports that even when the name is also taken.
                    if (ABConvert.ToInt32(dr["against_wo_count"]) > 0)
                        return new ABServiceRetObject(APIReturnCode.Error, "Template already created against this workorder");

                    if (ABConvert.ToInt32(dr["template_count"]) > 0)
                        return new ABServiceRetObject(APIReturnCode.Error, "Template already created with this name");
                }

                List<SetDataInfo> setdata = new List<SetDataInfo>();
                // The header insert takes, in this order, the source work order id, the name, the
                // current local time, the calling user and the template record type number.
                setdata.Add(new SetDataInfo(DataAccess.SetQuerySubType.WorkOrderSaveAsTemplate,
                                    new QueryParamML(ParamTypeML.Int, workorder_id),
                                    new QueryParamML(ParamTypeML.String, template_name),
                                    new QueryParamML(ParamTypeML.DateTime, DateTime.Now),
                                    new QueryParamML(ParamTypeML.Int, extdata.user_id),
                                    new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtWorkOrderTemplate.GetHashCode())));
                retobj = DataAccess.SetData(extdata, setdata);
                if (retobj.ReturnCode == APIReturnCode.Ok)
                {
                    // The new template id is read back from setdata[0] after SetData has run. The
                    // list is then cleared and reused for the copy batch.
                    long template_id = setdata[0].NewInsertedID;
                    setdata.Clear();

                    // Tasks and STC rows are copied from the source work order in a second batch.
                    // The returned retobj is the header insert's result unless this batch fails.
                    setdata.Add(new SetDataInfo(DataAccess.SetQuerySubType.WorkOrderSaveAsTemplateTask,
                                        new QueryParamML(ParamTypeML.Int, workorder_id),
                                        new QueryParamML(ParamTypeML.Int, template_id),
                                        new QueryParamML(ParamTypeML.DateTime, DateTime.Now),
                                        new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtWorkOrder.GetHashCode())));
                    // The STC copy takes the same four parameters, in the same order, as the task
                    // copy.
                    setdata.Add(new SetDataInfo(DataAccess.SetQuerySubType.WorkOrderSaveAsTemplateSTC,
                                        new QueryParamML(ParamTypeML.Int, workorder_id),
                                        new QueryParamML(ParamTypeML.Int, template_id),
                                        new QueryParamML(ParamTypeML.DateTime, DateTime.Now),
                                        new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtWorkOrder.GetHashCode())));
                    // The copy runs as a separate SetData call from the header insert. If the copy
                    // fails, this method leaves the header row from the first call in place.
                    ABServiceRetObject copy_ret = DataAccess.SetData(extdata, setdata);
                    if (copy_ret.ReturnCode != APIReturnCode.Ok)
                        retobj = copy_ret;
                }

                // Returns the header insert's result, or the copy result when the copy failed. A
                // failed header insert skips the copy entirely.
                return retobj;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: WorkOrderSaveAsTemplate " + Environment.NewLine + ex.Message.ToString());
            }
        }

        #endregion

    }
}
