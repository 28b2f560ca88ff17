/*
 * Serves dashboard and configuration requests by building SQL text, running it through DataAccess
 * and packing each result table as JSON into the fields of one ABServiceRetObject. Every method
 * follows the same order: start from an Error reply, get the caller's extended data from
 * APIExtendedData and stop if there is none, then run the queries one after another. The first
 * non-blank ResultMessage ends the call, and Ok is set only after the last query. A result that
 * ZENDAFENValidateData rejects leaves its field unset without failing the call. Save methods
 * collect SetDataInfo steps and return the reply of DataAccess.SetData, and any exception is
 * logged and answered as an Error that names the method.
 */
using System.Data;
using System;
using System.Reflection;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Web;
using System.Runtime.Serialization.Json;

namespace ZENDAFEN
{
    //If we need return data needed by the ZENDAFEN User Interface.
    public partial class ZENDAFENDataService : ICMRIDataService
    {
        #region GetWorkOrderDashboard
        /// <summary>
        /// Builds the work-order dashboard from six queries. The tables land in JsonDataTable (open
        /// by status), JsonDataTableExtn (created and closed per month), Extn2 (open by category),
        /// Extn6 (open by sub-department), Extn3 (open by department), Extn4 (top ten users) and
        /// Extn5 (open list), so the field numbers do not follow query order.
        /// </summary>
        public ABServiceRetObject GetWorkOrderDashboard()
        {
            // Starts as an Error reply, so any return before the end of the try reports failure.
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                // GetExtendedData receives the reply object. A null result stops the call, and
                // retobj goes back as it stands.
                var extn = APIExtendedData.GetExtendedData(retobj);
                if (extn == null) return retobj;
                string ResultMessage = String.Empty;
                // Counts open work orders per status label. The CASE body comes from
                // GetEnumCaseQuery and appears twice, in SELECT and GROUP BY, so both copies must
                // stay identical. Closed and Rejected are excluded by their GetHashCode values. A
                // row whose wo_status_pk is null fails the NOT IN and is not counted at all.
                string Query = @" Select (Case IFNULL(et_work_order.wo_status_pk,0) "
                               + DataAccess.GetEnumCaseQuery(typeof(ZENDAFENWorkOrderStatus)) + @" end) as status, Count(*) as OpenWorkOrder " +
                                @" from et_work_order " +
                                @" where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()
                                 + @" And wo_status_pk not in (" + ZENDAFENWorkOrderStatus.Closed.GetHashCode()
                                 + @", " + ZENDAFENWorkOrderStatus.Rejected.GetHashCode()
                                 + @") Group By (Case IFNULL(et_work_order.wo_status_pk,0) "
                                     + DataAccess.GetEnumCaseQuery(typeof(ZENDAFENWorkOrderStatus))
                               + @" end) ";

                // The whole SQL text goes in as one ReplaceInQuery parameter under GetMisc. A
                // failure reported in ResultMessage ends the call on the next line.
                DataSet ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                      new QueryParamML(ParamTypeML.ReplaceInQuery, Query));
                // Returns a new Error reply that carries only the message, so tables that earlier
                // queries put into retobj are dropped.
                if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                // IsNotValidDataSet is negated: only a usable DataSet fills the field. An empty
                // result leaves JsonDataTable unset while the call still ends Ok.
                if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                {
                    retobj.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);
                }
                // Groups by month of Date_Created over the six months before Now(), so the oldest
                // month is usually partial. TotalCreated counts work orders created in each month.
                // The correlated subquery TotalClosed counts work orders closed in the same
                // calendar month, whenever they were created. The label is a two-digit month, a
                // dash and a four-digit year, and with no ORDER BY the rows come in whatever order
                // the database yields.
                Query = @" select date_format(Date_Created, '%m-%Y') as month, count(*) as TotalCreated, " +
                        @" (select count(*) from et_work_order wo_close " +
                        @" where wo_close.vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() + @" and wo_close.date_closed is not null and month(wo_close.date_closed) = month(et_work_order.Date_Created) and year(wo_close.date_closed) = year(et_work_order.Date_Created)) as TotalClosed " +
                        @" from et_work_order " +
                        @" where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()
                        + @" And Date_Created >= date_add(Now(), interval - 6 month) "
                        + @" Group By date_format(Date_Created, '%m-%Y') ";
                ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                     new QueryParamML(ParamTypeML.ReplaceInQuery, Query));
                if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                {
                    retobj.JsonDataTableExtn = ABConvert.DataTableToJSon(ds.Tables[0]);
                }
                // Open work orders per WO_Category, with the same Closed and Rejected exclusion as
                // the status query.
                Query = @" Select WO_Category, Count(*) as OpenWorkOrder " +
                        @" from et_work_order " +
                        @" where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()
                        + @" And wo_status_pk not in (" + ZENDAFENWorkOrderStatus.Closed.GetHashCode()
                        + @", " + ZENDAFENWorkOrderStatus.Rejected.GetHashCode()
                        + @") Group By WO_Category ";
                ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                     new QueryParamML(ParamTypeML.ReplaceInQuery, Query));
                if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                {
                    retobj.JsonDataTableExtn2 = ABConvert.DataTableToJSon(ds.Tables[0]);
                }
                // The left outer join keeps work orders without a sub-department, and they group
                // under a null name. The result goes to JsonDataTableExtn6.
                Query = @" Select mst_sub_departments.name as sub_department, Count(*) as OpenWorkOrder " +
                        @" from et_work_order " +
                        @" left outer join mst_sub_departments on mst_sub_departments.id = et_work_order.Sub_Department_PK " +
                        @" where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()
                        + @" And wo_status_pk not in (" + ZENDAFENWorkOrderStatus.Closed.GetHashCode()
                        + @", " + ZENDAFENWorkOrderStatus.Rejected.GetHashCode()
                        + @") Group By mst_sub_departments.name ";
                ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                     new QueryParamML(ParamTypeML.ReplaceInQuery, Query));
                if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                {
                    retobj.JsonDataTableExtn6 = ABConvert.DataTableToJSon(ds.Tables[0]);
                }
                // Same shape per department; the result goes to JsonDataTableExtn3.
                Query = @" Select mst_departments.name as department, Count(*) as OpenWorkOrder " +
                        @" from et_work_order " +
                        @" left outer join mst_departments on mst_departments.id = et_work_order.Department_PK " +
                        @" where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()
                        + @" And wo_status_pk not in (" + ZENDAFENWorkOrderStatus.Closed.GetHashCode()
                        + @", " + ZENDAFENWorkOrderStatus.Rejected.GetHashCode()
                        + @") Group By mst_departments.name ";
                ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                     new QueryParamML(ParamTypeML.ReplaceInQuery, Query));
                if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                {
                    retobj.JsonDataTableExtn3 = ABConvert.DataTableToJSon(ds.Tables[0]);
                }
                // Counts open work orders per user through the et_document_users links, so a work
                // order linked to three users adds one to each of them. A link whose work order
                // row is missing has a null status, fails the NOT IN and is dropped. ORDER BY with
                // LIMIT 10 keeps the ten highest counts, and the database decides ties at the cut.
                Query = @" select mst_users.name as user_name, count(*) as OpenWorkOrder " +
                        @" from et_document_users wo_user " +
                        @" left outer join mst_users on mst_users.id = wo_user.User_id " +
                        @" left outer join et_work_order on et_work_order.id = wo_user.vid " +
                        @" where wo_user.vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()
                        + @" and et_work_order.wo_status_pk not in (" + ZENDAFENWorkOrderStatus.Closed.GetHashCode()
                        + @", " + ZENDAFENWorkOrderStatus.Rejected.GetHashCode()
                        + @") Group By mst_users.name " +
                        " Order by OpenWorkOrder Desc" +
                        " Limit 10 ";
                ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                     new QueryParamML(ParamTypeML.ReplaceInQuery, Query));
                if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                {
                    retobj.JsonDataTableExtn4 = ABConvert.DataTableToJSon(ds.Tables[0]);
                }

                // Lists every open work order with its sites and assigned_users. assigned_users
                // comes from a correlated subquery: a GROUP_CONCAT of linked user names,
                // comma-separated, or null when no user is linked. No LIMIT applies, so this table
                // grows with the number of open work orders.
                Query = @" select wo.id,wo.Date_Due, mst_site_logical.name as logical_site, mst_site_physical.name as physical_site, wo.description, " +
                        @" (select group_concat(mst_users.name) from et_document_users wouser left outer join mst_users on mst_users.id = wouser.User_id where wouser.vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() +
                        @" and wouser.vid = wo.id) as assigned_users " +
                        @" from et_work_order wo " +
                        @" left outer join mst_site_logical on mst_site_logical.id = wo.Site_L_PK " +
                        @" left outer join mst_site_physical on mst_site_physical.id = wo.Site_PK " +
                        @" where wo.vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode()
                        + @" and wo.wo_status_pk not in (" + ZENDAFENWorkOrderStatus.Closed.GetHashCode()
                        + @", " + ZENDAFENWorkOrderStatus.Rejected.GetHashCode() + @")";
                ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                     new QueryParamML(ParamTypeML.ReplaceInQuery, Query));
                if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                {
                    retobj.JsonDataTableExtn5 = ABConvert.DataTableToJSon(ds.Tables[0]);
                }
                // Ok and an empty message are set only after all six queries have passed.
                retobj.ReturnCode = APIReturnCode.Ok;
                retobj.Message = "";
            }
            catch (Exception ex)
            {
                // The exception is logged and then answered as Error, with the method name, a line
                // break and the exception message.
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetWorkOrderDashboard"
                                                + Environment.NewLine
                                                + ex.Message.ToString());
            }
            return retobj;
        }
        #endregion

        #region GetWorkOrderDashboardMobile
        /// <summary>
        /// Mobile variant limited to records linked to the calling user. The six-month
        /// created/closed series for work orders goes to JsonDataTable, and the same series for
        /// requests goes to JsonDataTableExtn.
        /// </summary>
        public ABServiceRetObject GetWorkOrderDashboardMobile()
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var extn = APIExtendedData.GetExtendedData(retobj);
                if (extn == null) return retobj;
                string ResultMessage = String.Empty;
                string Query = "";
                DataSet ds = null;

                // Both the outer rows and the TotalClosed subquery keep only work orders whose id
                // appears in et_document_users for this vtype and extn.user_id, which is written
                // into the SQL text. A work order linked twice to the same user still counts once,
                // since IN only tests membership.
                Query = @" select date_format(Date_Created, '%m-%Y') as month, count(*) as TotalCreated, " +
                          @" (select count(*) from et_work_order wo_close " +
                          @" where wo_close.vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() + @" and wo_close.date_closed is not null and month(wo_close.date_closed) = month(et_work_order.Date_Created) and year(wo_close.date_closed) = year(et_work_order.Date_Created)" +
                          @" and wo_close.id in (Select vid From et_document_users where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() + " and User_id = " + extn.user_id + ")) as TotalClosed " +
                          @" from et_work_order " +
                          @" where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() +
                          @" and et_work_order.id in (Select vid From et_document_users where vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode() + " and User_id = " + extn.user_id + ")"
                          + @" And Date_Created >= date_add(Now(), interval - 6 month) "
                          + @" Group By date_format(Date_Created, '%m-%Y') ";
                ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                     new QueryParamML(ParamTypeML.ReplaceInQuery, Query));
                if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                {
                    retobj.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);
                }
                // Same series for requests, grouped by date_logged. et_request has no vtype filter
                // here; only the link table is matched, using EtRequest's value.
                Query = @" select date_format(date_logged, '%m-%Y') as month, count(*) as TotalCreated, " +
                        @" (select count(*) from et_request req_close " +
                        @" where req_close.date_closed is not null and month(req_close.date_closed) = month(et_request.date_logged) and year(req_close.date_closed) = year(et_request.date_logged)" +
                        @" and req_close.id in (Select vid From et_document_users where vtype = " + ZENDAFENMenuMaster.EtRequest.GetHashCode() + " and User_id = " + extn.user_id + ")) as TotalClosed " +
                        @" from et_request " +
                        @" where et_request.id in (Select vid From et_document_users where vtype = " + ZENDAFENMenuMaster.EtRequest.GetHashCode() + " and User_id = " + extn.user_id + ")"
                        + @" And date_logged >= date_add(Now(), interval - 6 month) "
                        + @" Group By date_format(date_logged, '%m-%Y') ";
                ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                     new QueryParamML(ParamTypeML.ReplaceInQuery, Query));
                if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                {
                    retobj.JsonDataTableExtn = ABConvert.DataTableToJSon(ds.Tables[0]);
                }


                retobj.ReturnCode = APIReturnCode.Ok;
                retobj.Message = "";
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetWorkOrderDashboardMobile"
                                                + Environment.NewLine
                                                + ex.Message.ToString());
            }
            return retobj;
        }
        #endregion

        #region GetRequestDashboard
        public ABServiceRetObject GetRequestDashboard(ZENDAFENRequestDashboardType DashboardType, string from_date, string to_date)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var extn = APIExtendedData.GetExtendedData(retobj);
                if (extn == null) return retobj;
                string ResultMessage = String.Empty;
                string Query = @"";
                DataSet ds = null;

                switch (DashboardType)
                {
                    case ZENDAFENRequestDashboardType.BasedOnPriority:
                        // Counts requests of priorities 1, 2 and 3 logged from @1 to @2 inclusive,
                        // per priority name and description type.
                        Query = @" select mst_req_priority.name as priority, mst_req_description_type.name as description_type, count(*) as cnt " +
                                @" from et_request r " +
                                @" left outer join mst_req_priority on mst_req_priority.id = r.priority_pk " +
                                @" left outer join mst_req_description_type on mst_req_description_type.id = r.request_description_type_id " +
                                @" where r.priority_pk in (1, 2, 3) " +
                                @" And date_logged is not null And date_logged >= @1 and date_logged <= @2 " +
                                @" Group By mst_req_priority.name, mst_req_description_type.name " +
                                @" order by priority ";
                        ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                             new QueryParamML(ParamTypeML.ReplaceInQuery, Query), new QueryParamML(ParamTypeML.DateTime, from_date), new QueryParamML(ParamTypeML.DateTime, to_date));
                        if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                        if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                        {
                            retobj.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);
                        }
                        // Sorts date_logged into nine 7-day weeks ending at @2. W09 is the latest,
                        // and the first WHEN that holds wins. A request logged 10 days before @2
                        // fails the 7-day test and passes the 14-day one, so it is W08. One logged
                        // after @2 still falls in W09, and one older than 63 days gets ''.
                        var week_calc_case = " (case " +
                                              " when date_logged >= date_add(@2, interval - (7 * 1) day) then 'W09' " +
                                              " when date_logged >= date_add(@2, interval - (7 * 2) day) then 'W08' " +
                                              " when date_logged >= date_add(@2, interval - (7 * 3) day) then 'W07' " +
                                              " when date_logged >= date_add(@2, interval - (7 * 4) day) then 'W06' " +
                                              " when date_logged >= date_add(@2, interval - (7 * 5) day) then 'W05' " +
                                              " when date_logged >= date_add(@2, interval - (7 * 6) day) then 'W04' " +
                                              " when date_logged >= date_add(@2, interval - (7 * 7) day) then 'W03' " +
                                              " when date_logged >= date_add(@2, interval - (7 * 8) day) then 'W02' " +
                                              " when date_logged >= date_add(@2, interval - (7 * 9) day) then 'W01' " +
                                              " else '' End) ";

                        // For affecting requests logged within 63 days before @2, gives per
                        // priority and week the count cnt and sla_acheived_per. sla_acheived_per
                        // is the share closed with Closed status within r.sla minutes of logging,
                        // times 100. A request closed 90 minutes after logging with sla 120 counts
                        // as met, and 3 met out of 4 in a group gives 75. The filter on the
                        // severity name drops requests that have no severity row. The CASE in
                        // GROUP BY must match the SELECT copy.
                        Query = @" select mst_req_priority.name as priority, " + week_calc_case + @" as week_no, " +
                                @" count(*) as cnt, " +
                                @" (sum(case when r.date_closed is not null and r.status_pk = " + ZENDAFENRequestStatus.Closed.GetHashCode() + " and timestampdiff(minute, r.date_logged, r.date_closed) <= r.sla then 1 else 0 end) / count(*)) * 100.0 as sla_acheived_per " +
                                @" from et_request r " +
                                @" left outer join mst_req_priority on mst_req_priority.id = r.priority_pk " +
                                @" left outer join mst_req_severity on mst_req_severity.id = r.severity_pk " +
                                @" where r.priority_pk in (1, 2, 3) " +
                                @" And mst_req_severity.name = 'affecting' " +
                                @" And date_logged is not null " +
                                @" and date_logged >= date_add(@2, interval - (7 * 9) day) " +
                                @" Group By mst_req_priority.name, " + week_calc_case +
                                @" order by priority ";
                        ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                             new QueryParamML(ParamTypeML.ReplaceInQuery, Query), new QueryParamML(ParamTypeML.DateTime, from_date), new QueryParamML(ParamTypeML.DateTime, to_date));
                        if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                        if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                        {
                            retobj.JsonDataTableExtn = ABConvert.DataTableToJSon(ds.Tables[0]);
                        }
                        // Same query for non-affecting severity; the result goes to
                        // JsonDataTableExtn2.
                        Query = @" select mst_req_priority.name as priority, " + week_calc_case + @" as week_no, " +
                              @" count(*) as cnt, " +
                              @" (sum(case when r.date_closed is not null and r.status_pk = " + ZENDAFENRequestStatus.Closed.GetHashCode() + " and timestampdiff(minute, r.date_logged, r.date_closed) <= r.sla then 1 else 0 end) / count(*)) * 100.0 as sla_acheived_per " +
                              @" from et_request r " +
                              @" left outer join mst_req_priority on mst_req_priority.id = r.priority_pk " +
                              @" left outer join mst_req_severity on mst_req_severity.id = r.severity_pk " +
                              @" where r.priority_pk in (1, 2, 3) " +
                              @" And mst_req_severity.name = 'non-affecting' " +
                              @" And date_logged is not null " +
                              @" and date_logged >= date_add(@2, interval - (7 * 9) day) " +
                              @" Group By mst_req_priority.name, " + week_calc_case +
                              @" order by priority ";
                        ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                             new QueryParamML(ParamTypeML.ReplaceInQuery, Query), new QueryParamML(ParamTypeML.DateTime, from_date), new QueryParamML(ParamTypeML.DateTime, to_date));
                        if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                        if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                        {
                            retobj.JsonDataTableExtn2 = ABConvert.DataTableToJSon(ds.Tables[0]);
                        }
                        // Counts affecting and non-affecting requests in the date range, per
                        // priority, category and severity. Because the WHERE tests the severity
                        // name, a request with no severity row is never counted despite the left
                        // join.
                        Query = @" select mst_req_priority.name as priority, mst_req_category.name as category, mst_req_severity.name as servity, count(*) as cnt " +
                            @" from et_request r " +
                            @" left outer join mst_req_priority on mst_req_priority.id = r.priority_pk " +
                            @" left outer join mst_req_severity on mst_req_severity.id = r.severity_pk " +
                            @" left outer join mst_req_category on mst_req_category.id = r.category_pk " +
                            @" where r.priority_pk in (1, 2, 3) " +
                            @" And r.date_logged is not null And r.date_logged >= @1 and r.date_logged <= @2 " +
                            @" And mst_req_severity.name in ('affecting', 'non-affecting') " +
                            @" Group By mst_req_priority.name, mst_req_category.name, mst_req_severity.name " +
                            @" order by priority, category ";
                        ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                            new QueryParamML(ParamTypeML.ReplaceInQuery, Query), new QueryParamML(ParamTypeML.DateTime, from_date), new QueryParamML(ParamTypeML.DateTime, to_date));
                        if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                        if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                        {
                            retobj.JsonDataTableExtn3 = ABConvert.DataTableToJSon(ds.Tables[0]);
                        }
                        // For priority 3 non-affecting requests in range, per request type:
                        // closed_count and open_count. The split depends only on whether
                        // date_closed is set, not on status_pk.
                        Query = @" select mst_req_types.name as req_type, " +
                            @" sum(case when date_closed is not null then 1 else 0 end) as closed_count, " +
                            @" sum(case when date_closed is null then 1 else 0 end) as open_count " +
                            @" from et_request r " +
                            @" left outer join mst_req_severity on mst_req_severity.id = r.severity_pk " +
                            @" left outer join mst_req_types on mst_req_types.id = r.request_type_pk " +
                            @" where r.priority_pk in (3) " +
                            @" And date_logged is not null And date_logged >= @1 and date_logged <= @2 " +
                            @" And mst_req_severity.name in ('non-affecting') " +
                            @" Group By mst_req_types.name " +
                            @" order by req_type ";
                        ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                            new QueryParamML(ParamTypeML.ReplaceInQuery, Query), new QueryParamML(ParamTypeML.DateTime, from_date), new QueryParamML(ParamTypeML.DateTime, to_date));
                        if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                        if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                        {
                            retobj.JsonDataTableExtn4 = ABConvert.DataTableToJSon(ds.Tables[0]);
                        }
                        // Same set of requests. logged_count counts every row, and update_count
                        // counts those whose status_pk is not Logged. For 5 requests of which 2
                        // are still Logged, the result is 5 and 3.
                        Query = @" select mst_req_types.name as req_type, " +
                            @" count(*) as logged_count, " +
                            @" sum(case when status_pk <> " + ZENDAFENRequestStatus.Logged.GetHashCode() + " then 1 else 0 end) as update_count " +
                            @" from et_request r " +
                            @" left outer join mst_req_severity on mst_req_severity.id = r.severity_pk " +
                            @" left outer join mst_req_types on mst_req_types.id = r.request_type_pk " +
                            @" where r.priority_pk in (3) " +
                            @" And date_logged is not null And date_logged >= @1 and date_logged <= @2 " +
                            @" And mst_req_severity.name in ('non-affecting') " +
                            @" Group By mst_req_types.name " +
                            @" order by req_type ";
                        ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                            new QueryParamML(ParamTypeML.ReplaceInQuery, Query), new QueryParamML(ParamTypeML.DateTime, from_date), new QueryParamML(ParamTypeML.DateTime, to_date));
                        if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                        if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                        {
                            retobj.JsonDataTableExtn5 = ABConvert.DataTableToJSon(ds.Tables[0]);
                        }
                        break;

                    case ZENDAFENRequestDashboardType.BasedOnSatus:
                        // Pending requests logged in range, per description type; only
                        // JsonDataTable is filled.
                        Query = @" select mst_req_description_type.name as description_type, count(*) as cnt " +
                                @" from et_request r " +
                                @" left outer join mst_req_description_type on mst_req_description_type.id = r.request_description_type_id " +
                                @" where date_logged is not null And date_logged >= @1 and date_logged <= @2 " +
                                @" And r.status_pk = " + ZENDAFENRequestStatus.Pending.GetHashCode() +
                                @" Group By mst_req_description_type.name " +
                                @" order by description_type ";
                        ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                             new QueryParamML(ParamTypeML.ReplaceInQuery, Query), new QueryParamML(ParamTypeML.DateTime, from_date), new QueryParamML(ParamTypeML.DateTime, to_date));
                        if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                        if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                        {
                            retobj.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);
                        }
                        break;


                    // Priority 1 and 2 requests with severity 'power alarms' or 'affecting'. The
                    // first query counts them per description type and severity into
                    // JsonDataTable. The second counts per description type alone into
                    // JsonDataTableExtn, so it totals the first across the two severities.
                    case ZENDAFENRequestDashboardType.BasedOnServity:
                        Query = @" select mst_req_description_type.name as description_type, mst_req_severity.name as servity, count(*) as cnt " +
                              @" from et_request r " +
                              @" left outer join mst_req_description_type on mst_req_description_type.id = r.request_description_type_id " +
                              @" left outer join mst_req_severity on mst_req_severity.id = r.severity_pk " +
                              @" where r.priority_pk in (1, 2) " +
                              @" And date_logged is not null And date_logged >= @1 and date_logged <= @2 " +
                              @" And mst_req_severity.name in ('power alarms', 'affecting') " +
                              @" Group By mst_req_description_type.name, mst_req_severity.name " +
                              @" order by description_type ";
                        ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                             new QueryParamML(ParamTypeML.ReplaceInQuery, Query), new QueryParamML(ParamTypeML.DateTime, from_date), new QueryParamML(ParamTypeML.DateTime, to_date));
                        if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                        if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                        {
                            retobj.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);
                        }
                        Query = @" select mst_req_description_type.name as description_type, count(*) as cnt " +
                                @" from et_request r " +
                                @" left outer join mst_req_description_type on mst_req_description_type.id = r.request_description_type_id " +
                                @" left outer join mst_req_severity on mst_req_severity.id = r.severity_pk " +
                                @" where r.priority_pk in (1, 2) " +
                                @" And date_logged is not null And date_logged >= @1 and date_logged <= @2 " +
                                @" And mst_req_severity.name in ('power alarms', 'affecting') " +
                                @" Group By mst_req_description_type.name " +
                                @" order by description_type ";
                        ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.GetMisc, out ResultMessage,
                                                             new QueryParamML(ParamTypeML.ReplaceInQuery, Query), new QueryParamML(ParamTypeML.DateTime, from_date), new QueryParamML(ParamTypeML.DateTime, to_date));
                        if (!String.IsNullOrWhiteSpace(ResultMessage)) return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                        if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                        {
                            retobj.JsonDataTableExtn = ABConvert.DataTableToJSon(ds.Tables[0]);
                        }
                        break;
                }
                // Set after whichever case ran, including none.
                retobj.ReturnCode = APIReturnCode.Ok;
                retobj.Message = "";
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetRequestDashboard"
                                                + Environment.NewLine
                                                + ex.Message.ToString());
            }
            return retobj;
        }
        #endregion

        #region Save_Survey_Configuration
        /// <summary>
        /// Saves one survey configuration in a single SetData call and returns SetData's reply
        /// unchanged. A null info is refused before any data access.
        /// </summary>
        public ABServiceRetObject Save_Survey_Configuration(bool new_mode, ZENDAFENSurveyConfigInfo info)
        {
            if (info == null) return new ABServiceRetObject(APIReturnCode.Error, "Invalid Input: info");
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var extn = APIExtendedData.GetExtendedData(retobj);
                if (extn == null) return retobj;

                // In new mode, any id the client sent is replaced by 0 before it reaches the save
                // query.
                if (new_mode) info.id = 0;

                List<SetDataInfo> ListDataSet = new List<SetDataInfo>();
                // The query under Save_Survey_Configuration receives id, a timestamp from the
                // server clock, description and json_data in this order.
                ListDataSet.Add(new SetDataInfo(DataAccess.SetQuerySubType.Save_Survey_Configuration,
                                                  new QueryParamML(ParamTypeML.Int, info.id),
                                                  new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                                                  new QueryParamML(ParamTypeML.String, info.description),
                                                  new QueryParamML(ParamTypeML.String, info.json_data)
                                                  ));

                return DataAccess.SetData(extn, ListDataSet);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Save_Survey_Configuration"
                                                + Environment.NewLine
                                                + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Reads one survey configuration and returns it as JSON of ZENDAFENSurveyConfigInfo in
        /// JsonDataTable. An empty DataSet gives NoRecordFound.
        /// </summary>
        public ABServiceRetObject Display_Survey_Configuration(int id)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var extn = APIExtendedData.GetExtendedData(retobj);
                if (extn == null) return retobj;
                string ResultMessage = String.Empty;
                DataSet ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.Display_Survey_Configuration,
                                                     out ResultMessage,
                                                     new QueryParamML(ParamTypeML.Int, id));
                if (!String.IsNullOrWhiteSpace(ResultMessage))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                }
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");
                }
                ZENDAFENSurveyConfigInfo info = new ZENDAFENSurveyConfigInfo();
                var dr = ds.Tables[0].Rows[0];
                // id is taken from the argument, not the row, and only the first row is read if
                // several come back.
                info.id = id;
                info.description = ABConvert.ToString(dr["description"]);
                info.json_data = ABConvert.ToString(dr["json_data"]);

                retobj.JsonDataTable = ABConvert.ClassToJson(info);

                retobj.ReturnCode = APIReturnCode.Ok;
                retobj.Message = "";
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_Survey_Configuration"
                                                + Environment.NewLine
                                                + ex.Message.ToString());
            }
            return retobj;
        }
        #endregion


        #region SaveUpdate_UserDocument
        /// <summary>
        /// Passes the request to FCMRIDataService once the extended data is found and returns its
        /// reply unchanged.
        /// </summary>
        public ABServiceRetObject SaveUpdate_UserDocument(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUserDocumentInfo info)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var extn = APIExtendedData.GetExtendedData(retobj);
                if (extn == null) return retobj;
                return FCMRIDataService.SaveUpdate_UserDocument(extn, master_type, new_mode, info);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_UserDocument "
                                                + Environment.NewLine
                                                + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Reads one user document by id and returns it as JSON in JsonDataTable, or NoRecordFound
        /// when the DataSet is empty.
        /// </summary>
        public ABServiceRetObject Display_UserDocument(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");

            ZENDAFENUserDocumentInfo info = new ZENDAFENUserDocumentInfo();
            try
            {
                var extn = APIExtendedData.GetExtendedData(retobj);
                if (extn == null) return retobj;
                string ResultMessage = String.Empty;
                DataSet ds = DataAccess.GetData(extn, DataAccess.GetQuerySubType.Display_UserDocument,
                                                     out ResultMessage,
                                                     new QueryParamML(ParamTypeML.Int, id));
                if (!String.IsNullOrWhiteSpace(ResultMessage))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, ResultMessage);
                }
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");
                }

                var dr = ds.Tables[0].Rows[0];
                info.id = ABConvert.ToInt32(dr["id"]);
                // SetValue is called on user and document_type as the ZENDAFENUserDocumentInfo
                // constructor left them. If either were null, the call would throw and come back
                // through the catch as an Error.
                info.user.SetValue(ABConvert.ToInt32(dr["user_pk"]), ABConvert.ToString(dr["user_name"]));
                info.document_type.SetValue(ABConvert.ToInt32(dr["document_type_pk"]), ABConvert.ToString(dr["document_type_name"]));
                // Both dates go out as strings made by ABConvert.ToDateTimeString, not as DateTime
                // values.
                info.date_issued = ABConvert.ToDateTimeString(dr["date_issued"]);
                info.date_expiry = ABConvert.ToDateTimeString(dr["date_expiry"]);
                info.issuing_authority = ABConvert.ToString(dr["issuing_authority"]);
                info.attachment = ABConvert.ToString(dr["attachment"]);

                retobj.JsonDataTable = ABConvert.ClassToJson(info);
                retobj.ReturnCode = APIReturnCode.Ok;
                retobj.Message = "";
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_UserDocument"
                                                + Environment.NewLine
                                                + ex.Message.ToString());
            }
            return retobj;
        }
        #endregion


        #region SaveUpdate_DocumentAttachment
        /// <summary>
        /// Passes the request to FCMRIDataService once the extended data is found and returns its
        /// reply unchanged.
        /// </summary>
        public ABServiceRetObject SaveUpdate_DocumentAttachment(ZENDAFENDocumentAttachmentInfo info)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var extn = APIExtendedData.GetExtendedData(retobj);
                if (extn == null) return retobj;
                return FCMRIDataService.SaveUpdate_DocumentAttachment(extn, info);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_DocumentAttachment "
                                                + Environment.NewLine
                                                + ex.Message.ToString());
            }
        }
        public ABServiceRetObject List_DocumentAttachment(ZENDAFENMenuMaster document_type, int document_id)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var extn = APIExtendedData.GetExtendedData(retobj);
                if (extn == null) return retobj;

                var list_attach = FCMRIDataService.List_DocumentAttachment(extn, document_type, document_id);
                // A null or empty list counts as success: Ok with an empty message and no
                // JsonDataTable, so a client reads a missing table as no attachments.
                if (list_attach == null || list_attach.Count <= 0) return new ABServiceRetObject(APIReturnCode.Ok, "");

                retobj.JsonDataTable = ABConvert.ClassToJson<List<ZENDAFENDocumentAttachmentInfo>>(list_attach);
                retobj.ReturnCode = APIReturnCode.Ok;
                retobj.Message = "";
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: List_DocumentAttachment"
                                                + Environment.NewLine
                                                + ex.Message.ToString());
            }
            return retobj;
        }
        #endregion


        #region Save_GeneralConfiguration
        /// <summary>
        /// Replaces all general settings at once. The step list starts with
        /// Delete_GeneralConfiguration, followed by one Save_GeneralConfiguration per setting, and
        /// SetData runs the whole list. A null info or email_config throws on the reads below and
        /// is answered through the catch.
        /// </summary>
        public ABServiceRetObject Save_GeneralConfiguration(ZENDAFENGeneralConfigInfo info)
        {
            ABServiceRetObject retobj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                var extn = APIExtendedData.GetExtendedData(retobj);
                if (extn == null) return retobj;

                List<SetDataInfo> ListDataSet = new List<SetDataInfo>();

                Dictionary<ZENDAFENGeneralConfigType, string> dictSetting = new Dictionary<ZENDAFENGeneralConfigType, string>();
                dictSetting.Add(ZENDAFENGeneralConfigType.DocumentAttachmentRoot, info.document_attachment_root);
                dictSetting.Add(ZENDAFENGeneralConfigType.DocumentAttachmentBaseURL, info.document_attachment_base_url);
                dictSetting.Add(ZENDAFENGeneralConfigType.SMSUrl, info.sms_url);
                // The five email fields are stored as one string joined by '|', in the order host,
                // port, sender address, password and server IP. That order is part of the stored
                // format.
                dictSetting.Add(ZENDAFENGeneralConfigType.EmailConfig, (info.email_config.smtp_host + "|" +
                                                                           info.email_config.smtp_port + "|" +
                                                                           info.email_config.email_from + "|" +
                                                                           info.email_config.email_Password + "|" +
                                                                           info.email_config.mail_server_ip));


                // The delete must stay first in the list so that it clears the old rows before the
                // four saves write new ones.
                ListDataSet.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_GeneralConfiguration));
                foreach (ZENDAFENGeneralConfigType conf_setting in dictSetting.Keys)
                {
                    // Each setting row gets the current time, the GetHashCode value of its setting
                    // type as the key, and its text value.
                    ListDataSet.Add(new SetDataInfo(DataAccess.SetQuerySubType.Save_GeneralConfiguration,
                                                      new QueryParamML(ParamTypeML.DateTime, DateTime.Now),
                                                      new QueryParamML(ParamTypeML.Int, conf_setting.GetHashCode()),
                                                      new QueryParamML(ParamTypeML.String, dictSetting[conf_setting])
                                                      ));
                }
                return DataAccess.SetData(extn, ListDataSet);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Save_GeneralConfiguration " + Environment.NewLine
                                                + ex.Message.ToString());
            }
        }
        #endregion
    }
}
