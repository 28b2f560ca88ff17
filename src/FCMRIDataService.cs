/*
 * Serves a web client with site and user locations, and saves master records through a shared data
 * layer. The read methods build SQL or pick a named query, run it through GetMiscData or
 * DataAccess.GetData, and turn the first result table into a JSON string, a list or one value.
 * When nothing usable comes back they return an empty string, null or false. Every save method
 * follows one order: clean the info object, validate it, clear its id when creating, check the
 * name is unique, queue SetDataInfo entries, then pass the list to DataAccess.SetData. Exceptions
 * inside the try blocks are logged and returned as an error result instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Reflection;

namespace ZENDAFEN
{
    internal static partial class FCMRIDataService
    {
        /////////////////////////////////////////////////////////////////////
        // WEB CLIENT APIS  - START ////////////////////////////////////////
        ///////////////////////////////////////////////////////////////////

        /* WEB CLIENT APIS */
        internal static string GetSiteCoordinate(APIExtendedData apiData, ZENDAFENMenuMaster vtype, string crit)
        {
            // Stays null when vtype is none of the four document types handled below. Each case
            // appends crit straight after a fixed WHERE condition, so crit must be empty or begin
            // with a connector such as "and".
            System.Data.DataSet data = null;
            // Every branch selects the same eight columns: vno, physical site id and name, logical
            // site id and name, owner name, longitude and latitude. The JSON therefore has one
            // shape for any document type; only the source table and the join path to the site
            // differ.
            switch (vtype)
            {
                // Requests hold both site keys themselves, site_p_pk and site_l_pk, and the
                // request id is sent back under the name vno.
                case ZENDAFENMenuMaster.EtRequest:
                    {
                        data = GetMiscData(apiData,
                            @" select r.id as vno, mst_site_physical.id as site_p_pk, mst_site_physical.name as site_p_name, 
mst_site_logical.id as site_l_pk, mst_site_logical.name as site_l_name, mst_site_owners.name as owner_name, 
mst_site_physical.Longitude, mst_site_physical.Latitude 
from et_request r 
left outer join mst_site_physical on mst_site_physical.id = r.site_p_pk 
left outer join mst_site_logical on mst_site_logical.id = r.site_l_pk 
left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK 
where 1 = 1 " + crit);

                        break;
                    }
                // Work orders carry both site keys and a vno column of their own. The department
                // and sub-department joins add no selected columns, but crit can filter on them.
                case ZENDAFENMenuMaster.EtWorkOrder:
                    {
                        data = GetMiscData(apiData,
                            @" select wo.vno, mst_site_physical.id as site_p_pk, mst_site_physical.name as site_p_name, 
mst_site_logical.id as site_l_pk, mst_site_logical.name as site_l_name, mst_site_owners.name as owner_name, 
mst_site_physical.Longitude, mst_site_physical.Latitude 
from et_work_order wo 
left outer join mst_site_physical on mst_site_physical.id = wo.Site_PK 
left outer join mst_site_logical on mst_site_logical.id = wo.Site_L_PK 
left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK 
left outer join mst_departments on mst_departments.id = wo.Department_PK 
left outer join mst_sub_departments on mst_sub_departments.id = wo.Sub_Department_PK 
where 1 = 1 " + crit);

                        break;
                    }
                // Surveys hold only a logical site, so the physical site and its coordinates are
                // reached through mst_site_logical.Site_P_PK. A survey with no matching logical
                // site gets null coordinates, because every join is outer.
                case ZENDAFENMenuMaster.EtSurvey:
                    {
                        // The fixed filter keeps only et_survey rows whose vtype equals the
                        // numeric value of EtSurvey. crit is added after that filter.
                        data = GetMiscData(apiData,
                            @" select s.id as vno, mst_site_physical.id as site_p_pk, mst_site_physical.name as site_p_name, 
mst_site_logical.id as site_l_pk, mst_site_logical.name as site_l_name, mst_site_owners.name as owner_name, 
mst_site_physical.Longitude, mst_site_physical.Latitude 
from et_survey s 
left outer join mst_site_logical on mst_site_logical.id = s.site_l_pk 
left outer join mst_site_physical on mst_site_physical.id = mst_site_logical.Site_P_PK 
left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK 
where s.vtype = " + ZENDAFENMenuMaster.EtSurvey.GetHashCode() + " " + crit);

                        break;
                    }
                // Snags link through site_l_id and, like surveys, take the physical site from the
                // logical one. Their own vno column is returned.
                case ZENDAFENMenuMaster.EtSnag:
                    {
                        data = GetMiscData(apiData,
                            @" select s.vno, mst_site_physical.id as site_p_pk, mst_site_physical.name as site_p_name, 
mst_site_logical.id as site_l_pk, mst_site_logical.name as site_l_name, mst_site_owners.name as owner_name, 
mst_site_physical.Longitude, mst_site_physical.Latitude 
from et_snag s 
left outer join mst_site_logical on mst_site_logical.id = s.site_l_id 
left outer join mst_site_physical on mst_site_physical.id = mst_site_logical.Site_P_PK 
left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK 
where 1=1 " + crit);

                        break;
                    }
            }

            // When the set fails IsNotValidDataSet, the caller gets an empty string instead of
            // JSON and must check for it before parsing.
            if (ZENDAFENValidateData.IsNotValidDataSet(data))
                return string.Empty;

            // Only the first table is serialized, and each query above produces exactly one.
            return ABConvert.DataTableToJSon(data.Tables[0]);
        }

        /// <summary>
        /// Reads one record's name by id from whatever table GetTableName maps vtype to. It returns
        /// an empty string when the type has no table or the lookup gives no valid set.
        /// </summary>
        internal static string GetMasterName(APIExtendedData apiData, ZENDAFENMenuMaster vtype, int id)
        {
            string table_name = ABConvert.GetTableName(vtype);
            if (string.IsNullOrWhiteSpace(table_name))
                return string.Empty;

            // Both values joined into the SQL come from typed input: the table name from
            // GetTableName and the id as an int. Only the name column is requested.
            System.Data.DataSet data = GetMiscData(apiData, "select name from " + table_name + " where id = " + id);
            if (ZENDAFENValidateData.IsNotValidDataSet(data))
                return string.Empty;

            // Only the first row's name is read. ABConvert.ToString does the conversion from the
            // cell value.
            return ABConvert.ToString(data.Tables[0].Rows[0]["name"]);
        }

        /// <summary>
        /// Returns every user whose active_on_shift is 1 (a null counts as 0), with department,
        /// designation and the latest status date and coordinates. The correlated subquery sorts
        /// that user's et_users_status rows by Status_date descending and keeps one id with limit
        /// 1. Because the join is outer, a user with no status row still appears, with null date
        /// and coordinates. A constant vno of 0 gives these rows a vno column like the site
        /// results.
        /// </summary>
        internal static string GetUserCoordinate(APIExtendedData apiData, ZENDAFENMenuMaster vtype, string crit)
        {
            System.Data.DataSet data = null;

            // Get latest person locations for Administration Consol ======            
            data = GetMiscData(apiData,
                @" select 0 as vno, mst_users.id as user_id, mst_users.name as user_name, mst_departments.name as department_name, mst_designations.name as designation_name, 
st.Status_date, st.Longitude, st.Latitude 
from mst_users 
left outer join mst_departments on mst_departments.id = mst_users.department_id
left outer join mst_designations on mst_designations.id = mst_users.designation_id
left outer join et_users_status st on st.id = (select id from et_users_status where PK_User = mst_users.id order by Status_date desc limit 1) 
where ifnull(mst_users.active_on_shift, 0) = 1 ");

            // An empty string again means there was no usable data.
            if (ZENDAFENValidateData.IsNotValidDataSet(data))
                return string.Empty;

            // The first table becomes the JSON, one entry per on-shift user.
            return ABConvert.DataTableToJSon(data.Tables[0]);
        }
        /////////////////////////////////////////////////////////////////////
        // WEB CLIENT APIS  - END   ////////////////////////////////////////
        ///////////////////////////////////////////////////////////////////


        /////////////////////////////////////////////////////////////////////
        // GENERAL UTILITY METHODS - START //////////////////////////////////
        ///////////////////////////////////////////////////////////////////
        internal static bool UserHasRight(APIExtendedData apiData, ZENDAFENUserGroupRightType RightType)
        {
            // A right counts as granted only when apiData, its right_list and a matching entry are
            // all present. A missing apiData or list means no right; it is not an error.
            if (apiData == null || apiData.right_list == null || !apiData.right_list.Contains(RightType))
                return false;

            return true;
        }
        /////////////////////////////////////////////////////////////////////
        // GENERAL UTILITY METHODS - END   //////////////////////////////////
        ///////////////////////////////////////////////////////////////////        

        /////////////////////////////////////////////////////////////////////
        // DISPLAY METHODS - START //////////////////////////////////////////
        ///////////////////////////////////////////////////////////////////
        internal static List<ZENDAFENUserGroupRightType> Display_UserGroupRights(APIExtendedData apiData, int user_group_id)
        {
            // Reads one user group's rights as a list of right types. Null, not an empty list, is
            // returned for a query error, an empty result or an exception, so callers must treat
            // null as "no rights".
            try
            {
                string error_msg;
                // The group id is the only parameter, sent as an Int. Query failures come back as
                // text in error_msg rather than as an exception.
                System.Data.DataSet data = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.Display_UserGroupRights, out error_msg, new QueryParamML(ParamTypeML.Int, user_group_id));
                // Any non-blank error text ends the read with null.
                if (!string.IsNullOrWhiteSpace(error_msg))
                    return null;

                if (ABConvert.IsEmptyDataSet(data))
                    return null;

                List<ZENDAFENUserGroupRightType> out_list = new List<ZENDAFENUserGroupRightType>();
                // Each row's object_type number is cast directly to the enum. A stored number with
                // no named member still goes into the list as that raw value.
                foreach (System.Data.DataRow dr in data.Tables[0].Rows)
                    out_list.Add((ZENDAFENUserGroupRightType)ABConvert.ToInt32(dr["object_type"]));

                return out_list;
            }
            catch (Exception ex)
            {
                // The exception is logged with apiData and the current method, then swallowed; the
                // caller sees only null.
                ZENDAFENLogger.LogException(apiData, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return null;
            }
        }
        /////////////////////////////////////////////////////////////////////
        // DISPLAY METHODS - END   //////////////////////////////////////////
        ///////////////////////////////////////////////////////////////////
        
        /////////////////////////////////////////////////////////////////////
        // SAVE METHODS - START /////////////////////////////////////////////
        ///////////////////////////////////////////////////////////////////
        internal static bool IsTransactionExist(APIExtendedData apiData, ZENDAFENMenuMaster document_type, int document_id)
        {
            // Tells whether any transaction still refers to a master record. It maps the master
            // type to its own counting query and tests the cnt column of the first row.
            string error_msg;
            // None marks a type that has no counting query; such types end as false below.
            DataAccess.GetQuerySubType query_sub_type = DataAccess.GetQuerySubType.None;
            switch (document_type)
            {
                // Each case maps one master type to the counting query named for it.
                case ZENDAFENMenuMaster.MstSiteLogical: { query_sub_type = DataAccess.GetQuerySubType.IsTransactionExist_SiteLogical; break; }
                case ZENDAFENMenuMaster.MstSitePhysical: { query_sub_type = DataAccess.GetQuerySubType.IsTransactionExist_SitePhysical; break; }
                case ZENDAFENMenuMaster.MstRequestCategory: { query_sub_type = DataAccess.GetQuerySubType.IsTransactionExist_RequestCategory; break; }
                case ZENDAFENMenuMaster.MstRequestDescriptionType: { query_sub_type = DataAccess.GetQuerySubType.IsTransactionExist_RequestDescriptionType; break; }
                case ZENDAFENMenuMaster.MstRequestOrganization: { query_sub_type = DataAccess.GetQuerySubType.IsTransactionExist_RequestOrganization; break; }
                case ZENDAFENMenuMaster.MstRequestPriority: { query_sub_type = DataAccess.GetQuerySubType.IsTransactionExist_RequestPriority; break; }
                case ZENDAFENMenuMaster.MstSnagPriority: { query_sub_type = DataAccess.GetQuerySubType.IsTransactionExist_SnagPriority; break; }
                case ZENDAFENMenuMaster.MstRequestSeverity: { query_sub_type = DataAccess.GetQuerySubType.IsTransactionExist_RequestSeverity; break; }
                case ZENDAFENMenuMaster.MstRequestStatus: { query_sub_type = DataAccess.GetQuerySubType.IsTransactionExist_RequestStatus; break; }
                case ZENDAFENMenuMaster.MstRequestType: { query_sub_type = DataAccess.GetQuerySubType.IsTransactionExist_RequestType; break; }
                case ZENDAFENMenuMaster.MstWorkOrderCategory: { query_sub_type = DataAccess.GetQuerySubType.IsTransactionExist_WorkOrderCategory; break; }
                case ZENDAFENMenuMaster.MstWorkOrderStatus: { query_sub_type = DataAccess.GetQuerySubType.IsTransactionExist_WorkOrderStatus; break; }
                // Work order task masters always report no transactions, and no query is run.
                case ZENDAFENMenuMaster.MstWorkOrderTask: { return false; }
                case ZENDAFENMenuMaster.MstWorkOrderTaskAction: { query_sub_type = DataAccess.GetQuerySubType.IsTransactionExist_WorkOrderTaskAction; break; }
                // Survey configurations are checked with the survey template counting query.
                case ZENDAFENMenuMaster.MstSurveyConfig: { query_sub_type = DataAccess.GetQuerySubType.IsTransactionExist_SurveyTemplate; break; }
                // Any other master type leaves None and so returns false.
                default: { break; }
            }
            // A false result does not prove the record is unused: unknown types, query errors and
            // empty results all return false, just like a zero count.
            if (query_sub_type == DataAccess.GetQuerySubType.None)
                return false;

            // The document id is the only parameter each counting query receives.
            System.Data.DataSet data = DataAccess.GetData(apiData, query_sub_type, out error_msg, new QueryParamML(ParamTypeML.Int, document_id));
            if (!string.IsNullOrWhiteSpace(error_msg))
                return false;

            if (ABConvert.IsEmptyDataSet(data))
                return false;

            // Example: a cnt of 3 gives true and a cnt of 0 gives false. Only the first row is
            // read.
            return (ABConvert.ToInt32(data.Tables[0].Rows[0]["cnt"]) > 0);
        }

        /// <summary>
        /// Either records snag texts for a document that has been closed with snags, or deletes all
        /// of that document's snag texts in every other case. Both paths end in one SetData call.
        /// </summary>
        internal static ABServiceRetObject SaveSnagDescription(APIExtendedData apiData, ZENDAFENMenuMaster document_type, int document_id, int logical_site_id, int status, ZENDAFENClosureType closure_type, List<string> description_list)
        {
            ABServiceRetObject serviceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                List<SetDataInfo> SetDataValues = new List<SetDataInfo>();
                // valid_status starts false. Any closure type other than ClosedAndSnag, and any
                // document type other than the three below, therefore leads to the delete branch.
                bool valid_status = false;
                // ref_type and ref_id label each saved text with the kind and number of its source
                // document.
                string ref_type = string.Empty;
                int ref_id = 0;
                if (closure_type == ZENDAFENClosureType.ClosedAndSnag)
                {
                    if (document_type == ZENDAFENMenuMaster.EtWorkOrder)
                    {
                        // The status must equal the Closed value of the work order status enum. A
                        // work order that is not closed falls to the delete branch even with
                        // ClosedAndSnag.
                        valid_status = (status == ZENDAFENWorkOrderStatus.Closed.GetHashCode());
                        ref_type = "Work Order";
                        // Work orders are labelled with their vno, read by id. If that read gives
                        // no valid set, ref_id stays 0 and the texts are still saved.
                        System.Data.DataSet data = GetMiscData(apiData, "select vno from et_work_order where id = " + document_id);
                        if (!ZENDAFENValidateData.IsNotValidDataSet(data))
                            ref_id = ABConvert.ToInt32(data.Tables[0].Rows[0]["vno"]);
                    }
                    else if (document_type == ZENDAFENMenuMaster.EtRequest)
                    {
                        // Requests count as closed only at the Closed value of their own status
                        // enum.
                        valid_status = (status == ZENDAFENRequestStatus.Closed.GetHashCode());
                        ref_type = "Request";
                        // Requests use their own id as the reference number.
                        ref_id = document_id;
                    }
                    else if (document_type == ZENDAFENMenuMaster.EtSurvey)
                    {
                        // Surveys compare against the survey status enum's Closed value.
                        valid_status = (status == ZENDAFENSurveyStatus.Closed.GetHashCode());
                        ref_type = "Survey";
                        // Surveys, like requests, use their own id as the reference.
                        ref_id = document_id;
                    }
                }
                if (valid_status)
                {
                    // A text the document already has is not added again.
                    List<string> stored_list = Display_SnagDescription(apiData, document_type, document_id) ?? new List<string>();
                    // FindAll keeps only descriptions not already stored, so repeating a call with
                    // the same list adds nothing new. Duplicates inside description_list are each
                    // added, because only stored texts are compared. A null description_list
                    // throws and comes back as an error result. Each insert carries the current
                    // time, the user, the document type value, the document id, the text, the
                    // reference and the logical site.
                    foreach (string description in description_list.FindAll(d => !stored_list.Contains(d)))
                        SetDataValues.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveSnagDescription,
                            new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                            new QueryParamML(ParamTypeML.Int, document_type.GetHashCode()), new QueryParamML(ParamTypeML.Int, document_id),
                            new QueryParamML(ParamTypeML.Int, apiData.user_id), new QueryParamML(ParamTypeML.String, description),
                            new QueryParamML(ParamTypeML.String, ref_type), new QueryParamML(ParamTypeML.Int, ref_id), new QueryParamML(ParamTypeML.Int, logical_site_id)
                        ));
                }
                else
                    SetDataValues.Add(new SetDataInfo(DataAccess.SetQuerySubType.DeleteSnagDescription,
                        new QueryParamML(ParamTypeML.Int, document_type.GetHashCode()), new QueryParamML(ParamTypeML.Int, document_id)
                    ));


                // All queued statements go to SetData together. If every description was already
                // stored, the list is empty and SetData's result for that is returned.
                return DataAccess.SetData(apiData, SetDataValues);
            }
            catch (Exception exp)
            {
                // The exception is logged without apiData and then returned as an error whose
                // message names this method and the exception text.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exp, exp.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveSnagDescription " + Environment.NewLine + exp.Message.ToString());
            }
        }

        /// <summary>
        /// Saves any master that has only a name and an inactive flag, writing to the table
        /// GetTableName gives for master_type. One shared query serves every such table.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_CommonMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENCommonMasterInfo info)
        {
            ABServiceRetObject serviceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                List<SetDataInfo> SetDataValues = new List<SetDataInfo>();

                // Types that IsCommonMaster rejects stop here, before any table lookup or
                // cleaning.
                if (!ABConvert.IsCommonMaster(master_type))
                    return new ABServiceRetObject(APIReturnCode.Error, "Invalid master_type");

                string table_name = ABConvert.GetTableName(master_type);
                if (string.IsNullOrWhiteSpace(table_name))
                    return new ABServiceRetObject(APIReturnCode.Error, "Invalid master_type");

                // Cleaning runs before IsValid, so validation and the uniqueness check both see
                // the cleaned values.
                info.SetDefaultValuesAndCleanData();
                serviceRetObject = info.IsValid(master_type);
                // Any non-Ok validation result is returned unchanged, including its message.
                if (serviceRetObject.ReturnCode != APIReturnCode.Ok)
                    return serviceRetObject;

                // A zero id is what later marks this call as an insert when the new id is copied
                // back.
                if (new_mode)
                    info.id = 0;

                // Uniqueness is checked within the master type, and the record's id is passed
                // along with the name.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name))
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique");

                // The table name goes in as a ReplaceInQuery parameter; the rest are typed values.
                // inactive is stored as 1 or 0.
                SetDataValues.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_CommonMaster,
                    new QueryParamML(ParamTypeML.ReplaceInQuery, table_name), new QueryParamML(ParamTypeML.Int, info.id),
                    new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now), new QueryParamML(ParamTypeML.String, info.name),
                    new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0)));

                // A new record's id goes back in IDValue, where the importer's GetID reads it.
                serviceRetObject = DataAccess.SetData(apiData, SetDataValues);
                // Example: a new record inserted as id 57 comes back with IDValue "57". An update
                // leaves IDValue as SetData set it.
                if (info.id == 0)
                    serviceRetObject.IDValue = SetDataValues[0].NewInsertedID.ToString();
                return serviceRetObject;
            }
            catch (Exception exp)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exp, exp.Message);
                // The message starts with this method's name, followed by a line break and the
                // exception text.
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_CommonMaster " + Environment.NewLine + exp.Message.ToString());
            }
        }

        /// <summary>
        /// Saves a request priority with its SLA hours, SLA transit hours and service-impact flag.
        /// Both SLA values are sent as decimals and both flags as 1 or 0.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_RequestPriorityMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENRequestPriorityMasterInfo info)
        {
            ABServiceRetObject serviceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                List<SetDataInfo> SetDataValues = new List<SetDataInfo>();

                // The info type's own cleaning and validation rules apply here, with master_type
                // passed to IsValid.
                info.SetDefaultValuesAndCleanData();
                serviceRetObject = info.IsValid(master_type);
                if (serviceRetObject.ReturnCode != APIReturnCode.Ok)
                    return serviceRetObject;

                // Creating always starts from id 0, whatever id the client sent.
                if (new_mode)
                    info.id = 0;

                // A duplicate name returns InvalidData and nothing is written.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name))
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique");

                SetDataValues.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_RequestPriorityMaster,
                    new QueryParamML(ParamTypeML.Int, info.id), new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.name), new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0),
                    new QueryParamML(ParamTypeML.Decimal, info.SLA_Hours), new QueryParamML(ParamTypeML.Decimal, info.SLA_TransitHours),
                    new QueryParamML(ParamTypeML.Int, info.service_impact ? 1 : 0)));

                // The result of SetData is returned unchanged; no new id is copied back here.
                return DataAccess.SetData(apiData, SetDataValues);
            }
            catch (Exception exp)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exp, exp.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_RequestPriorityMaster " + Environment.NewLine + exp.Message.ToString());
            }
        }
        /// <summary>
        /// Saves a snag priority. Its SLA is given in minutes, not hours as for request priorities,
        /// and is sent as a decimal.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_SnagPriorityMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSnagPriorityMasterInfo info)
        {
            ABServiceRetObject serviceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                List<SetDataInfo> SetDataValues = new List<SetDataInfo>();

                info.SetDefaultValuesAndCleanData();
                serviceRetObject = info.IsValid(master_type);
                if (serviceRetObject.ReturnCode != APIReturnCode.Ok)
                    return serviceRetObject;

                if (new_mode)
                    info.id = 0;

                // The name check runs after the id is cleared for new records, so it sees the
                // final id.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name))
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique");

                SetDataValues.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_SnagPriorityMaster,
                    new QueryParamML(ParamTypeML.Int, info.id), new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.name), new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0),
                    new QueryParamML(ParamTypeML.Decimal, info.SLA_minutes)));

                // Only one statement is queued, so SetData runs just this save.
                return DataAccess.SetData(apiData, SetDataValues);
            }
            catch (Exception exp)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exp, exp.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_SnagPriorityMaster " + Environment.NewLine + exp.Message.ToString());
            }
        }

        /// <summary>
        /// Saves an asset sub-group with its parent group's id. If info.group is null, reading its
        /// id throws and the call returns an error result.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_AssetSubGroupMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENAssetSubGroupMasterInfo info)
        {
            ABServiceRetObject serviceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                List<SetDataInfo> SetDataValues = new List<SetDataInfo>();

                info.SetDefaultValuesAndCleanData();
                serviceRetObject = info.IsValid(master_type);
                if (serviceRetObject.ReturnCode != APIReturnCode.Ok)
                    return serviceRetObject;

                if (new_mode)
                    info.id = 0;

                // Uniqueness is checked for this master type only.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name))
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique");

                SetDataValues.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_AssetSubGroupMaster,
                    new QueryParamML(ParamTypeML.Int, info.id), new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.name), new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0),
                    new QueryParamML(ParamTypeML.Int, info.group.id)));

                return DataAccess.SetData(apiData, SetDataValues);
            }
            catch (Exception exp)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exp, exp.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_AssetSubGroupMaster " + Environment.NewLine + exp.Message.ToString());
            }
        }

        /// <summary>
        /// Saves a department with its strict_wo_list flag, stored as 1 or 0 beside the name and
        /// inactive flag.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_DepartmentMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENDepartmentMasterInfo info)
        {
            ABServiceRetObject serviceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                List<SetDataInfo> SetDataValues = new List<SetDataInfo>();

                info.SetDefaultValuesAndCleanData();
                serviceRetObject = info.IsValid(master_type);
                if (serviceRetObject.ReturnCode != APIReturnCode.Ok)
                    return serviceRetObject;

                if (new_mode)
                    info.id = 0;

                // A duplicate name stops the save before any statement is queued.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name))
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique");

                SetDataValues.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_DepartmentMaster,
                    new QueryParamML(ParamTypeML.Int, info.id), new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.name), new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0),
                    new QueryParamML(ParamTypeML.Int, info.strict_wo_list ? 1 : 0)));

                return DataAccess.SetData(apiData, SetDataValues);
            }
            catch (Exception exp)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exp, exp.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_DepartmentMaster " + Environment.NewLine + exp.Message.ToString());
            }
        }

        /// <summary>
        /// Saves a request sub-category linked to its parent through under_category.id. A null
        /// under_category throws and returns an error result.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_RequestSubCategoryMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENRequestSubCategoryMasterInfo info)
        {
            ABServiceRetObject serviceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                List<SetDataInfo> SetDataValues = new List<SetDataInfo>();

                info.SetDefaultValuesAndCleanData();
                serviceRetObject = info.IsValid(master_type);
                if (serviceRetObject.ReturnCode != APIReturnCode.Ok)
                    return serviceRetObject;

                if (new_mode)
                    info.id = 0;

                // The same uniqueness rule as the other masters applies, scoped by master_type.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name))
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique");

                SetDataValues.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_RequestSubCategoryMaster,
                    new QueryParamML(ParamTypeML.Int, info.id), new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.name), new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0),
                    new QueryParamML(ParamTypeML.Int, info.under_category.id)));

                return DataAccess.SetData(apiData, SetDataValues);
            }
            catch (Exception exp)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exp, exp.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_RequestSubCategoryMaster " + Environment.NewLine + exp.Message.ToString());
            }
        }

        /// <summary>
        /// Saves a sub-department with the same fields as a department, but through its own query.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_SubDepartmentMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSubDepartmentMasterInfo info)
        {
            ABServiceRetObject serviceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                List<SetDataInfo> SetDataValues = new List<SetDataInfo>();

                info.SetDefaultValuesAndCleanData();
                serviceRetObject = info.IsValid(master_type);
                if (serviceRetObject.ReturnCode != APIReturnCode.Ok)
                    return serviceRetObject;

                if (new_mode)
                    info.id = 0;

                // The uniqueness check uses the cleaned name.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name))
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique");

                SetDataValues.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_SubDepartmentMaster,
                    new QueryParamML(ParamTypeML.Int, info.id), new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.name), new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0),
                    new QueryParamML(ParamTypeML.Int, info.strict_wo_list ? 1 : 0)));

                return DataAccess.SetData(apiData, SetDataValues);
            }
            catch (Exception exp)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exp, exp.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_SubDepartmentMaster " + Environment.NewLine + exp.Message.ToString());
            }
        }

        /// <summary>
        /// Saves a company. This master has no inactive flag: the country id and the contact,
        /// location and property texts are saved as they are after cleaning.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_CompanyMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENCompanyMasterInfo info)
        {
            ABServiceRetObject serviceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                List<SetDataInfo> SetDataValues = new List<SetDataInfo>();

                info.SetDefaultValuesAndCleanData();
                serviceRetObject = info.IsValid(master_type);
                if (serviceRetObject.ReturnCode != APIReturnCode.Ok)
                    return serviceRetObject;

                if (new_mode)
                    info.id = 0;

                // Company names must be unique within this master type.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name))
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique");

                SetDataValues.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_CompanyMaster,
                    new QueryParamML(ParamTypeML.Int, info.id), new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.name), new QueryParamML(ParamTypeML.Int, info.country.id),
                    new QueryParamML(ParamTypeML.String, info.contact_info), new QueryParamML(ParamTypeML.String, info.location_info),
                    new QueryParamML(ParamTypeML.String, info.property)));

                return DataAccess.SetData(apiData, SetDataValues);
            }
            catch (Exception exp)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exp, exp.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_CompanyMaster " + Environment.NewLine + exp.Message.ToString());
            }
        }

        /// <summary>
        /// Saves a unit of deliverable. UOD_Default_Rate is sent as a String parameter, not as a
        /// decimal.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_UnitDeliverableMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUnitDeliverableMasterInfo info)
        {
            ABServiceRetObject serviceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                List<SetDataInfo> SetDataValues = new List<SetDataInfo>();

                info.SetDefaultValuesAndCleanData();
                serviceRetObject = info.IsValid(master_type);
                if (serviceRetObject.ReturnCode != APIReturnCode.Ok)
                    return serviceRetObject;

                if (new_mode)
                    info.id = 0;

                // The uniqueness check runs after validation, so invalid input never reaches the
                // database.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name))
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique");

                SetDataValues.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_UnitDeliverableMaster,
                    new QueryParamML(ParamTypeML.Int, info.id), new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.name), new QueryParamML(ParamTypeML.String, info.UOD_Default_Rate),
                    new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0)));

                return DataAccess.SetData(apiData, SetDataValues);
            }
            catch (Exception exp)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exp, exp.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_UnitDeliverableMaster " + Environment.NewLine + exp.Message.ToString());
            }
        }

        /// <summary>
        /// Saves a project deliverable. The name check and the save both use the capitalised Name
        /// property. The project, unit, site and currency are saved by id, so each of those objects
        /// must be set. Rate is sent as a decimal, the quantity as an int and Due_Date as a
        /// DateTime.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_ProjectDeliverablesMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENProjectDeliverablesMasterInfo info)
        {
            ABServiceRetObject serviceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                List<SetDataInfo> SetDataValues = new List<SetDataInfo>();

                info.SetDefaultValuesAndCleanData();
                serviceRetObject = info.IsValid(master_type);
                if (serviceRetObject.ReturnCode != APIReturnCode.Ok)
                    return serviceRetObject;

                if (new_mode)
                    info.id = 0;

                // Name is passed here, since this info type uses Name rather than name.
                if (IsNameNotUnique(apiData, master_type, info.id, info.Name))
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique");

                SetDataValues.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_ProjectDeliverablesMaster,
                    new QueryParamML(ParamTypeML.Int, info.id), new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now),
                    new QueryParamML(ParamTypeML.String, info.Name), new QueryParamML(ParamTypeML.Int, info.Projects.id),
                    new QueryParamML(ParamTypeML.Int, info.Unit_Of_Deliverable.id), new QueryParamML(ParamTypeML.Decimal, info.Rate),
                    new QueryParamML(ParamTypeML.Int, info.Site.id), new QueryParamML(ParamTypeML.Int, info.Deliverable_Quantity),
                new QueryParamML(ParamTypeML.DateTime, info.Due_Date), new QueryParamML(ParamTypeML.Int, info.inactive ? 1 : 0),
                    new QueryParamML(ParamTypeML.Int, info.currencies.id)
                    ));

                // SetData's result is returned as it is.
                return DataAccess.SetData(apiData, SetDataValues);
            }
            catch (Exception exp)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exp, exp.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_UnitDeliverableMaster " + Environment.NewLine + exp.Message.ToString());
            }
        }
        /////////////////////////////////////////////////////////////////////
        // SAVE METHODS - END ///////////////////////////////////////////////
        ///////////////////////////////////////////////////////////////////
    }

}
