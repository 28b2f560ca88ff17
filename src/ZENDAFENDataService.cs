/*
 * Serves user login and logout and lets clients delete, list, save and display master records,
 * each call answering with an ABServiceRetObject whose ReturnCode and Message report the outcome
 * and whose JsonDataTable carries any data. Each method but LogoutUser first calls
 * APIExtendedData.GetExtendedData with its own ret object, and returns that object when the call
 * gives null, so the request context must resolve before any query runs. Reads go through
 * DataAccess.GetData with a query subtype and QueryParamML values. Deletes go through
 * DataAccess.SetData with a list of SetDataInfo. Saves are handed on to FCMRIDataService. A
 * non-blank error_msg from the data layer becomes an Error result, and exceptions are logged
 * through ZENDAFENLogger and returned as Error with the method name and the exception message.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data;

namespace ZENDAFEN
{
    public partial class ZENDAFENDataService : ICMRIDataService
    {
        #region User
        /// <summary>
        /// Answers a login with the caller's profile. After the null and blank checks on login_id,
        /// the user data come from the request context that GetExtendedData resolves, not from a
        /// query in this method. On success JsonDataTable holds a serialized UserInfo, and a Login
        /// action is written to the action log.
        /// </summary>
        public ABServiceRetObject LoginUser(string login_id, string password)
        {
            // ret starts as Error with "Error" and is handed to GetExtendedData, so an early
            // return of ret reports that state unless the call has changed it.
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            // Null inputs are rejected before the try with InvalidData and a message naming the
            // field. Because a null login_id stops here, the blank check below only ever sees
            // empty or whitespace strings.
            if (login_id == null) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input : login_id"); }
            if (password == null) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input : password"); }

            try
            {
                // An empty or whitespace login_id, e.g. "" or "   ", returns the shared ret with
                // the specific UserNameCannotBeLeftBlank code rather than InvalidData.
                if (String.IsNullOrWhiteSpace(login_id))
                {
                    ret.Message = "User Name cannot be left blank";
                    ret.ReturnCode = APIReturnCode.UserNameCannotBeLeftBlank;
                    return ret;
                }

                // Resolves the caller's context, passing true here while every other method in
                // this file passes false. A null result ends the call with ret as GetExtendedData
                // left it.
                APIExtendedData apiExtnData = APIExtendedData.GetExtendedData(ret, true);
                if (apiExtnData == null) { return ret; }

                // Copies the identity, organisation ids, contact fields and right_list from the
                // context into a UserInfo, which is then serialized whole. A field added to
                // UserInfo needs its own line here to be filled.
                UserInfo objUserInfo = new UserInfo();
                objUserInfo.user_id = apiExtnData.user_id;
                objUserInfo.company_id = apiExtnData.company_id;
                objUserInfo.department_id = apiExtnData.department_id;
                objUserInfo.user_group_id = apiExtnData.user_group_id;
                objUserInfo.subdepartment_id = apiExtnData.subdepartment_id;
                objUserInfo.designation_id = apiExtnData.designation_id;
                objUserInfo.name = apiExtnData.name;
                objUserInfo.mobile_no = apiExtnData.mobile_no;
                objUserInfo.email = apiExtnData.email;
                objUserInfo.right_list = apiExtnData.right_list;

                ret.JsonDataTable = ABConvert.ClassToJson(objUserInfo);

                // Code and message are set before the log call. If Save_ActionLog throws, the
                // catch returns a fresh Error object, so the client never sees this ret as Ok.
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";


                // Records a Login action with menu None and id 0; the log text is the context's
                // user_id followed by " Logined", e.g. user_id 7 gives "7 Logined".
                FCMRIDataService.Save_ActionLog(apiExtnData, ZENDAFENMenuMaster.None, 0, ZENDAFENActionType.Login, "", apiExtnData.user_id + " Logined");

                return ret;
            }
            catch (Exception ex)
            {
                // The exception is logged with a null first argument and the current method, and
                // the client receives Error with "API: LoginUser", a newline and the exception
                // message.
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: LoginUser" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Writes a Logout action and answers Ok with an empty message. It resolves no request
        /// context, passes null as the context to Save_ActionLog and has no catch, so an exception
        /// from the log call reaches the caller.
        /// </summary>
        public ABServiceRetObject LogoutUser(string login_id)
        {
            // The log text is login_id with " Logout" appended; a null login_id yields just "
            // Logout", since C# string concatenation treats null as empty.
            FCMRIDataService.Save_ActionLog(null, ZENDAFENMenuMaster.None, 0, ZENDAFENActionType.Logout, "", login_id + " Logout");
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
        #endregion

        #region Master
        /// <summary>
        /// Deletes one master or transaction record by id after checking that the type maps to a
        /// table and that no transaction refers to the record. It builds one SetDataInfo and
        /// returns whatever DataAccess.SetData returns.
        /// </summary>
        public ABServiceRetObject Delete_Master(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            // Holds the write steps passed to SetData; each branch of the switch adds one entry.
            List<SetDataInfo> alSetData = new List<SetDataInfo>();

            try
            {
                // Context is resolved with false; a null result returns ret, which still reads
                // Error unless GetExtendedData changed it.
                APIExtendedData apiExtnData = APIExtendedData.GetExtendedData(ret, false);
                if (apiExtnData == null) { return ret; }

                // A table name is required for every master_type, including the Et cases below
                // whose delete queries do not take it. A type with no table name stops here with
                // "Invalid master_type" before the transaction check.
                string table_name = ABConvert.GetTableName(master_type);
                if (String.IsNullOrWhiteSpace(table_name)) { return new ABServiceRetObject(APIReturnCode.Error, "Invalid master_type"); }

                // The transaction check runs before the delete is built, so a record still in use
                // is refused with "Transaction Exist cannot delete" and no write happens.
                if (FCMRIDataService.IsTransactionExist(apiExtnData, master_type, id)) { return new ABServiceRetObject(APIReturnCode.Error, "Transaction Exist cannot delete"); }
                switch (master_type)
                {
                    // Work orders and work order templates share the Delete_MultiWorkOrder query.
                    // In these typed cases the id is converted to text and replaced into the
                    // query, e.g. id 15 becomes "15", rather than bound as an Int parameter.
                    case ZENDAFENMenuMaster.EtWorkOrder:
                    case ZENDAFENMenuMaster.EtWorkOrderTemplate:
                        alSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_MultiWorkOrder, new QueryParamML(ParamTypeML.ReplaceInQuery, id.ToString())));
                        break;
                    case ZENDAFENMenuMaster.EtRequest:
                        alSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_EtRequest, new QueryParamML(ParamTypeML.ReplaceInQuery, id.ToString())));
                        break;
                    case ZENDAFENMenuMaster.EtAsset:
                        alSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_EtAsset, new QueryParamML(ParamTypeML.ReplaceInQuery, id.ToString())));
                        break;
                    case ZENDAFENMenuMaster.EtUserDocument:
                        alSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_EtUserDocument, new QueryParamML(ParamTypeML.ReplaceInQuery, id.ToString())));
                        break;
                    case ZENDAFENMenuMaster.EtMaterialInstance:
                        alSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_EtMaterialInstance, new QueryParamML(ParamTypeML.ReplaceInQuery, id.ToString())));
                        break;
                    case ZENDAFENMenuMaster.EtSurvey:
                        alSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_EtSurvey, new QueryParamML(ParamTypeML.ReplaceInQuery, id.ToString())));
                        break;
                    // Any other type falls to the shared Delete_CommonMaster query, with the table
                    // name replaced into the query text and the id bound as an Int parameter.
                    default:
                        alSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_CommonMaster, new QueryParamML(ParamTypeML.ReplaceInQuery, table_name), new QueryParamML(ParamTypeML.Int, id)));
                        break;
                }

                // SetData's result goes back as it is, so its code and message reach the client
                // unchanged.
                return DataAccess.SetData(apiExtnData, alSetData);
            }
            catch (Exception ex)
            {
                // Logged like the other methods; the client gets Error naming Delete_Master and
                // carrying the exception message.
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Delete_Master " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Resolves context and hands list_type and new_id to FCMRIDataService.ShortList_Master,
        /// returning its result as is; this method adds only the context check and the exception
        /// handling.
        /// </summary>
        public ABServiceRetObject ShortList_Master(ZENDAFENMasterListType list_type, int new_id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData apiExtnData = APIExtendedData.GetExtendedData(ret, false);
                if (apiExtnData == null) { return ret; }

                return FCMRIDataService.ShortList_Master(apiExtnData, list_type, new_id);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: ShortList_Master" + Environment.NewLine + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Lists master records as JSON. Common masters share one query with the table name
        /// replaced in; other types each have their own query subtype. A non-zero new_id narrows
        /// the list to that one record through an appended id filter, while 0 lists all. Physical
        /// sites also return logical sites in JsonDataTableExtn.
        /// </summary>
        public ABServiceRetObject List_Master(ZENDAFENMenuMaster master_type, int new_id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData apiExtnData = APIExtendedData.GetExtendedData(ret, false);
                if (apiExtnData == null) { return ret; }

                // error_msg is written by each GetData call; ds holds the main result and ds1 the
                // optional extra table, which only the physical-site case fills.
                string error_msg = string.Empty;
                DataSet ds = null, ds1 = null;
                // subquery is text appended to the chosen query and stays empty when new_id is 0;
                // new_id 12 for a common master gives " And ID = 12".
                string subquery = "";

                // Common masters are recognised before the switch, so a type that IsCommonMaster
                // accepts never reaches the cases below.
                if (ABConvert.IsCommonMaster(master_type))
                {
                    string table_name = ABConvert.GetTableName(master_type);
                    if (String.IsNullOrWhiteSpace(table_name)) { return new ABServiceRetObject(APIReturnCode.Error, "Invalid master_type"); }
                    // Here the filter names the bare ID column; several cases below use an alias
                    // such as s., sg., a., i. or u., which must match the alias used in that
                    // case's query.
                    if (new_id != 0) { subquery += " And ID = " + new_id; }

                    // Two replacements are passed in order: the table name, then the id filter
                    // text.
                    ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_CommonMaster, out error_msg
                        , new QueryParamML(ParamTypeML.ReplaceInQuery, table_name), new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                }
                else
                {
                    // A master_type matched by no case leaves ds null and error_msg empty and goes
                    // on to the checks after the switch.
                    switch (master_type)
                    {
                        case ZENDAFENMenuMaster.MstRequestPriority:
                            if (new_id != 0) { subquery += " And ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_RequestPriority, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstSnagPriority:
                            if (new_id != 0) { subquery += " And ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_SnagPriority, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstWorkOrderTask:
                            if (new_id != 0) { subquery += " And ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_WorkOrderTaskMaster, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstSitePhysical:
                            // Physical sites filter on the s. alias, like the logical and
                            // time-related site cases.
                            if (new_id != 0) { subquery += " And s.ID = " + new_id; }
                            // Appended even when new_id is 0: drops sites whose Owner_PK appears
                            // as master_id in mst_user_rights for the calling user with the
                            // DisallowSiteOwner right type. The enum's GetHashCode and the context
                            // user_id are written into the text, e.g. user 7 adds "and user_id =
                            // 7".
                            subquery += " and s.Owner_PK not in (select master_id from mst_user_rights where right_type = " + ZENDAFENUserRightType.DisallowSiteOwner.GetHashCode() + " and user_id = " + apiExtnData.user_id + ") ";
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_SitePhysical, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            // The full logical-site list is fetched only when listing all physical
                            // sites. It is returned in JsonDataTableExtn, and it is not filtered
                            // by owner rights. It runs only when the query above succeeded, as it
                            // writes to the same error_msg.
                            if (new_id == 0 && String.IsNullOrWhiteSpace(error_msg))
                            {
                                // An empty string is replaced in, so the logical-site query runs
                                // with no extra filter.
                                ds1 = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_SiteLogical, out error_msg
                                    , new QueryParamML(ParamTypeML.ReplaceInQuery, ""));
                            }
                            break;
                        case ZENDAFENMenuMaster.MstSiteLogical:
                            // Logical and time-related sites filter on s.ID but add no
                            // owner-rights clause, unlike the physical case.
                            if (new_id != 0) { subquery += " And s.ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_SiteLogical, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstSiteTimeRelated:
                            if (new_id != 0) { subquery += " And s.ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_SiteTimeRelated, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstAssetSubGroup:
                            if (new_id != 0) { subquery += " And sg.ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_AssetSubGroup, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstAsset:
                            // MstAsset and EtAsset both filter on a.ID but run different queries,
                            // List_Asset here and List_AssetTransaction below.
                            if (new_id != 0) { subquery += " And a.ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_Asset, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstInventoryWarehouses:
                            if (new_id != 0) { subquery += " And ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_InventoryWarehouses, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstInventoryItem:
                            // Inventory items and material instances both use the i. alias with
                            // separate query subtypes.
                            if (new_id != 0) { subquery += " And i.ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_InventoryItem, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstUserDocumentRule:
                            if (new_id != 0) { subquery += " And d.ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_UserDocumentRule, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstUser:
                            if (new_id != 0) { subquery += " And u.ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_User, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstUserCountry:
                            if (new_id != 0) { subquery += " And ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_UserCountry, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstUserDepartment:
                            if (new_id != 0) { subquery += " And ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_UserDepartment, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstUserSubDepartment:
                            if (new_id != 0) { subquery += " And ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_UserSubDepartment, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstUserCompany:
                            if (new_id != 0) { subquery += " And c.ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_UserCompany, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstUserDocumentType:
                            if (new_id != 0) { subquery += " And ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_UserDocumentType, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstProject:
                            if (new_id != 0) { subquery += " And p.ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_Project, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstProjectUnitDeliverable:
                            if (new_id != 0) { subquery += " And ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_ProjectUnitDeliverable, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.MstProjectDeliverables:
                            if (new_id != 0) { subquery += " And pd.ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_ProjectDeliverables, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.EtAsset:
                            if (new_id != 0) { subquery += " And a.ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_AssetTransaction, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.EtMaterialInstance:
                            if (new_id != 0) { subquery += " And i.ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_MaterialInstance, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                        case ZENDAFENMenuMaster.EtUserDocument:
                            // User documents filter on ud.ID, while the document rules above use
                            // d.
                            if (new_id != 0) { subquery += " And ud.ID = " + new_id; }
                            ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.List_UserDocument, out error_msg
                                , new QueryParamML(ParamTypeML.ReplaceInQuery, subquery));
                            break;
                    }
                }

                // A data-layer error wins over data: a non-blank error_msg, from the main query or
                // the logical-site query, returns Error with that text and no JSON, even if ds
                // holds rows.
                if (!String.IsNullOrWhiteSpace(error_msg)) { return new ABServiceRetObject(APIReturnCode.Error, error_msg); }
                // An empty main result is still a success: a new Ok object with an empty message
                // and no JsonDataTable, unlike the Display methods, which report NoRecordFound.
                // ds1 is dropped in this case even if it has rows.
                if (ABConvert.IsEmptyDataSet(ds)) { return new ABServiceRetObject(APIReturnCode.Ok, ""); }

                // Only the first table of each DataSet is serialized.
                ret.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);
                // JsonDataTableExtn is set only when ds1 has data, which can happen only for
                // physical sites listed with new_id 0.
                if (!ABConvert.IsEmptyDataSet(ds1)) { ret.JsonDataTableExtn = ABConvert.DataTableToJSon(ds1.Tables[0]); }
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";

                return ret;

            }
            catch (Exception ex)
            {
                // Logged like the other methods; the client gets Error naming List_Master and
                // carrying the exception message.
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: List_Master" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Resolves context and passes master_type, new_mode and info to
        /// FCMRIDataService.SaveUpdate_CommonMaster, returning its result unchanged. The other
        /// SaveUpdate methods below have the same shape, each with its own info type.
        /// </summary>
        public ABServiceRetObject SaveUpdate_CommonMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENCommonMasterInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData apiExtnData = APIExtendedData.GetExtendedData(ret, false);
                if (apiExtnData == null) { return ret; }

                return FCMRIDataService.SaveUpdate_CommonMaster(apiExtnData, master_type, new_mode, info);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_CommonMaster " + Environment.NewLine + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one common-master record by id into a ZENDAFENCommonMasterInfo and returns it
        /// serialized in JsonDataTable.
        /// </summary>
        public ABServiceRetObject Display_CommonMaster(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENCommonMasterInfo objCommonMasterInfo = new ZENDAFENCommonMasterInfo();

            try
            {
                APIExtendedData apiExtnData = APIExtendedData.GetExtendedData(ret, false);
                if (apiExtnData == null) { return ret; }

                // Both checks answer with the same "Invalid master_type": the first rejects types
                // outside the common masters, the second a common master that has no table name.
                if (!ABConvert.IsCommonMaster(master_type)) { return new ABServiceRetObject(APIReturnCode.Error, "Invalid master_type"); }
                string table_name = ABConvert.GetTableName(master_type);
                if (string.IsNullOrWhiteSpace(table_name)) { return new ABServiceRetObject(APIReturnCode.Error, "Invalid master_type"); }

                string error_msg = string.Empty;
                // The table name is replaced into the query text, while the id is bound as an Int
                // parameter.
                DataSet ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.Display_CommonMaster, out error_msg
                        , new QueryParamML(ParamTypeML.ReplaceInQuery, table_name), new QueryParamML(ParamTypeML.Int, id));

                if (!String.IsNullOrWhiteSpace(error_msg)) { return new ABServiceRetObject(APIReturnCode.Error, error_msg); }
                // No rows gives NoRecordFound rather than Ok, so callers can tell a missing id
                // from an empty list.
                if (ABConvert.IsEmptyDataSet(ds)) { return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound"); }

                // Only the first row is read, so the query must select by id; any further rows are
                // ignored.
                DataRow dr = ds.Tables[0].Rows[0];
                objCommonMasterInfo.id = ABConvert.ToInt32(dr["id"]);
                objCommonMasterInfo.name = ABConvert.ToString(dr["name"]);
                // inactive is true only for a stored 1; 0 or any other number maps to false.
                objCommonMasterInfo.inactive = ABConvert.ToInt32(dr["inactive"]) == 1;

                ret.JsonDataTable = ABConvert.ClassToJson(objCommonMasterInfo);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";

                return ret;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_CommonMaster" + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Same shape as SaveUpdate_CommonMaster, delegating to
        /// FCMRIDataService.SaveUpdate_RequestPriorityMaster with a request-priority info object.
        /// </summary>
        public ABServiceRetObject SaveUpdate_RequestPriorityMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENRequestPriorityMasterInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData apiExtnData = APIExtendedData.GetExtendedData(ret, false);
                if (apiExtnData == null) { return ret; }

                return FCMRIDataService.SaveUpdate_RequestPriorityMaster(apiExtnData, master_type, new_mode, info);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_RequestPriorityMaster " + Environment.NewLine + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Reads one request priority by id through its own query subtype. Unlike
        /// Display_CommonMaster, no table name is resolved here; only the id is passed to the
        /// query.
        /// </summary>
        public ABServiceRetObject Display_RequestPriorityMaster(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENRequestPriorityMasterInfo objRequestPriorityMasterInfo = new ZENDAFENRequestPriorityMasterInfo();

            try
            {
                APIExtendedData apiExtnData = APIExtendedData.GetExtendedData(ret, false);
                if (apiExtnData == null) { return ret; }

                string error_msg = string.Empty;
                DataSet ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.Display_RequestPriorityMaster, out error_msg
                        , new QueryParamML(ParamTypeML.Int, id));

                if (!String.IsNullOrWhiteSpace(error_msg)) { return new ABServiceRetObject(APIReturnCode.Error, error_msg); }
                // A missing id gives NoRecordFound, as in every Display method here.
                if (ABConvert.IsEmptyDataSet(ds)) { return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound"); }

                DataRow dr = ds.Tables[0].Rows[0];
                objRequestPriorityMasterInfo.id = ABConvert.ToInt32(dr["id"]);
                objRequestPriorityMasterInfo.name = ABConvert.ToString(dr["name"]);
                objRequestPriorityMasterInfo.inactive = ABConvert.ToInt32(dr["inactive"]) == 1;
                // service_impact follows the same rule as inactive and is true only for 1.
                // SLA_Hours and SLA_TransitHours are read as doubles, so fractional hours such as
                // 1.5 pass through.
                objRequestPriorityMasterInfo.service_impact = ABConvert.ToInt32(dr["service_impact"]) == 1;
                objRequestPriorityMasterInfo.SLA_Hours = ABConvert.ToDouble(dr["SLA_Hours"]);
                objRequestPriorityMasterInfo.SLA_TransitHours = ABConvert.ToDouble(dr["SLA_TransitHours"]);
                ret.JsonDataTable = ABConvert.ClassToJson(objRequestPriorityMasterInfo);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";

                return ret;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_RequestPriorityMaster" + Environment.NewLine + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Delegates the save to FCMRIDataService.SaveUpdate_SnagPriorityMaster with the same
        /// context check and error handling as the other saves.
        /// </summary>
        public ABServiceRetObject SaveUpdate_SnagPriorityMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSnagPriorityMasterInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData apiExtnData = APIExtendedData.GetExtendedData(ret, false);
                if (apiExtnData == null) { return ret; }

                return FCMRIDataService.SaveUpdate_SnagPriorityMaster(apiExtnData, master_type, new_mode, info);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_SnagPriorityMaster " + Environment.NewLine + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Same flow as the request-priority display, with a single SLA value for the snag
        /// priority.
        /// </summary>
        public ABServiceRetObject Display_SnagPriorityMaster(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENSnagPriorityMasterInfo objSnagPriorityMasterInfo = new ZENDAFENSnagPriorityMasterInfo();

            try
            {
                APIExtendedData apiExtnData = APIExtendedData.GetExtendedData(ret, false);
                if (apiExtnData == null) { return ret; }

                string error_msg = string.Empty;
                DataSet ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.Display_SnagPriorityMaster, out error_msg
                        , new QueryParamML(ParamTypeML.Int, id));

                if (!String.IsNullOrWhiteSpace(error_msg)) { return new ABServiceRetObject(APIReturnCode.Error, error_msg); }
                if (ABConvert.IsEmptyDataSet(ds)) { return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound"); }

                DataRow dr = ds.Tables[0].Rows[0];
                objSnagPriorityMasterInfo.id = ABConvert.ToInt32(dr["id"]);
                objSnagPriorityMasterInfo.name = ABConvert.ToString(dr["name"]);
                objSnagPriorityMasterInfo.inactive = ABConvert.ToInt32(dr["inactive"]) == 1;
                // The SLA is read as a double from the SLA_minutes column, so it holds minutes,
                // not hours as in the request priority.
                objSnagPriorityMasterInfo.SLA_minutes = ABConvert.ToDouble(dr["SLA_minutes"]);

                ret.JsonDataTable = ABConvert.ClassToJson(objSnagPriorityMasterInfo);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";

                return ret;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_SnagPriorityMaster" + Environment.NewLine + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Delegates the save to FCMRIDataService.SaveUpdate_AssetSubGroupMaster with the same
        /// context check and error handling as the other saves.
        /// </summary>
        public ABServiceRetObject SaveUpdate_AssetSubGroupMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENAssetSubGroupMasterInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData apiExtnData = APIExtendedData.GetExtendedData(ret, false);
                if (apiExtnData == null) { return ret; }

                return FCMRIDataService.SaveUpdate_AssetSubGroupMaster(apiExtnData, master_type, new_mode, info);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_AssetSubGroupMaster " + Environment.NewLine + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one asset sub-group by id, including its parent group, which is read from the same
        /// row as the sub-group fields.
        /// </summary>
        public ABServiceRetObject Display_AssetSubGroupMaster(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENAssetSubGroupMasterInfo objAssetSubGroupMasterInfo = new ZENDAFENAssetSubGroupMasterInfo();

            try
            {
                APIExtendedData apiExtnData = APIExtendedData.GetExtendedData(ret, false);
                if (apiExtnData == null) { return ret; }

                string error_msg = string.Empty;
                DataSet ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.Display_AssetSubGroupMaster, out error_msg
                        , new QueryParamML(ParamTypeML.Int, id));

                if (!String.IsNullOrWhiteSpace(error_msg)) { return new ABServiceRetObject(APIReturnCode.Error, error_msg); }
                if (ABConvert.IsEmptyDataSet(ds)) { return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound"); }

                DataRow dr = ds.Tables[0].Rows[0];
                objAssetSubGroupMasterInfo.id = ABConvert.ToInt32(dr["id"]);
                objAssetSubGroupMasterInfo.name = ABConvert.ToString(dr["name"]);
                objAssetSubGroupMasterInfo.inactive = ABConvert.ToInt32(dr["inactive"]) == 1;
                // The parent group's id and name are set together through SetValue on the info's
                // group member, so the query must return group_id and group_name alongside the
                // sub-group columns.
                objAssetSubGroupMasterInfo.group.SetValue(ABConvert.ToInt32(dr["group_id"]), ABConvert.ToString(dr["group_name"]));

                ret.JsonDataTable = ABConvert.ClassToJson(objAssetSubGroupMasterInfo);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";

                return ret;
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_AssetSubGroupMaster" + Environment.NewLine + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Delegates the save to FCMRIDataService.SaveUpdate_CountryMaster with the same context
        /// check and error handling as the other saves.
        /// </summary>
        public ABServiceRetObject SaveUpdate_CountryMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENCountryMasterInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData apiExtnData = APIExtendedData.GetExtendedData(ret, false);
                if (apiExtnData == null) { return ret; }

                return FCMRIDataService.SaveUpdate_CountryMaster(apiExtnData, master_type, new_mode, info);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_CountryMaster" + Environment.NewLine + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one country record by id, with its short name and its contact and location text,
        /// into a ZENDAFENCommonMasterInfo-style country info object.
        /// </summary>
        public ABServiceRetObject Display_CountryMaster(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENCountryMasterInfo objCountryMasterInfo = new ZENDAFENCountryMasterInfo();

            try
            {
                APIExtendedData apiExtnData = APIExtendedData.GetExtendedData(ret, false);
                if (apiExtnData == null) { return ret; }

                string error_msg = string.Empty;
                DataSet ds = DataAccess.GetData(apiExtnData, DataAccess.GetQuerySubType.Display_CountryMaster, out error_msg
                        , new QueryParamML(ParamTypeML.Int, id));

                if (!String.IsNullOrWhiteSpace(error_msg)) { return new ABServiceRetObject(APIReturnCode.Error, error_msg); }
                if (ABConvert.IsEmptyDataSet(ds)) { return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound"); }

                DataRow dr = ds.Tables[0].Rows[0];
                objCountryMasterInfo.id = ABConvert.ToInt32(dr["id"]);
                objCountryMasterInfo.name = ABConvert.ToString(dr["name"]);
                // The column names differ from the property names (Short_Name, Contact_Inf,
                // Location_Inf), so renaming either side means keeping this mapping and the query
                // in step.
                objCountryMasterInfo.short_name = ABConvert.ToString(dr["Short_Name"]);
                objCountryMasterInfo.inactive = ABConvert.ToInt32(dr["inactive"]) == 1;
                objCountryMasterInfo.contact_info = ABConvert.ToString(dr["Contact_Inf"]);
                objCountryMasterInfo.location_info = ABConvert.ToString(dr["Location_Inf"]);

                ret.JsonDataTable = ABConvert.ClassToJson(objCountryMasterInfo);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";

                return ret;
            }
            catch (Exception ex)
            {
                // Logged like the other methods; the client gets Error naming
                // Display_CountryMaster and carrying the exception message.
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_CountryMaster" + Environment.NewLine + ex.Message.ToString());
            }
        }
        #endregion

    }
}
