/*
 * Runs the stored SQL for each query kind against MySQL. GetData looks up a select in
 * m_ListGetSubQuery, normalises parameters through CheckAndModifyParametersForQuery, splices
 * ReplaceInQuery values into the text, binds the rest by position as @0, @1 and so on, and fills a
 * DataSet. SetData checks a whole SetDataInfo list first, then runs it in order inside one
 * transaction, committing only if every statement succeeds. Statements starting "if not exists"
 * are first cut down to one branch by GetInsertOrUpdateQuery. Each call opens and closes its own
 * connection.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace ZENDAFEN
{
    partial class DataAccess
    {
        private class QuerySet
        {
            internal List<SetDataInfo> lstSetDataInfo;
            internal MySqlConnection connection;
            internal MySqlTransaction trans;
        }

        #region GetData
        /// <summary>
        /// Keys into m_ListGetSubQuery. GetData indexes that dictionary before its try block, so a
        /// value passed to it must have an entry, or the lookup throws to the caller instead of
        /// returning null.
        /// </summary>
        internal enum GetQuerySubType
        {
            None = 0,
            LoginUser,
            LoginUserInfo,
            GetMisc,

            GetReportColumn,
            GetReportViewList,
            GetUserMasterRights,

            ShortList_Master,
            ShortList_WorkOrderTemplate,
            ShortList_RequestSubCategory,
            ShortList_WorkOrderInstruction,
            ShortList_RequestPriority,
            ShortList_InventoryItem,
            ShortList_WarehousesVehicle,
            ShortList_FLMTemplate,
            ShortList_SurveyTemplate,
            ShortList_AssetSubGroup,
            ShortList_SnagPriority,

            List_CommonMaster,
            List_RequestPriority,
            List_SnagPriority,
            List_WorkOrderTaskMaster,
            List_SitePhysical,
            List_SiteLogical,

            List_SiteTimeRelated,

            List_AssetSubGroup,
            List_Asset,
            List_InventoryWarehouses,
            List_InventoryItem,
            List_UserDocumentRule,
            List_User,
            List_UserCountry,
            List_UserDepartment,
            List_UserSubDepartment,
            List_UserCompany,
            List_UserDocumentType,
            List_Project,
            List_ProjectUnitDeliverable,
            List_ProjectDeliverables,
            List_WorkOrder,
            List_WorkOrderTemplate,
            List_WorkOrderForRequest,
            List_Request,
            List_Snag,
            List_AssetTransaction,
            List_MaterialInstance,
            List_FLMTemplate,
            List_UserDocument,
            List_DocumentAttachment,


            IsTransactionExist_SiteLogical,
            IsTransactionExist_SitePhysical,
            IsTransactionExist_RequestCategory,
            IsTransactionExist_RequestDescriptionType,
            IsTransactionExist_RequestOrganization,
            IsTransactionExist_RequestPriority,
            IsTransactionExist_SnagPriority,
            IsTransactionExist_RequestSeverity,
            IsTransactionExist_RequestStatus,
            IsTransactionExist_RequestType,
            IsTransactionExist_WorkOrderCategory,
            IsTransactionExist_WorkOrderStatus,
            IsTransactionExist_WorkOrderTaskAction,
            IsTransactionExist_SurveyTemplate,

            Get_WorkOrderForUser,
            GetUserSelectionList,
            GetSiteSelectionList,
            Get_SiteDetail,
            GetWorkOrderDashboardCount,
            Get_AssetForSite,
            Get_SiteHistoryDetail,
            GetDocumentAttachment,
            GetSnagListForUser,
            GetNotification_RequestRejected,
            GetNotification_UserDepartmentAssistanceRequired,
            GetIDFromName,
            VerifyOldPassword,
            GetWorkOrderNumber,
            GetRequestNumber,
            GetAutoText,
            SearchSiteDetail,

            Display_CommonMaster,
            Display_RequestPriorityMaster,
            Display_SnagPriorityMaster,
            Display_AssetSubGroupMaster,
            Display_DepartmentMaster,
            Display_RequestSubCategoryMaster,
            Display_SubDepartmentMaster,
            Display_CompanyMaster,
            Display_CountryMaster,
            Display_UnitDeliverableMaster,
            Display_ProjectDeliverablesMaster,
            Display_SitePhysicalMaster,
            Display_SiteLogicalMaster,
            Display_UserMaster,
            Display_ProjectMaster,
            Display_AssetMaster,
            Display_InventoryItemMaster,
            Display_WarehousesMaster,
            Display_WorkOrderTaskMaster,
            Display_UserDocumentTypesMaster,
            Display_SiteTimeRelatedMaster,
            Display_UserDocumentRuleMaster,
            Display_DocumentNotes,
            Display_DocumentTask,
            Display_DocumentSTC,
            Display_DocumentAsset,
            Display_DocumentUser,
            Display_DocumentUsers,
            Display_Attachment,
            Display_WorkOrder,
            Display_Request,
            Display_SurveyTransaction,
            Display_SurveyValues,
            Display_UserDocument,
            Display_GeneralConfiguration,
            Display_Snag,
            Display_SnagDescription,
            Display_AssetTransaction,
            Display_InventoryItemTransaction,
            Display_UDF_Configuration,
            Display_Survey_Configuration,
            Display_UDF, DisplayUserStatus,
            Display_UserGroupRights,
            GetRequestForUser,

            PrintDocument_WorkOrder,
            PrintDocument_WorkOrderNotes,
            PrintDocument_WorkOrderTask,
            PrintDocument_WorkOrderSTC,
            PrintDocument_WorkOrderUser,
            PrintDocument_Request,

            Rpt_UserStatus,
            Rpt_UserStatusLog,
            Rpt_WorkOrderRegister,
            Rpt_UserPendingDocument,
            Rpt_PhysicalSiteRegister,
            Rpt_LogicalSiteRegister,
            Rpt_SiteTimeRelatedRegister,
            Rpt_RequestRegister,
            Rpt_SnagRegister,
            Rpt_SurveyRegister,
            Rpt_InventoryTransactionRegister,
            Rpt_AssetTransactionRegister,
            Rpt_UserDocumentSubmissionRegister,

            Rpt_DashboardWidget_Request_PrioritySubCategoryBasedCount,
            Rpt_DashboardWidget_Request_WeeklyCountWithSLA,
            Rpt_DashboardWidget_Request_PriorityCategoryBasedSerNonSerCount,
            Rpt_DashboardWidget_Request_PriorityCategoryBasedOpenCloseCount,
        }

        internal static DataSet GetData(APIExtendedData apiData, GetQuerySubType getQuerySubType, out string error,
            params QueryParamML[] objParameters)
        {
            ZENDAFENUtility.SetThreadCulture();
            string strQuery = m_ListGetSubQuery[getQuerySubType];
            //>> Fix for ImageLoading

            strQuery = strQuery.Replace("[image]", "image");

            // Cleared first so a successful call hands back an empty error.
            error = string.Empty;
            string executedQuery = string.Empty;
            MySqlConnection connection = null;
            try
            {
                // Passes 0 as read_write where SetData passes 1. Null comes back when the
                // connection cannot be opened, and GetConnection has already logged the reason.
                connection = GetConnection(apiData, 0);
                // Runs even when the connection failed, so all problems are reported together
                // below. A non-zero result is the 1-based position of the first Guid parameter not
                // in hyphenated form, so 3 points at @2.
                int nRetVal = CheckAndModifyParametersForQuery(objParameters);

                if (connection == null || string.IsNullOrWhiteSpace(strQuery) || nRetVal != 0)
                {
                    if (connection == null)
                        error += "Unable to connect to data base";
                    if (string.IsNullOrWhiteSpace(strQuery))
                        error += "Empty Quuery";
                    if (nRetVal != 0)
                        error += "Problem with input parameters. Seq " + nRetVal;

                    // The query kind is put in front so the log shows which statement was refused.
                    error = getQuerySubType + Environment.NewLine + error;
                    ZENDAFENLogger.LogError(apiData, System.Reflection.MethodBase.GetCurrentMethod(), error);
                    return null;
                }

                // ReplaceInQuery values are written into the SQL text instead of being bound. nSeq
                // advances for every item, so the placeholder number always equals the item's
                // index in the array.
                if (objParameters != null)
                {
                    int nSeq = 0;
                    foreach (QueryParamML item in objParameters)
                    {
                        if (item.m_ParamType == ParamTypeML.ReplaceInQuery)
                        {
                            // "@1" is replaced where no digit follows it, so "@10" keeps its own place.
                            strQuery = System.Text.RegularExpressions.Regex.Replace(strQuery, "@" + nSeq + "(?![0-9])", m => ABConvert.ToString(item.m_ParamValue));
                        }
                        nSeq++;
                    }
                }

                MySqlDataAdapter dataAdapter = new MySqlDataAdapter(strQuery, connection);
                // Every other item is bound under the same @index name. With items [String,
                // ReplaceInQuery, Int], @0 and @2 are bound and @1 was already replaced in the
                // text; skipping without advancing nSeq would bind the Int as @1.
                if (objParameters != null)
                {
                    int nSeq = 0;
                    foreach (QueryParamML item in objParameters)
                    {
                        if (item.m_ParamType == ParamTypeML.ReplaceInQuery)
                        {
                            nSeq++;
                            continue;
                        }
                        dataAdapter.SelectCommand.Parameters.AddWithValue("@" + nSeq, item.m_ParamValue);
                        nSeq++;
                    }

                }

                // Built before the query runs so the catch can log the SQL with its values filled
                // in.
                executedQuery = GetQuery(strQuery, objParameters);
                DateTime start = DateTime.Now;
                // CommandTimeout is in seconds, so a select running past a minute fails into the
                // catch.
                dataAdapter.SelectCommand.CommandTimeout = 60;
                DataSet dsResult = new DataSet();
                // With constraints off and the schema loaded first, columns get their source types
                // and keys, but rows that break those keys, such as duplicate key values from a
                // join, do not stop the fill.
                dsResult.EnforceConstraints = false;
                dataAdapter.FillSchema(dsResult, SchemaType.Source);
                dataAdapter.Fill(dsResult);
                int nExecTime = DateTime.Now.Subtract(start).Milliseconds;

                // The constraints FillSchema added are removed from every table, so callers can
                // change, merge or add rows without key or unique violations.
                if (dsResult != null && dsResult.Tables != null && dsResult.Tables.Count > 0)
                {
                    foreach (DataTable dt in dsResult.Tables)
                    {
                        dt.Constraints.Clear();
                    }
                }

                return dsResult;
            }
            catch (Exception ex)
            {
                // The logged error holds the message, the SQL with its values, the inner exception
                // and the source; the stack trace is added only for max_allowed_packet errors.
                error = ex.Message;
                error = error + Environment.NewLine + executedQuery;
                if (ex.InnerException != null)
                    error = error + Environment.NewLine + " Inner Exception: " + ex.InnerException.Message;
                else
                    error = error + Environment.NewLine + " Inner Exception: NULL ";
                error = error + Environment.NewLine + " Source: " + ex.Source;
                if (error.ToUpper().Contains("MAX_ALLOWED_PACKET"))
                {
                    error = error + Environment.NewLine + " Stack Trace: " + ex.StackTrace;
                }
                ZENDAFENLogger.LogException(apiData, System.Reflection.MethodBase.GetCurrentMethod(), ex, error);
                return null;
            }
            finally
            {
                // Runs on every path, including the early return of null, so no connection is left
                // open.
                CloseConnection(apiData, connection);
            }
        }

        internal static string GetQuery(string strCurrentQuery, params QueryParamML[] objParameters)
        {
            if (objParameters == null)
                return strCurrentQuery;
            for (int i = objParameters.Length - 1; i >= 0; i--)
            {
                QueryParamML item = objParameters[i];
                // String and Guid values are quoted; quotes inside a value are left as they are.
                if (item.m_ParamType == ParamTypeML.Guid || item.m_ParamType == ParamTypeML.String)
                {
                    strCurrentQuery = strCurrentQuery.Replace("@" + i, "'" + ABConvert.ToString(item.m_ParamValue) + "'");
                }
                else if (item.m_ParamType == ParamTypeML.Date || item.m_ParamType == ParamTypeML.TimeStamp || item.m_ParamType == ParamTypeML.DateTime)
                {
                    // Dates are read back through ToDateTimeString. After
                    // CheckAndModifyParametersForQuery a missing date is "0000-00-00 00:00:00",
                    // which shows as ''.
                    strCurrentQuery = strCurrentQuery.Replace("@" + i, "'" + ABConvert.ToDateTimeString(item.m_ParamValue) + "'");
                }
                else
                {
                    // Numbers, bools (already 1 or 0) and ReplaceInQuery items are written bare; a
                    // ReplaceInQuery placeholder was already replaced in the text, so nothing
                    // changes for it.
                    strCurrentQuery = strCurrentQuery.Replace("@" + i, ABConvert.ToString(item.m_ParamValue));
                }
            }
            return strCurrentQuery;
        }
        #endregion
        #region SetData

        /// <summary>
        /// Keys into m_ListSetSubQuery. SetData indexes that dictionary outside its try block, so
        /// every value used must have an entry, and its text must not be blank.
        /// </summary>
        internal enum SetQuerySubType
        {
            None = 0,
            ExecuteMisc,

            Delete_CommonMaster,
            Delet_DocumentAttachment,
            Delete_DocumentTask,
            Delete_DocumentSTC,
            Delete_Asset,
            Delete_DocumentUser,
            Delete_MultiWorkOrder,
            Delete_EtRequest,
            Delete_EtAsset,
            Delete_EtUserDocument,
            Delete_EtMaterialInstance,
            Delete_EtSurvey,
            Delete_UDF_Configuration,
            Delete_GeneralConfiguration,
            DeleteSnagDescription,
            DeleteUserGroupRights,
            DeleteReportColumns,
            DeleteReportView,
            Delete_UserMasterRights,
            Delete_RequestNOCTicketStatus,
            Delete_DocumentUsers,

            SaveUpdate_CommonMaster,
            SaveUpdate_RequestPriorityMaster,
            SaveUpdate_SnagPriorityMaster,
            SaveUpdate_AssetSubGroupMaster,
            SaveUpdate_CountryMaster,
            SaveUpdate_DepartmentMaster,
            SaveUpdate_RequestSubCategoryMaster,
            SaveUpdate_SubDepartmentMaster,
            SaveUpdate_CompanyMaster,
            SaveUpdate_UnitDeliverableMaster,
            SaveUpdate_ProjectDeliverablesMaster,
            SaveUpdate_SitePhysicalMaster,
            SaveUpdate_SiteLogicalMaster,
            SaveUpdate_UserMaster,
            SaveUpdate_UserMasterRights,
            SaveUpdate_ProjectMaster,
            SaveUpdate_AssetMaster,
            SaveUpdate_SurveyTransaction,
            Save_SurveyValues,
            SaveUpdate_DocumentAttachment,
            SaveUpdate_UserDocument,
            Save_ActionLog,
            SaveUpdate_UserGroupRights,
            Save_GeneralConfiguration,
            SaveNewReportView,
            SaveUpdate_ReportView,
            SaveUpdate_AssetTransaction,
            SaveUpdate_WarehousesMaster,
            SaveUpdate_InventoryItemMaster,
            SaveUpdate_InventoryItemTransaction,
            SetAsDefaultView,
            SaveUpdate_WorkOrderTaskMaster,
            SaveUpdate_UserDocumentTypesMaster,
            SaveUpdate_SiteTimeRelatedMaster,
            SaveUpdate_UserDocumentRuleMaster,
            Save_Survey_Configuration,
            SaveSnagDescription,
            SaveUpdate_WorkOrder,
            SaveUpdate_DocumentNotes,
            SaveUpdate_DocumentUser,
            SaveUpdate_DocumentTask,
            SaveUpdate_DocumentSTC,
            SaveUpdate_Asset,
            SaveUpdate_Request,
            SaveUpdate_RequestNOCTicket,
            SaveUpdate_RequestNOCTicketStatus,
            Update_Request_BasedOnNOCTicket,
            Insert_Request_BasedOnNOCTicket,
            Save_UDF_Configuration,
            SaveUDF,
            UpdatePassword,
            UpdateUserStatus,
            UpdateUser,
            UpdateLogicalSiteName,
            UpdateWorkOrderDateField,
            UpdateUserVehicleHistory,
            UpdateWorkorderStatus,
            UpdateWorkorderStatusStarted,
            UpdateWorkorderStatusClosed,
            WorkOrderSaveAsTemplate,
            WorkOrderSaveAsTemplateTask,
            WorkOrderSaveAsTemplateSTC,
            AssignedUserTo_WorkOrder,
            Update_MultiWorkOrder,
            AddSiteToFLMTemplate,
            RemoveSiteToFLMTemplate,
            UpdateRequestStatus,
            UpdateUserAssistanceStatus,
            UpdateDocumentTaskStatus,
            Update_Snag,
            Update_SnagStatus,
            Update_SurveyStatus,
            Update_ApprovalStatus
        }

        /// <summary>
        /// Runs the items as one unit: either every statement commits, or the transaction is rolled
        /// back and an error object is returned. On success the message carries the summed
        /// affected-row count, and each item's NewInsertedID holds the last inserted id of its own
        /// statement.
        /// </summary>
        internal static ABServiceRetObject SetData(APIExtendedData apiData, List<SetDataInfo> lstSetDataInfo)
        {
            int nRetVal = 0;
            ABServiceRetObject result = new ABServiceRetObject(APIReturnCode.Error, "Error");
            if (lstSetDataInfo == null || lstSetDataInfo.Count <= 0)
            {
                return new ABServiceRetObject(APIReturnCode.Error, "Query List is empty");
            }
            ZENDAFENUtility.SetThreadCulture();
            // The whole list is checked before anything runs, so a bad item late in the list stops
            // the call before any statement is sent. This pass also rewrites each item's
            // parameters in place, and the execution loop below binds those rewritten values.
            foreach (SetDataInfo item in lstSetDataInfo)
            {
                if (string.IsNullOrWhiteSpace(m_ListSetSubQuery[item.setQuerySubType]))
                {
                    ZENDAFENLogger.LogError(apiData, System.Reflection.MethodBase.GetCurrentMethod(), result.Message);
                    return new ABServiceRetObject(APIReturnCode.Error, "Empty Query for " + item.setQuerySubType.ToString());
                }

                int retval = CheckAndModifyParametersForQuery(item.objParameters);
                if (retval != 0)
                {
                    ZENDAFENLogger.LogError(apiData, System.Reflection.MethodBase.GetCurrentMethod(), result.Message);
                    return new ABServiceRetObject(APIReturnCode.Error, "Problem with input parameters for " + item.setQuerySubType.ToString() + ", Seq: " + retval);
                }
            }
            string strCurrentQuery = "";
            SetQuerySubType currentSetQuerySubType = SetQuerySubType.None;
            SetDataInfo currentSetDataInfo = null;
            // The write connection is opened only after validation passes.
            MySqlConnection connection = GetConnection(apiData, 1);
            if (connection == null)
            {
                ZENDAFENLogger.LogError(apiData, System.Reflection.MethodBase.GetCurrentMethod(), result.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "Unable to connect to data base ");
            }
            MySqlTransaction sqlTransaction = null;
            try
            {
                // Every statement in the list runs on this transaction, so a failure in a later
                // item also undoes the earlier ones.
                sqlTransaction = connection.BeginTransaction();

                foreach (SetDataInfo item in lstSetDataInfo)
                {
                    strCurrentQuery = m_ListSetSubQuery[item.setQuerySubType];
                    //>> Fix for ImageLoading
                    strCurrentQuery = strCurrentQuery.Replace("[image]", "image");

                    currentSetQuerySubType = item.setQuerySubType;
                    currentSetDataInfo = item;
                    if (item.objParameters != null)
                    {
                        int nSeq = 0;
                        foreach (QueryParamML itemP in item.objParameters)
                        {
                            if (itemP.m_ParamType == ParamTypeML.ReplaceInQuery)
                            {
                                // "@1" is replaced where no digit follows it, so "@10" keeps its own place.
                                strCurrentQuery = System.Text.RegularExpressions.Regex.Replace(strCurrentQuery, "@" + nSeq + "(?![0-9])", m => ABConvert.ToString(itemP.m_ParamValue));
                            }
                            nSeq++;
                        }
                    }
                    // A statement shaped "if not exists <check> then <insert> else <update>" is
                    // replaced by one of its branches, chosen by running the check on the same
                    // connection now. The chosen branch keeps its @n placeholders, which are bound
                    // below like any other statement's.
                    if (strCurrentQuery.Trim().StartsWith("if not exists", StringComparison.CurrentCultureIgnoreCase))
                    {
                        strCurrentQuery = GetInsertOrUpdateQuery(strCurrentQuery, connection, item.objParameters, sqlTransaction);
                    }

                    MySqlCommand command = new MySqlCommand(strCurrentQuery, connection, sqlTransaction);

                    if (item.objParameters != null)
                    {
                        int nSeq = 0;
                        foreach (QueryParamML itemP in item.objParameters)
                        {
                            if (itemP.m_ParamType == ParamTypeML.ReplaceInQuery)
                            {
                                nSeq++;
                                continue;
                            }

                            // A missing date reaches here as the text "0000-00-00 00:00:00" from
                            // CheckAndModifyParametersForQuery. ToDateTime reads that back as
                            // DBMinimumDate, so the column gets SQL NULL instead of the zero date.
                            if (itemP.m_ParamType == ParamTypeML.Date || itemP.m_ParamType == ParamTypeML.DateTime)
                            {
                                if (ABConvert.ToDateTime(itemP.m_ParamValue) == ABConvert.DBMinimumDate)
                                {
                                    //>> Fix as who data in DB have this date as minimum
                                    command.Parameters.AddWithValue("@" + nSeq, DBNull.Value);
                                    nSeq++;
                                    continue;
                                    //<<< Fix as who data in DB have this date as minimum
                                }
                            }
                            // CheckAndModifyParametersForQuery set a blank Guid to null; ToGuid
                            // turns that into Guid.Empty, and the column gets SQL NULL.
                            if (itemP.m_ParamType == ParamTypeML.Guid && ABConvert.ToGuid(itemP.m_ParamValue) == Guid.Empty)
                            {
                                command.Parameters.AddWithValue("@" + nSeq, DBNull.Value);
                            }
                            else
                            {
                                command.Parameters.AddWithValue("@" + nSeq, itemP.m_ParamValue);
                            }
                            nSeq++;
                        }
                    }
                    GetQuery(strCurrentQuery, currentSetDataInfo.objParameters);

                    // Affected rows are summed across items: three statements touching 1, 0 and 2
                    // rows report "3 rows affected.".
                    nRetVal += command.ExecuteNonQuery();
                    // Read right after each statement so every item keeps its own id; callers take
                    // new keys from the SetDataInfo objects after the call.
                    item.NewInsertedID = command.LastInsertedId;
                }
                // Reached only when every item ran without an exception.
                sqlTransaction.Commit();
            }
            catch (MySqlException mySqlExcep)
            {
                // Only MySqlException is handled here. Any other exception, including one rethrown
                // by GetInsertOrUpdateQuery for a fault outside the database, passes out after the
                // finally block closes the connection.
                nRetVal = -1;
                // Undoes every statement of the batch that already ran.
                sqlTransaction.Rollback();
                string devLog = string.Empty;
                string clientLog = string.Empty;
                // Error number 1451 is answered with a fixed message, and the method returns
                // before any logging.
                if (mySqlExcep.Number == 1451)
                {
                    return new ABServiceRetObject(APIReturnCode.Error, "Reference exists cannot delete");
                }
                // The client message names the query kind and the server's message; the developer
                // log adds the SQL with its values, the inner exception and the source.
                devLog = "Exception in query: " + currentSetQuerySubType.ToString() + Environment.NewLine + mySqlExcep.Message.ToString() + Environment.NewLine;
                clientLog = "Exception in query: " + currentSetQuerySubType.ToString() + Environment.NewLine + mySqlExcep.Message.ToString() + Environment.NewLine;
                if (currentSetDataInfo != null)
                    devLog = devLog + GetQuery(strCurrentQuery, currentSetDataInfo.objParameters);
                if (mySqlExcep.InnerException != null)
                    devLog = devLog + Environment.NewLine + " Inner Exception: " + mySqlExcep.InnerException.Message;
                else
                    devLog = devLog + Environment.NewLine + " Inner Exception: NULL ";
                devLog = devLog + Environment.NewLine + " Source: " + mySqlExcep.Source;
                if (devLog.ToUpper().Contains("MAX_ALLOWED_PACKET"))
                {
                    devLog = devLog + Environment.NewLine + " Stack Trace: " + mySqlExcep.StackTrace;
                }
                // A platform label is added to both texts when api_key equals one of three fixed
                // keys; any other key adds nothing.
                if (apiData != null)
                {
                    if (apiData.api_key == "DESKTOP_API_KEY")
                    {
                        clientLog = clientLog + Environment.NewLine + " Platform: Desktop";
                        devLog = devLog + Environment.NewLine + " Platform: Desktop";
                    }
                    else if (apiData.api_key == "MOBILE_API_KEY")
                    {
                        clientLog = clientLog + Environment.NewLine + " Platform: Mobile";
                        devLog = devLog + Environment.NewLine + " Platform: Mobile";
                    }
                    else if (apiData.api_key == "WEB_API_KEY")
                    {
                        clientLog = clientLog + Environment.NewLine + " Platform: Web";
                        devLog = devLog + Environment.NewLine + " Platform: Web";
                    }
                }
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), mySqlExcep, devLog);
                return new ABServiceRetObject(APIReturnCode.Error, clientLog);
            }
            finally
            {
                // Closes the connection on every exit, including the returns from inside the
                // catch.
                CloseConnection(apiData, connection);
            }
            return new ABServiceRetObject(APIReturnCode.Ok, nRetVal + " rows affected.");
        }

        /// <summary>
        /// Expects "if not exists &lt;check&gt; then &lt;insert&gt; else &lt;update&gt;". Every "if
        /// not exists" is removed, ignoring case. The check runs up to the first " then ", the
        /// insert up to the first " else ", and the update is the rest; 6 is the length of both
        /// markers. The check's first cell must hold a count: 1 returns the update part, 0 the
        /// insert part. An insert containing " else " would be cut at that point.
        /// </summary>
        static string GetInsertOrUpdateQuery(string strCurrentQuery, MySqlConnection con, QueryParamML[] objParameters, MySqlTransaction sqlTransaction)
        {
            string strCheckQuery = string.Empty;
            string ifAction = string.Empty;
            string elseAction = string.Empty;
            try
            {
                string strStatement = strCurrentQuery;
                strStatement = System.Text.RegularExpressions.Regex.Replace(strStatement, "if not exists", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                strCheckQuery = strStatement.Substring(0, strStatement.IndexOf(" then ", StringComparison.CurrentCultureIgnoreCase));
                strStatement = strStatement.Substring(strStatement.IndexOf(" then ", StringComparison.CurrentCultureIgnoreCase) + 6);
                ifAction = strStatement.Substring(0, strStatement.IndexOf(" else ", StringComparison.CurrentCultureIgnoreCase));
                elseAction = strStatement.Substring(strStatement.IndexOf(" else ", StringComparison.CurrentCultureIgnoreCase) + 6);

                MySqlDataAdapter dataAdapter = new MySqlDataAdapter(strCheckQuery, con);
                // Only items whose @i appears in the check are bound, matched by plain Contains,
                // so "@10" in the text also binds @1; the check never references the extra
                // parameter.
                for (int i = objParameters.Length - 1; i >= 0; i--)
                {
                    if (strCheckQuery.Contains("@" + i))
                    {
                        object paramValue;
                        // Values are converted to plain types here. Date and DateTime go through
                        // ToDateTimeString, so a missing date binds as an empty string, and any
                        // other type binds as its text.
                        if (objParameters[i].m_ParamType == ParamTypeML.Guid || objParameters[i].m_ParamType == ParamTypeML.String)
                        {
                            paramValue = ABConvert.ToString(objParameters[i].m_ParamValue);
                        }
                        else if (objParameters[i].m_ParamType == ParamTypeML.Int)
                        {
                            paramValue = ABConvert.ToInt32(objParameters[i].m_ParamValue);
                        }
                        else if (objParameters[i].m_ParamType == ParamTypeML.Date || objParameters[i].m_ParamType == ParamTypeML.DateTime)
                        {
                            paramValue = ABConvert.ToDateTimeString(objParameters[i].m_ParamValue);
                        }
                        else
                        {
                            paramValue = objParameters[i].m_ParamValue + "";
                        }
                        dataAdapter.SelectCommand.Parameters.AddWithValue("@" + i, paramValue);
                    }
                }

                DataSet ds = new DataSet();
                dataAdapter.Fill(ds);
                if (ds == null)
                {
                    return string.Empty;
                }
                // The first column of the first row decides: above zero means a row exists, so the
                // else branch runs. A check that returns no rows throws here and goes to the catch
                // below.
                if (ABConvert.ToInt32(ds.Tables[0].Rows[0][0]) > 0)
                {
                    return elseAction;
                }
                else
                {
                    return ifAction;
                }
            }
            catch (Exception ex)
            {
                // Thrown on, so the batch stops and its caller reports the cause.
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, strCheckQuery);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Rewrites each item's m_ParamValue in place and returns 0. At the first Guid not in
        /// hyphenated 8-4-4-4-12 form it stops and returns that item's 1-based position, leaving
        /// later items unchanged. Values are left as text or as 1/0, which convert back the same
        /// way, so running it twice on one array gives the same values.
        /// </summary>
        internal static int CheckAndModifyParametersForQuery(QueryParamML[] objParameters)
        {
            if (objParameters == null)
                return 0;

            // Starts at 1 while placeholders start at @0, so a return of 3 refers to @2.
            int nSeq = 1;
            foreach (QueryParamML itemP in objParameters)
            {
                switch (itemP.m_ParamType)
                {
                    case ParamTypeML.Bool:
                        // Bools become 1 or 0, read leniently: "true", "1" and 1 all give 1.
                        itemP.m_ParamValue = ABConvert.ToBool(itemP.m_ParamValue) ? 1 : 0;
                        break;
                    case ParamTypeML.Guid:
                        string str1 = ABConvert.ToString(itemP.m_ParamValue);
                        if (string.IsNullOrWhiteSpace(str1))
                        {
                            // A blank Guid becomes null, which SetData binds as SQL NULL.
                            itemP.m_ParamValue = null;
                            break;
                        }
                        if (!Guid.TryParseExact(str1, "D", out Guid NewGuid))
                        {
                            itemP.m_ParamValue = null;
                            return nSeq;
                        }
                        // Stored as trimmed lowercase text, so the same Guid always binds the same
                        // string whatever case the caller sent.
                        itemP.m_ParamValue = str1.Replace("'", "").Trim().ToLower();
                        break;
                    case ParamTypeML.Date:
                        DateTime Dt = ABConvert.ToDateTime(itemP.m_ParamValue);
                        if (Dt == DBMinimumDate || Dt == DateTime.MinValue)
                        {
                            // A missing date is written as the all-zero text, which
                            // ToDateTimeFromString reads back as DBMinimumDate and SetData binds
                            // as NULL.
                            itemP.m_ParamValue = "0000-00-00 00:00:00";
                            break;
                        }
                        if (Dt.Kind != DateTimeKind.Utc)
                        {
                            throw new Exception("DateTime kind is not UTC");
                        }
                        // Date keeps only the day: a value at 14:30 binds as that day at 00:00:00.
                        itemP.m_ParamValue = Dt.ToString("yyyy-MM-dd 00:00:00");
                        break;
                    case ParamTypeML.DateTime:
                        DateTime DtTime = ABConvert.ToDateTime(itemP.m_ParamValue);
                        if (DtTime == DBMinimumDate || DtTime == DateTime.MinValue)
                        {
                            itemP.m_ParamValue = "0000-00-00 00:00:00";
                            break;
                        }
                        if (DtTime.Kind != DateTimeKind.Utc)
                        {
                            throw new Exception("DateTime kind is not UTC");
                        }
                        // DateTime keeps whole seconds; milliseconds are dropped.
                        itemP.m_ParamValue = DtTime.ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                }
                nSeq++;
            }
            return 0;
        }

        /// <summary>
        /// Opens a new connection for each call; the caller owns it and must pass it to
        /// CloseConnection. A failure to open is logged and gives null rather than an exception.
        /// </summary>
        static MySqlConnection GetConnection(APIExtendedData apiData, int read_write)
        {
            MySqlConnection connection = null;
            try
            {
                connection = new MySqlConnection(ServerLocalStaticData.GetConnectionString(read_write));
                connection.Open();
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(apiData, System.Reflection.MethodBase.GetCurrentMethod(), ex);
                return null;
            }
            return connection;
        }

        /// <summary>
        /// Accepts null, so callers can call it from finally whether or not opening worked. A
        /// failing Close is logged and swallowed so it cannot replace an exception already being
        /// thrown.
        /// </summary>
        static void CloseConnection(APIExtendedData apiData, MySqlConnection sqlConnection)
        {
            if (sqlConnection == null)
                return;
            try
            {
                sqlConnection.Close();
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(apiData, System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }

    }
}
