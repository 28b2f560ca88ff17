/*
 * Serves the service calls for field work: listing work orders, requests, templates and
 * notifications, showing a site's detail, assets and history, and saving the status of a task on a
 * document. Every method follows the same path. It starts from an Error result and gets the
 * caller's extended data (user id and name), returning early if that is null. It then runs one
 * named query through DataAccess and puts the rows on the result as JSON. A query error message
 * becomes an Error result, an empty data set becomes Ok with no data, and an exception is logged
 * and returned as Error carrying the method name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ZENDAFEN
{
    public partial class ZENDAFENDataService : ICMRIDataService
    {
        /// <summary>
        /// Saves a task's completion state and its response against the document given by vtype and
        /// vid. The response lands in one of three columns chosen by resp_type. The work is done as
        /// a single SetData call carrying one SetDataInfo.
        /// </summary>
        public ABServiceRetObject UpdateDocumentTaskStatus(int vid, ZENDAFENMenuMaster vtype,
            string task_instruction, ZENDAFENWorkOrderTaskType resp_type, string resp_selection, string resp_text, double resp_reading,
            bool completed, string completed_datetime, string task_comment)
        {
            // The result starts as Error, so any early return before the final step reports
            // failure unless something changes it.
            ABServiceRetObject retOb = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                // GetExtendedData is handed the pending result, and a null return ends the call
                // with that result as it then stands. The user_id and name it carries are stamped
                // on the update below.
                APIExtendedData ed = APIExtendedData.GetExtendedData(retOb);

                if (ed == null)
                    return retOb;

                // SetData takes a list, but this method only ever adds one entry to it.
                List<SetDataInfo> updDataList = new List<SetDataInfo>();

                // resp_type picks both the target column and the value; the two response arguments
                // it does not pick are ignored. For example, response_reading with resp_reading
                // 12.5 writes 12.5 as a Decimal to meter_reading, and resp_selection and resp_text
                // go unused.
                string resp_type_field = "";
                QueryParamML resp_type_value;

                // Any resp_type other than reading or selection falls through to the text branch,
                // so a new task type would be saved as text unless a branch is added here.
                if (resp_type == ZENDAFENWorkOrderTaskType.response_reading)
                {
                    resp_type_field = "meter_reading";
                    resp_type_value = new QueryParamML(ParamTypeML.Decimal, resp_reading);
                }
                else if (resp_type == ZENDAFENWorkOrderTaskType.response_selection)
                {
                    resp_type_field = "response_selection";
                    resp_type_value = new QueryParamML(ParamTypeML.String, resp_selection);
                }
                else
                {
                    resp_type_field = "response_text";
                    resp_type_value = new QueryParamML(ParamTypeML.String, resp_text);
                }

                // The parameters carry no names, so their order in this call is what ties each
                // value to its place in the UpdateDocumentTaskStatus query. The column name goes
                // in as ReplaceInQuery text rather than as a typed value. completed becomes 1 or
                // 0. The document type goes in as the GetHashCode of the vtype member, and
                // resp_type is also sent by its enum name.
                updDataList.Add(new SetDataInfo(DataAccess.SetQuerySubType.UpdateDocumentTaskStatus,
                                                new QueryParamML(ParamTypeML.Int, completed ? 1 : 0),
                                                new QueryParamML(ParamTypeML.DateTime, completed_datetime),
                                                new QueryParamML(ParamTypeML.Int, ed.user_id),
                                                new QueryParamML(ParamTypeML.String, ed.name),
                                                new QueryParamML(ParamTypeML.ReplaceInQuery, resp_type_field),
                                                resp_type_value,
                                                new QueryParamML(ParamTypeML.String, resp_type.ToString()),
                                                new QueryParamML(ParamTypeML.Int, vtype.GetHashCode()),
                                                new QueryParamML(ParamTypeML.Int, vid),
                                                new QueryParamML(ParamTypeML.String, task_instruction),
                                                new QueryParamML(ParamTypeML.String, task_comment)));

                // The result of SetData is returned directly, so its return code and message reach
                // the caller unchanged.
                return DataAccess.SetData(ed, updDataList);
            }
            catch (Exception ex)
            {
                // The logger is given no extended data here, only the method, the exception and
                // its message.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                // A fresh Error result replaces retOb so the caller sees the method name followed
                // by the exception message on a new line.
                return new ABServiceRetObject(APIReturnCode.Error, "API: UpdateDocumentTaskStatus " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Lists work orders for the caller. status 2 returns templates, 1 closed orders, 0 open
        /// ones, and any other value applies no status filter but keeps the visibility and project
        /// filters. Besides the list, it returns site and user coordinates filtered the same way.
        /// </summary>
        public ABServiceRetObject List_WorkOrder(int status)
        {
            ABServiceRetObject retOb = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ed = APIExtendedData.GetExtendedData(retOb);

                if (ed == null)
                    return retOb;

                // errMsg is filled by GetData through its out parameter and stays empty when the
                // query runs cleanly.
                string errMsg = string.Empty;
                // filterCondition is SQL text appended inside the List_WorkOrder query. It is also
                // reused for the coordinate lookups, so it stays empty on the template branch.
                string filterCondition = "";
                DataSet ds = null;

                // Templates are found by a separate query keyed only on the user id, and none of
                // the filters below apply to them.
                if (status == 2) //Templates
                {
                    ds = DataAccess.GetData(ed, DataAccess.GetQuerySubType.List_WorkOrderTemplate, out errMsg,
                                                                                                   new QueryParamML(ParamTypeML.Int, ed.user_id));
                }
                else
                {
                    // Every clause starts with "and" so that it can be appended after a condition
                    // already present in the target query.
                    filterCondition += " and wo.vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode();

                    // A work order is visible if any one of these holds: the user is listed on it
                    // in et_document_users, it belongs to the user's department or sub-department,
                    // or strict_wo_list is null or 0 on the joined department or sub-department.
                    // The clauses name wo, mst_departments and mst_sub_departments, so they only
                    // work in a query that uses those aliases.
                    filterCondition += " and ( wo.id in (select vid from et_document_users where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() + 
                                                        " and user_id = " + ed.user_id + ") " +
                                            " or wo.Department_PK = (select department_id from mst_users where id = " + ed.user_id + ") " +
                                            " or wo.Sub_Department_PK = (select subdepartment_id from mst_users where id = " + ed.user_id + ") " +
                                            " or ifnull(mst_departments.strict_wo_list,0) = 0 " +
                                            " or ifnull(mst_sub_departments.strict_wo_list,0) = 0 " +
                                         " ) ";

                    // A null wo_status_pk counts as 0 through ifnull, so an order with no status
                    // is listed as open unless Closed's code is 0. For example, status 1 adds "And
                    // ifnull(wo.wo_status_pk,0) = " followed by the Closed code.
                    if (status == 1) //Closed WO
                        filterCondition += " And ifnull(wo.wo_status_pk,0) = " + ZENDAFENWorkOrderStatus.Closed.GetHashCode();
                    else if (status == 0)//Open WO
                        filterCondition += " And ifnull(wo.wo_status_pk,0) <> " + ZENDAFENWorkOrderStatus.Closed.GetHashCode();

                    // Work orders in projects the user holds a DisallowProjects right for are
                    // removed, whatever the status filter.
                    filterCondition += " and wo.Project_PK not in (select master_id from mst_user_rights where right_type = " + ZENDAFENUserRightType.DisallowProjects.GetHashCode() + " and user_id = " + ed.user_id + ") ";

                    ds = DataAccess.GetData(ed, DataAccess.GetQuerySubType.List_WorkOrder, out errMsg,
                                                    new QueryParamML(ParamTypeML.ReplaceInQuery, filterCondition));
                }

                // A query error is checked before the empty test, so a failed query is reported as
                // Error rather than as an empty Ok.
                if (!string.IsNullOrWhiteSpace(errMsg))
                    return new ABServiceRetObject(APIReturnCode.Error, errMsg);

                // No rows is a success with an empty message and no JSON, not an error.
                if (ABConvert.IsEmptyDataSet(ds)) //No record found
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                // Only the first table of the data set is serialized; any other table is ignored.
                retOb.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);
                // The same filterCondition goes to both coordinate lookups, so they are built from
                // the same filter text as the list. For templates that text is empty.
                retOb.JsonDataTableExtn = FCMRIDataService.GetSiteCoordinate(ed, ZENDAFENMenuMaster.EtWorkOrder, filterCondition);
                retOb.JsonDataTableExtn2 = FCMRIDataService.GetUserCoordinate(ed, ZENDAFENMenuMaster.EtWorkOrder, filterCondition);

                // retOb is reused and switched to Ok only after all three JSON fields are set, so
                // an exception partway through still leads to an Error result from the catch.
                retOb.ReturnCode = APIReturnCode.Ok;
                retOb.Message = "";
                return retOb;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: List_WorkOrder" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Lists work orders linked to one request. Both the request id and the caller's user id go
        /// to the query, and it returns the raw first table as JSON.
        /// </summary>
        public ABServiceRetObject List_WorkOrderForRequest(int request_id)
        {
            ABServiceRetObject retOb = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ed = APIExtendedData.GetExtendedData(retOb);

                if (ed == null)
                    return retOb;

                string errMsg = string.Empty;

                DataSet ds = DataAccess.GetData(ed, DataAccess.GetQuerySubType.List_WorkOrderForRequest, out errMsg,
                                                                                    new QueryParamML(ParamTypeML.Int, request_id),
                                                                                    new QueryParamML(ParamTypeML.Int, ed.user_id)
                );

                if (!string.IsNullOrWhiteSpace(errMsg))
                    return new ABServiceRetObject(APIReturnCode.Error, errMsg);

                if (ABConvert.IsEmptyDataSet(ds)) //No record found
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                retOb.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);

                retOb.ReturnCode = APIReturnCode.Ok;
                retOb.Message = "";
                return retOb;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: List_WorkOrderForRequest" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the rows of one FLM template by id as a raw JSON table. Unlike the other
        /// methods, no user id is passed.
        /// </summary>
        public ABServiceRetObject List_FLMTemplate(int template_id)
        {
            ABServiceRetObject retOb = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ed = APIExtendedData.GetExtendedData(retOb);

                if (ed == null)
                    return retOb;

                string errMsg = string.Empty;

                DataSet ds = DataAccess.GetData(ed, DataAccess.GetQuerySubType.List_FLMTemplate, out errMsg,
                                                                                    new QueryParamML(ParamTypeML.Int, template_id)
                );

                if (!string.IsNullOrWhiteSpace(errMsg))
                    return new ABServiceRetObject(APIReturnCode.Error, errMsg);

                if (ABConvert.IsEmptyDataSet(ds)) //No record found
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                retOb.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);

                retOb.ReturnCode = APIReturnCode.Ok;
                retOb.Message = "";
                return retOb;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: List_FLMTemplate" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Lists requests mapped into ZENDAFENRequestInfo objects. status 0 gives everything except
        /// closed and rejected, 1 gives closed, 3 gives rejected, and any other value, such as 2,
        /// applies no status filter. Projects the user is barred from are always left out.
        /// </summary>
        public ABServiceRetObject List_Request(int status)
        {
            ABServiceRetObject retOb = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ed = APIExtendedData.GetExtendedData(retOb);

                if (ed == null)
                    return retOb;

                string errMsg = string.Empty;
                string filterCondition = "";

                // A null status_pk is treated as 0, so such a request is counted as neither Closed
                // nor Rejected unless one of those codes is 0. For example, status 0 builds "not
                // in (" followed by the Closed and Rejected codes.
                if(status == 0)// All except closed and rejected 
                    filterCondition += " And ifnull(r.status_pk, 0) not in (" + ZENDAFENRequestStatus.Closed.GetHashCode() + ", " + ZENDAFENRequestStatus.Rejected.GetHashCode() + ")"; 

                else if(status == 1)//Closed
                    filterCondition += " And ifnull(r.status_pk, 0) = " + ZENDAFENRequestStatus.Closed.GetHashCode(); 

                else if(status == 3)//Rejected
                    filterCondition += " And ifnull(r.status_pk, 0) = " + ZENDAFENRequestStatus.Rejected.GetHashCode(); 

                // This project rule is appended after the status branch, so it holds for every
                // status value, including those with no status filter.
                filterCondition += " and r.project_pk not in (select master_id from mst_user_rights where right_type = " + ZENDAFENUserRightType.DisallowProjects.GetHashCode() + " and user_id = " + ed.user_id + ") ";

                DataSet ds = DataAccess.GetData(ed, DataAccess.GetQuerySubType.List_Request, out errMsg,
                                    new QueryParamML(ParamTypeML.ReplaceInQuery, filterCondition));

                if (!string.IsNullOrWhiteSpace(errMsg))
                    return new ABServiceRetObject(APIReturnCode.Error, errMsg);

                if (ABConvert.IsEmptyDataSet(ds)) //No record found
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                // Rows are mapped into request objects, not sent as a raw table, so the JSON shape
                // comes from ZENDAFENRequestInfo.
                List<ZENDAFENRequestInfo> request_list = new List<ZENDAFENRequestInfo>();

                // Every row becomes one request object. Each lookup field is filled as an id and
                // name pair through SetValue, and each date is parsed and then formatted back to a
                // string through ABConvert.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    ZENDAFENRequestInfo reqObj = new ZENDAFENRequestInfo();

                    reqObj.id = ABConvert.ToInt32(dr["id"]);
                    reqObj.site_physical.SetValue(ABConvert.ToInt32(dr["site_p_pk"]), ABConvert.ToString(dr["site_p_name"]));
                    reqObj.site_logical.SetValue(ABConvert.ToInt32(dr["site_l_pk"]), ABConvert.ToString(dr["site_l_name"]));
                    reqObj.request_type.SetValue(ABConvert.ToInt32(dr["request_type_pk"]), ABConvert.ToString(dr["request_type_name"]));
                    reqObj.request_description_type.SetValue(ABConvert.ToInt32(dr["request_description_type_id"]), ABConvert.ToString(dr["request_description_type_name"]));
                    reqObj.category.SetValue(ABConvert.ToInt32(dr["category_pk"]), ABConvert.ToString(dr["category_name"]));
                    reqObj.organization.SetValue(ABConvert.ToInt32(dr["organization_pk"]), ABConvert.ToString(dr["organization_name"]));
                    reqObj.priority.SetValue(ABConvert.ToInt32(dr["priority_pk"]), ABConvert.ToString(dr["priority_name"]));
                    reqObj.severity.SetValue(ABConvert.ToInt32(dr["severity_pk"]), ABConvert.ToString(dr["severity_name"]));
                    reqObj.tt_id = ABConvert.ToString(dr["tt_id"]);
                    reqObj.owner.SetValue(ABConvert.ToInt32(dr["owner_pk"]), ABConvert.ToString(dr["owner_name"]));
                    reqObj.status.SetValue(ABConvert.ToInt32(dr["status_pk"]), ABConvert.ToString(dr["status_name"]));
                    reqObj.description = ABConvert.ToString(dr["description"]);
                    // Snag descriptions are fetched with a separate call for each request, so the
                    // number of calls grows with the number of rows.
                    reqObj.snag_description_list = FCMRIDataService.Display_SnagDescription(ed, ZENDAFENMenuMaster.EtRequest, reqObj.id);
                    reqObj.sla_restoration = ABConvert.ToDouble(dr["sla"]);
                    reqObj.sla_transit = ABConvert.ToDouble(dr["sla_transit"]);
                    reqObj.date_requested = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_requested"]));                    
                    reqObj.date_logged = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_logged"]));                    
                    reqObj.date_confirmed = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_confirmed"]));                    
                    reqObj.date_due = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_due"]));                    
                    reqObj.date_resolved = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_resolved"]));                    
                    reqObj.date_assigned = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_assigned"]));                    
                    reqObj.date_rejected = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_rejected"]));                    
                    reqObj.date_arrived = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_arrived"]));                    
                    reqObj.date_closed = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["date_closed"]));                    
                    // service_impact is true only when the column converts to exactly 1; any other
                    // value, 2 included, gives false.
                    reqObj.service_impact = ABConvert.ToInt32(dr["service_impact"]) == 1;
                    reqObj.sla_clock_start = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["sla_clock_start"]));
                    reqObj.project.SetValue(ABConvert.ToInt32(dr["project_pk"]), ABConvert.ToString(dr["project_name"]));
                    reqObj.cancellation_reason.SetValue(ABConvert.ToInt32(dr["cancellation_reason_id"]), ABConvert.ToString(dr["cancellation_reason_name"]));
                    reqObj.cancellation_remark = ABConvert.ToString(dr["cancellation_remark"]);
                    reqObj.rejection_reason.SetValue(ABConvert.ToInt32(dr["rejection_reason_id"]), ABConvert.ToString(dr["rejection_reason_name"]));
                    reqObj.rejection_remark = ABConvert.ToString(dr["rejection_remark"]);
                    reqObj.pending_remark = ABConvert.ToString(dr["pending_remark"]);
                    reqObj.completion_code.SetValue(ABConvert.ToInt32(dr["completion_code_id"]), ABConvert.ToString(dr["completion_code_name"]));
                    reqObj.completion_remark = ABConvert.ToString(dr["completion_remark"]);
                    // The completion minutes are given only for closed requests, and as an empty
                    // string otherwise, so a figure stored on an open request is not shown. For
                    // example, a closed request with 90 in the column yields "90".
                    if (reqObj.status.id == ZENDAFENRequestStatus.Closed.GetHashCode())
                        reqObj.completion_minute = ABConvert.ToInt32(dr["completion_minute"]).ToString();
                    else
                        reqObj.completion_minute = "";

                    // The object is added only after all fields are set, so a conversion exception
                    // on any row goes to the catch and no partial list is returned.
                    reqObj.assigned_to_user_names = ABConvert.ToString(dr["assigned_to_user_names"]);
                    request_list.Add(reqObj);
                }

                // Unlike the work order list, the JSON here is the serialized object list, so its
                // field names come from ZENDAFENRequestInfo and not from the query's columns.
                retOb.JsonDataTable = ABConvert.ClassToJson(request_list);
                // The coordinate lookups get the request filter under the EtRequest menu type, so
                // the filter text must fit the alias r used in the request query.
                retOb.JsonDataTableExtn = FCMRIDataService.GetSiteCoordinate(ed, ZENDAFENMenuMaster.EtRequest, filterCondition);
                retOb.JsonDataTableExtn2 = FCMRIDataService.GetUserCoordinate(ed, ZENDAFENMenuMaster.EtRequest, filterCondition);

                retOb.ReturnCode = APIReturnCode.Ok;
                retOb.Message = "";
                return retOb;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: List_Request" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the work orders of the calling user by passing true and the caller's user id to
        /// the shared helper, whose result is returned as is.
        /// </summary>
        public ABServiceRetObject Get_WorkOrderForUser()
        {
            ABServiceRetObject retOb = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ed = APIExtendedData.GetExtendedData(retOb);

                if (ed == null)
                    return retOb;

                return FCMRIDataService.Get_WorkOrderListForUser(ed, true, ed.user_id);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Get_WorkOrderForUser" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Uses the same helper as Get_WorkOrderForUser, but passes false with a logical site id
        /// instead of a user id.
        /// </summary>
        public ABServiceRetObject Get_WorkOrderForSite(int logical_site_id)
        {
            ABServiceRetObject retOb = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ed = APIExtendedData.GetExtendedData(retOb);

                if (ed == null)
                    return retOb;

                return FCMRIDataService.Get_WorkOrderListForUser(ed, false, logical_site_id);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Get_WorkOrderForSite" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Builds one site detail object from a query in which every row carries the same site
        /// columns plus one asset. The site fields are read from the first row only, and assets are
        /// read from every row.
        /// </summary>
        public ABServiceRetObject Get_SiteDetail(int logical_site_id)
        {
            ABServiceRetObject retOb = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ed = APIExtendedData.GetExtendedData(retOb);

                if (ed == null)
                    return retOb;

                string errMsg = string.Empty;

                DataSet ds = DataAccess.GetData(ed, DataAccess.GetQuerySubType.Get_SiteDetail, out errMsg,
                                                                                    new QueryParamML(ParamTypeML.Int, logical_site_id)
                );

                if (!string.IsNullOrWhiteSpace(errMsg))
                    return new ABServiceRetObject(APIReturnCode.Error, errMsg);

                if (ABConvert.IsEmptyDataSet(ds)) //No record found
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                // Rows[0] exists at this point because the empty case has already returned; the
                // site fields of any later rows are not read.
                DataRow dr = ds.Tables[0].Rows[0];
                ZENDAFENSiteDetail siteObj = new ZENDAFENSiteDetail();

                siteObj.logical_site_id = ABConvert.ToInt32(dr["logical_site_id"]);
                siteObj.site_code = ABConvert.ToString(dr["physical_site_code"]);
                siteObj.region = ABConvert.ToString(dr["Region"]);
                siteObj.area = ABConvert.ToString(dr["area"]);
                siteObj.address = ABConvert.ToString(dr["address"]);
                siteObj.building = ABConvert.ToString(dr["Building_Name"]);
                siteObj.floor = ABConvert.ToString(dr["Floor_Number"]);
                siteObj.room_type = ABConvert.ToString(dr["Room_Type"]);
                siteObj.logical_latitude = ABConvert.ToString(dr["L_latitude"]);
                siteObj.logical_longitude = ABConvert.ToString(dr["L_longitude"]);
                siteObj.physical_latitude = ABConvert.ToString(dr["p_Latitude"]);
                siteObj.physical_longitude = ABConvert.ToString(dr["p_Longitude"]);
                siteObj.access_procedure = ABConvert.ToString(dr["Access_Procedure"]);


                // Every row, the first included, adds one asset to asset_list, so a site query
                // that returns n rows gives n assets.
                foreach (DataRow dataRow in ds.Tables[0].Rows)
                {
                    ZENDAFENDocumentSTC item = new ZENDAFENDocumentSTC();
                    // Every item is typed as Asset, and its category is given id 0 and only the
                    // asset_type text, since the query gives no category id.
                    item.item_type.SetValue((int)ZENDAFENRequestItemType.Asset, "Asset");
                    // This reads the description column, while Get_AssetForSite reads asset_name
                    // for the same field, so the two queries return different column names.
                    item.item.name = ABConvert.ToString(dataRow["description"]);
                    item.Manufacturer = ABConvert.ToString(dataRow["Manufacturer_name"]);
                    item.qty = ABConvert.ToDouble(dataRow["Assets_Quantity"]);
                    item.item_model_no = ABConvert.ToString(dataRow["Asset_Model_Number"]);
                    item.item_part_no = ABConvert.ToString(dataRow["Asset_Part_Number"]);
                    item.Category.SetValue(0, ABConvert.ToString(dataRow["asset_type"]));
                    siteObj.asset_list.Add(item);
                }

                // Notes and attachments are looked up under MstSiteLogical using the logical site
                // id read back from the row, not the argument, so the two differ only if the query
                // returns another id.
                siteObj.NoteList = FCMRIDataService.GetDocumentNotes(ed, ZENDAFENMenuMaster.MstSiteLogical, siteObj.logical_site_id);
                siteObj.AttachmentList = FCMRIDataService.List_DocumentAttachment(ed, ZENDAFENMenuMaster.MstSiteLogical, siteObj.logical_site_id);

                // The whole site object, asset list, notes and attachments included, is serialized
                // as one JSON value.
                retOb.JsonDataTable = ABConvert.ClassToJson(siteObj);
                retOb.ReturnCode = APIReturnCode.Ok;
                retOb.Message = "";
                return retOb;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Get_SiteDetail" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the assets of a logical site as a JSON list of document items typed as Asset,
        /// the same way Get_SiteDetail builds its asset list but from a separate query.
        /// </summary>
        public ABServiceRetObject Get_AssetForSite(int logical_site_id)
        {
            ABServiceRetObject retOb = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ed = APIExtendedData.GetExtendedData(retOb);

                if (ed == null)
                    return retOb;

                string errMsg = string.Empty;

                DataSet ds = DataAccess.GetData(ed, DataAccess.GetQuerySubType.Get_AssetForSite, out errMsg,
                                                                                    new QueryParamML(ParamTypeML.Int, logical_site_id)
                );

                if (!string.IsNullOrWhiteSpace(errMsg))
                    return new ABServiceRetObject(APIReturnCode.Error, errMsg);

                if (ABConvert.IsEmptyDataSet(ds)) //No record found
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                List<ZENDAFENDocumentSTC> asset_list = new List<ZENDAFENDocumentSTC>();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    ZENDAFENDocumentSTC item = new ZENDAFENDocumentSTC();
                    item.item_type.SetValue((int)ZENDAFENRequestItemType.Asset, "Asset");
                    item.item.name = ABConvert.ToString(dr["asset_name"]);
                    item.Manufacturer = ABConvert.ToString(dr["Manufacturer_name"]);
                    item.qty = ABConvert.ToDouble(dr["Assets_Quantity"]);
                    item.item_model_no = ABConvert.ToString(dr["Asset_Model_Number"]);
                    item.item_part_no = ABConvert.ToString(dr["Asset_Part_Number"]);
                    item.Category.SetValue(0, ABConvert.ToString(dr["asset_type"]));
                    asset_list.Add(item);
                }

                retOb.JsonDataTable = ABConvert.ClassToJson(asset_list);
                retOb.ReturnCode = APIReturnCode.Ok;
                retOb.Message = "";
                return retOb;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Get_AssetForSite" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns notifications of one type. RequestRejected queries by the caller's name, and
        /// UserDepartmentAssistanceRequired by the caller's user id.
        /// </summary>
        public ABServiceRetObject GetNotification(ZENDAFENNotificationType notification_type)
        {
            ABServiceRetObject retOb = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ed = APIExtendedData.GetExtendedData(retOb);

                if (ed == null)
                    return retOb;

                string errMsg = string.Empty;
                DataSet ds = null;
                
                // For any other notification type no query runs, so ds stays null and errMsg
                // empty, and the result then depends on how IsEmptyDataSet treats null.
                switch (notification_type)
                {
                    case ZENDAFENNotificationType.RequestRejected:
                        ds = DataAccess.GetData(ed, DataAccess.GetQuerySubType.GetNotification_RequestRejected, out errMsg,
                                                                                        new QueryParamML(ParamTypeML.String, ed.name));
                        break;
                    case ZENDAFENNotificationType.UserDepartmentAssistanceRequired:
                        ds = DataAccess.GetData(ed, DataAccess.GetQuerySubType.GetNotification_UserDepartmentAssistanceRequired, out errMsg,
                                                                                        new QueryParamML(ParamTypeML.Int, ed.user_id));
                        break;
                }

                if (!string.IsNullOrWhiteSpace(errMsg))
                    return new ABServiceRetObject(APIReturnCode.Error, errMsg);


                if (ABConvert.IsEmptyDataSet(ds)) //No record found
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                retOb.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);

                retOb.ReturnCode = APIReturnCode.Ok;
                retOb.Message = "";
                return retOb;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetNotification" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the history rows of a logical site as a raw JSON table from the first table of
        /// the data set, with the same error and empty handling as the other methods.
        /// </summary>
        public ABServiceRetObject Get_SiteHistoryDetail(int logical_site_id)
        {
            ABServiceRetObject retOb = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData ed = APIExtendedData.GetExtendedData(retOb);

                if (ed == null)
                    return retOb;

                string errMsg = string.Empty;

                DataSet ds = DataAccess.GetData(ed, DataAccess.GetQuerySubType.Get_SiteHistoryDetail, out errMsg,
                                                                                    new QueryParamML(ParamTypeML.Int, logical_site_id)
                );

                if (!string.IsNullOrWhiteSpace(errMsg))
                    return new ABServiceRetObject(APIReturnCode.Error, errMsg);

                if (ABConvert.IsEmptyDataSet(ds)) //No record found
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                retOb.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);
                retOb.ReturnCode = APIReturnCode.Ok;
                retOb.Message = "";
                return retOb;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Get_SiteHistoryDetail" + Environment.NewLine + ex.Message.ToString());
            }
        }
    }
}
