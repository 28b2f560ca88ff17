/*
 * Serves single master records to callers: users, projects, assets, warehouses, inventory items,
 * work-order tasks, user document types, site time-related records and user document rules. Each
 * Display_ method gets request context from APIExtendedData.GetExtendedData and runs one
 * DataAccess.GetData query with the integer id as its only parameter. It then copies the first
 * row's columns onto a typed info object and returns that object as JSON inside an
 * ABServiceRetObject. Each SaveUpdate_ method gets the same context and hands its arguments to the
 * matching FCMRIDataService call. No state is shared between methods, and every method catches its
 * own exceptions, logs them and returns an Error result.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using System.ServiceModel;
using System.Net.Mail;
using System.Runtime.Serialization.Json;
using System.Web.Script.Serialization;
using System.Reflection;
using System.Security.Cryptography;
using System.Resources;


namespace ZENDAFEN
{
    public partial class ZENDAFENDataService : ICMRIDataService
    {
        #region UserMaster

        /// <summary>
        /// Loads one user master by id and returns it as JSON, along with its user-defined fields
        /// and two lists of disallowed rights. master_type plays no part in the row query. It is
        /// passed only to Display_UDF, so the UDF lookup matches the menu entry being shown.
        /// </summary>
        public ABServiceRetObject Display_UserMaster(ZENDAFENMenuMaster master_type, Int32 id)
        {
            // ret starts as Error with message "Error", so any early return before the success
            // assignments reports a failure. This same object is handed to GetExtendedData and is
            // later filled in on success.
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            // u is created before the try block but is serialized only on the success path. On any
            // early return or exception, the partly filled object is dropped.
            ZENDAFENUserMasterInfo u = new ZENDAFENUserMasterInfo();
            try
            {
                // ret is passed in here, so when the result is null the caller receives ret in
                // whatever state GetExtendedData left it. Every method in this file passes false
                // as the second argument.
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(ret, false);
                if (extendedData == null) return ret;

                string err = string.Empty;
                // The query takes exactly one parameter, the integer id. Problems reported through
                // err are checked before the DataSet is inspected, so a reported error takes
                // priority over an empty result.
                DataSet ds = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_UserMaster, out err, new QueryParamML(ParamTypeML.Int, id));

                // A non-blank err returns a new Error result carrying DataAccess's text as is. It
                // lacks the "API:" prefix that the catch block adds, which lets callers tell the
                // two failure sources apart.
                if (!string.IsNullOrWhiteSpace(err))
                    return new ABServiceRetObject(APIReturnCode.Error, err);

                // An empty result maps to NoRecordFound rather than Error, so callers can tell an
                // unknown id from a failed query.
                if (ABConvert.IsEmptyDataSet(ds))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                // Only the first row of the first table is read. Any further rows returned for the
                // same id are ignored.
                DataRow dr = ds.Tables[0].Rows[0];
                // u.id is taken from the row, not from the id argument. This row value is what the
                // UDF and rights lookups further down receive.
                u.id = ABConvert.ToInt32(dr["id"]);
                u.Userid = ABConvert.ToString(dr["Userid"]);
                // Each SetValue pairs a key column with the display name joined into the same row,
                // so the JSON carries both. For example, company 12 arrives together with its
                // company_name.
                u.company.SetValue(ABConvert.ToInt32(dr["company"]), ABConvert.ToString(dr["company_name"]));
                u.user_group.SetValue(ABConvert.ToInt32(dr["user_group_id"]), ABConvert.ToString(dr["user_group_name"]));
                u.department.SetValue(ABConvert.ToInt32(dr["department_id"]), ABConvert.ToString(dr["department_name"]));
                u.sub_department.SetValue(ABConvert.ToInt32(dr["subdepartment_id"]), ABConvert.ToString(dr["subdepartment_name"]));
                u.designation.SetValue(ABConvert.ToInt32(dr["designation_id"]), ABConvert.ToString(dr["designation_name"]));
                u.Name = ABConvert.ToString(dr["name"]);
                u.fenlavio_email = ABConvert.ToString(dr["fenlavio_email"]);                
                u.origin.SetValue(ABConvert.ToInt32(dr["origin"]), ABConvert.ToString(dr["origin_name"]));
                u.passport_no = ABConvert.ToString(dr["passport_no"]);
                u.function = ABConvert.ToString(dr["function"]);
                u.main_proficiency.SetValue(ABConvert.ToInt32(dr["main_proficiency_id"]), ABConvert.ToString(dr["main_proficiency_name"]));
                u.alt_proficiency.SetValue(ABConvert.ToInt32(dr["alt_proficiency_id"]), ABConvert.ToString(dr["alt_proficiency_name"]));
                u.cc_mobile_no_1 = ABConvert.ToString(dr["cc_mobile_no_1"]);
                u.mobile_no_1 = ABConvert.ToString(dr["mobile_no_1"]);
                u.cc_mobile_no_2 = ABConvert.ToString(dr["cc_mobile_no_2"]);
                u.mobile_no_2 = ABConvert.ToString(dr["mobile_no_2"]);
                u.visa_no = ABConvert.ToString(dr["visa__no"]);
                u.id_no = ABConvert.ToString(dr["id_no"]);
                u.car_license_plate_import = ABConvert.ToString(dr["car_license_plate_import"]);
                // car_license_plate is read as an integer, while car_license_plate_import just
                // above is kept as a string.
                u.car_license_plate = ABConvert.ToInt32(dr["car_license_plate"]);                
                u.country.SetValue(ABConvert.ToInt32(dr["country_fk"]), ABConvert.ToString(dr["country_name"]));
                u.location = ABConvert.ToString(dr["location"]);
                // Each flag is true only when the column converts to exactly 1. Values such as 0,
                // 2 or -1 all give false.
                u.active_on_shift = (ABConvert.ToInt32(dr["active_on_shift"]) == 1);
                u.assistance_required = (ABConvert.ToInt32(dr["assistance_required"]) == 1);
                u.inactive = (ABConvert.ToInt32(dr["inactive"]) == 1);
                u.team = ABConvert.ToString(dr["team"]);
                u.apk_version = ABConvert.ToString(dr["apk_version"]);
                u.gcm_registration_id = ABConvert.ToString(dr["gcm_registration_id"]);
                u.notification_settings = ABConvert.ToString(dr["notification_settings"]);
                u.use_tracking = (ABConvert.ToInt32(dr["use_tracking"]) == 1);
                u.allow_sms = (ABConvert.ToInt32(dr["allow_sms"]) == 1);
                u.allow_mail = (ABConvert.ToInt32(dr["allow_mail"]) == 1);
                u.allow_push = (ABConvert.ToInt32(dr["allow_push"]) == 1);
                // tracking_timeout passes through as a plain integer, with no range or unit check
                // in this method.
                u.tracking_timeout = ABConvert.ToInt32(dr["tracking_timeout"]);
                u.uuid = ABConvert.ToString(dr["uuid"]);
                u.project.SetValue(ABConvert.ToInt32(dr["project_pk"]), ABConvert.ToString(dr["project_name"]));
                // The extra lookups run only after the row is fully mapped. If any of them throws,
                // the catch block returns Error and the user data already read is not sent.
                u.udf = FCMRIDataService.Display_UDF(extendedData, master_type, u.id);

                // Both rights lists come from the same helper and differ only in the right type
                // requested: DisallowProjects or DisallowSiteOwner.
                u.disallowed_project_list = FCMRIDataService.GetUserMasterRights(extendedData, u.id, ZENDAFENUserRightType.DisallowProjects);
                u.disallowed_site_owner_list = FCMRIDataService.GetUserMasterRights(extendedData, u.id, ZENDAFENUserRightType.DisallowSiteOwner);

                // On success ret is reused in a set order: the JSON is stored first, then the code
                // becomes Ok and the "Error" message is cleared. If serialization throws, ret is
                // never marked Ok.
                ret.JsonDataTable = ABConvert.ClassToJson(u);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";
                return ret;
            }
            catch (Exception exception)
            {
                // The logger gets null as its first argument, plus the current method's reflection
                // info, so the log entry names the failing method.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                // The caller receives "API: Display_UserMaster", a line break and the exception
                // message. The exception object itself goes only to the log call above.
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_UserMaster" + Environment.NewLine + exception.Message.ToString());
            }
        }
        #endregion

        #region ProjectMaster

        /// <summary>
        /// Saves a new or existing project master. The method only resolves request context and
        /// forwards master_type, new_mode and info unchanged to
        /// FCMRIDataService.SaveUpdate_ProjectMaster. Whatever that call returns reaches the caller
        /// untouched.
        /// </summary>
        public ABServiceRetObject SaveUpdate_ProjectMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENProjectMasterInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData d = APIExtendedData.GetExtendedData(ret, false);
                // Without context nothing is forwarded, and ret goes back as GetExtendedData left
                // it.
                if (d == null) return ret;

                return FCMRIDataService.SaveUpdate_ProjectMaster(d, master_type, new_mode, info);
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                // Unlike the display methods, the save error text has a space before the line
                // break: "API: SaveUpdate_ProjectMaster ", then the line break, then the message.
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_ProjectMaster " + Environment.NewLine + exception.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one project master by id. It follows the same steps and return codes as
        /// Display_UserMaster but makes no UDF or rights lookups, so the JSON holds only columns
        /// from the single row.
        /// </summary>
        public ABServiceRetObject Display_ProjectMaster(ZENDAFENMenuMaster master_type, Int32 id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENProjectMasterInfo u = new ZENDAFENProjectMasterInfo();
            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(ret, false);
                if (extendedData == null) return ret;

                string err = string.Empty;
                // The project query uses the same single integer parameter, and its err is checked
                // before emptiness, as in the user master.
                DataSet ds = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_ProjectMaster, out err, new QueryParamML(ParamTypeML.Int, id));

                if (!string.IsNullOrWhiteSpace(err))
                    return new ABServiceRetObject(APIReturnCode.Error, err);

                if (ABConvert.IsEmptyDataSet(ds))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                // As elsewhere, only the first row of the first table is used.
                DataRow dr = ds.Tables[0].Rows[0];
                u.id = ABConvert.ToInt32(dr["id"]);
                u.Business_Category.SetValue(ABConvert.ToInt32(dr["Business_Category_FK"]), ABConvert.ToString(dr["business_category_name"]));
                u.company.SetValue(ABConvert.ToInt32(dr["Company_FK"]), ABConvert.ToString(dr["company_name"]));
                u.Name = ABConvert.ToString(dr["name"]);
                // Each date takes two steps: the column is converted to a DateTime, then back to a
                // string by ABConvert. The JSON therefore carries the format ToDateTimeString
                // produces, not the database's own text.
                u.Project_Start_Date = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["Project_Start_Date"]));
                u.Project_End_Date = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["Project_End_Date"]));
                // inactive and strict_wo_list follow the same rule: true only when the stored
                // value is exactly 1.
                u.inactive = (ABConvert.ToInt32(dr["inactive"]) == 1);
                u.strict_wo_list = (ABConvert.ToInt32(dr["strict_wo_list"]) == 1);
                // owner pairs Owner_PK with the joined site_owner_name column.
                u.owner.SetValue(ABConvert.ToInt32(dr["Owner_PK"]), ABConvert.ToString(dr["site_owner_name"]));

                ret.JsonDataTable = ABConvert.ClassToJson(u);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";
                return ret;
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_ProjectMaster" + Environment.NewLine + exception.Message.ToString());
            }
        }

        #endregion

        #region AssetMaster

        /// <summary>
        /// Saves a new or existing asset master. It forwards all arguments unchanged to
        /// FCMRIDataService.SaveUpdate_AssetMaster, returns that result as is, and turns exceptions
        /// into an Error result.
        /// </summary>
        public ABServiceRetObject SaveUpdate_AssetMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENAssetMasterInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData d = APIExtendedData.GetExtendedData(ret, false);
                if (d == null) return ret;

                return FCMRIDataService.SaveUpdate_AssetMaster(d, master_type, new_mode, info);
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_AssetMaster " + Environment.NewLine + exception.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one asset master by id and maps its row onto ZENDAFENAssetMasterInfo. Like the
        /// user master, and unlike the other masters here, it also attaches the record's
        /// user-defined fields.
        /// </summary>
        public ABServiceRetObject Display_AssetMaster(ZENDAFENMenuMaster master_type, Int32 id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENAssetMasterInfo u = new ZENDAFENAssetMasterInfo();
            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(ret, false);
                if (extendedData == null) return ret;

                string err = string.Empty;
                DataSet ds = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_AssetMaster, out err, new QueryParamML(ParamTypeML.Int, id));

                if (!string.IsNullOrWhiteSpace(err))
                    return new ABServiceRetObject(APIReturnCode.Error, err);

                // An empty DataSet yields NoRecordFound, not Ok.
                if (ABConvert.IsEmptyDataSet(ds))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                DataRow dr = ds.Tables[0].Rows[0];
                u.id = ABConvert.ToInt32(dr["id"]);

                // Country, type, group, subgroup and manufacturer each pair a key column with its
                // joined name column. Supplier, model number and part number stay plain strings.
                u.Country.SetValue(ABConvert.ToInt32(dr["Country_FK"]), ABConvert.ToString(dr["Country_Name"]));
                u.Asset_Type.SetValue(ABConvert.ToInt32(dr["Asset__Type_FK"]), ABConvert.ToString(dr["asset_type_name"]));
                u.name = ABConvert.ToString(dr["name"]);                
                u.Asset_Group.SetValue(ABConvert.ToInt32(dr["Asset_Group_ID"]), ABConvert.ToString(dr["Asset_Group_Name"]));
                u.Asset_SubGroup.SetValue(ABConvert.ToInt32(dr["Asset_SubGroup_ID"]), ABConvert.ToString(dr["Asset_SubGroup_Name"]));
                u.Asset_Manufacturer.SetValue(ABConvert.ToInt32(dr["Asset_Manufacturer_ID"]), ABConvert.ToString(dr["Asset_Manufacturer_Name"]));
                u.Asset_Supplier = ABConvert.ToString(dr["Asset_Supplier"]);
                u.Asset_Model_Number = ABConvert.ToString(dr["Asset_Model_Number"]);
                u.Asset_Part_Number = ABConvert.ToString(dr["Asset_Part_Number"]);
                // UDFs are looked up with master_type and the id read from the row. An exception
                // there fails the whole call, even though the asset row was already mapped.
                u.udf = FCMRIDataService.Display_UDF(extendedData, master_type, u.id);

                ret.JsonDataTable = ABConvert.ClassToJson(u);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";
                return ret;
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_AssetMaster" + Environment.NewLine + exception.Message.ToString());
            }
        }

        #endregion

        #region WarehousesMaster

        /// <summary>
        /// Saves a new or existing warehouse master by forwarding to
        /// FCMRIDataService.SaveUpdate_WarehousesMaster, returning its result unchanged.
        /// </summary>
        public ABServiceRetObject SaveUpdate_WarehousesMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENWarehousesMasterInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData d = APIExtendedData.GetExtendedData(ret, false);
                if (d == null) return ret;

                return FCMRIDataService.SaveUpdate_WarehousesMaster(d, master_type, new_mode, info);
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_WarehousesMaster " + Environment.NewLine + exception.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one warehouse master by id. Every column is copied directly, with no id/name pairs
        /// and no UDF lookup.
        /// </summary>
        public ABServiceRetObject Display_WarehousesMaster(ZENDAFENMenuMaster master_type, Int32 id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENWarehousesMasterInfo u = new ZENDAFENWarehousesMasterInfo();
            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(ret, false);
                if (extendedData == null) return ret;

                string err = string.Empty;
                DataSet ds = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_WarehousesMaster, out err, new QueryParamML(ParamTypeML.Int, id));

                if (!string.IsNullOrWhiteSpace(err))
                    return new ABServiceRetObject(APIReturnCode.Error, err);

                // An empty result returns NoRecordFound, matching the other masters except the
                // work-order task master.
                if (ABConvert.IsEmptyDataSet(ds))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                DataRow dr = ds.Tables[0].Rows[0];
                u.id = ABConvert.ToInt32(dr["id"]);
                u.name = ABConvert.ToString(dr["name"]);                
                u.Inv_Warehouse_Address = ABConvert.ToString(dr["Inv_Warehouse_Address"]);
                u.inactive = (ABConvert.ToInt32(dr["inactive"]) == 1);
                // Latitude and longitude are read as doubles with no range check here, so stored
                // values pass through as they are.
                u.Inv_WH_Latitude = ABConvert.ToDouble(dr["Inv_WH_Latitude"]);
                u.Inv_WH_Longitude = ABConvert.ToDouble(dr["Inv_WH_Longitude"]);
                u.Inv_WH_Type = ABConvert.ToString(dr["Inv_WH_Type"]);
                // Vendor, customer, project, area and department arrive as plain strings from the
                // row, not as key/name pairs. The JSON therefore carries no ids for them.
                u.Vendor_Name = ABConvert.ToString(dr["Vendor_Name"]);
                u.Booking_Type = ABConvert.ToString(dr["Booking_Type"]);
                u.Fleet_no = ABConvert.ToString(dr["Fleet_no"]);
                u.Customer = ABConvert.ToString(dr["Customer"]);                
                u.Project = ABConvert.ToString(dr["Project"]);
                u.Area = ABConvert.ToString(dr["Area"]);
                u.Department = ABConvert.ToString(dr["Department"]);
                u.Vehicle_Make = ABConvert.ToString(dr["Vehicle_Make"]);
                u.Vehicle_Model = ABConvert.ToString(dr["Vehicle_Model"]);
                u.Vehicle_Colour = ABConvert.ToString(dr["Vehicle_Colour"]);
                u.Vehicle_Description = ABConvert.ToString(dr["Vehicle_Description"]);
                u.Vehicle_Type = ABConvert.ToString(dr["Vehicle_Type"]);
                // The contract start date takes the same DateTime-then-string conversion as the
                // project dates.
                u.Contract_Start_Date = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["Contract_Start_Date"]));                                

                ret.JsonDataTable = ABConvert.ClassToJson(u);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";
                return ret;
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_WarehousesMaster" + Environment.NewLine + exception.Message.ToString());
            }
        }

        #endregion

        #region InventoryItemMaster

        /// <summary>
        /// Saves a new or existing inventory item master through
        /// FCMRIDataService.SaveUpdate_InventoryItemMaster, returning its result unchanged.
        /// </summary>
        public ABServiceRetObject SaveUpdate_InventoryItemMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENInventoryItemMasterInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData d = APIExtendedData.GetExtendedData(ret, false);
                if (d == null) return ret;

                return FCMRIDataService.SaveUpdate_InventoryItemMaster(d, master_type, new_mode, info);
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_InventoryItemMaster " + Environment.NewLine + exception.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one inventory item master by id and returns its mapped row as JSON, with no UDF
        /// lookup.
        /// </summary>
        public ABServiceRetObject Display_InventoryItemMaster(ZENDAFENMenuMaster master_type, Int32 id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENInventoryItemMasterInfo u = new ZENDAFENInventoryItemMasterInfo();
            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(ret, false);
                if (extendedData == null) return ret;

                string err = string.Empty;
                DataSet ds = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_InventoryItemMaster, out err, new QueryParamML(ParamTypeML.Int, id));

                if (!string.IsNullOrWhiteSpace(err))
                    return new ABServiceRetObject(APIReturnCode.Error, err);

                if (ABConvert.IsEmptyDataSet(ds))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                DataRow dr = ds.Tables[0].Rows[0];
                u.id = ABConvert.ToInt32(dr["id"]);
                u.name = ABConvert.ToString(dr["name"]);
                u.IMM_ERP_Code = ABConvert.ToString(dr["IMM_ERP_Code"]);
                // Country, type, category and manufacturer each take their display name from a
                // joined column, for example country_name for IMM_Country_FK.
                u.IMM_Country.SetValue(ABConvert.ToInt32(dr["IMM_Country_FK"]), ABConvert.ToString(dr["country_name"]));
                u.IMM_Type.SetValue(ABConvert.ToInt32(dr["IMM_Type_FK"]), ABConvert.ToString(dr["type_name"]));
                u.IMM_Category.SetValue(ABConvert.ToInt32(dr["IMM_Category_FK"]), ABConvert.ToString(dr["category_name"]));
                u.IMM_Scope = ABConvert.ToString(dr["IMM_Scope"]);
                u.IMM_Manufacturer.SetValue(ABConvert.ToInt32(dr["IMM_Manufacturer_FK"]), ABConvert.ToString(dr["manufacturers_name"]));
                u.IMM_Model_Number = ABConvert.ToString(dr["IMM_Model_Number"]);
                u.IMM_Part_Number = ABConvert.ToString(dr["IMM_Part_Number"]);
                u.IMM_Applicability = ABConvert.ToString(dr["IMM_Applicability"]);
                // The minimum stock level is read as a double, so fractional stock levels survive
                // the mapping.
                u.IMM_Minimum_Stock_Level = ABConvert.ToDouble(dr["IMM_Minimum_Stock_Level"]);
                u.inactive = (ABConvert.ToInt32(dr["inactive"]) == 1);

                ret.JsonDataTable = ABConvert.ClassToJson(u);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";
                return ret;
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_InventoryItemMaster" + Environment.NewLine + exception.Message.ToString());
            }
        }

        #endregion

        #region WorkOrderTaskMaster

        /// <summary>
        /// Saves a new or existing work-order task master by forwarding to
        /// FCMRIDataService.SaveUpdate_WorkOrderTaskMaster, returning its result unchanged.
        /// </summary>
        public ABServiceRetObject SaveUpdate_WorkOrderTaskMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENWorkOrderTaskMasterInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData d = APIExtendedData.GetExtendedData(ret, false);
                if (d == null) return ret;

                return FCMRIDataService.SaveUpdate_WorkOrderTaskMaster(d, master_type, new_mode, info);
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_WorkOrderTaskMaster " + Environment.NewLine + exception.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one work-order task master by id and returns it as JSON. The empty-result case is
        /// handled differently from every other display method in this file.
        /// </summary>
        public ABServiceRetObject Display_WorkOrderTaskMaster(ZENDAFENMenuMaster master_type, Int32 id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENWorkOrderTaskMasterInfo u = new ZENDAFENWorkOrderTaskMasterInfo();
            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(ret, false);
                if (extendedData == null) return ret;

                string err = string.Empty;
                DataSet ds = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_WorkOrderTaskMaster, out err, new QueryParamML(ParamTypeML.Int, id));

                if (!string.IsNullOrWhiteSpace(err))
                    return new ABServiceRetObject(APIReturnCode.Error, err);

                // When nothing is found this returns Ok with an empty message and no JsonDataTable
                // set, not NoRecordFound. Callers must check for data rather than rely on the
                // return code.
                if (ABConvert.IsEmptyDataSet(ds))
                    return new ABServiceRetObject(APIReturnCode.Ok, "");

                DataRow dr = ds.Tables[0].Rows[0];
                u.id = ABConvert.ToInt32(dr["id"]);
                u.name = ABConvert.ToString(dr["name"]);
                // The stored integer is cast straight to ZENDAFENWorkorderTaskType. A value with no
                // matching member still casts and is serialized as that number.
                u.type = (ZENDAFENWorkorderTaskType)ABConvert.ToInt32(dr["type_value"]);
                u.response_text = ABConvert.ToString(dr["response_text"]);
                u.response_selection = ABConvert.ToString(dr["response_selection"]);
                u.code = ABConvert.ToString(dr["code"]);
                u.version = ABConvert.ToString(dr["version"]);
                // meter_reading is read as a double.
                u.meter_reading = ABConvert.ToDouble(dr["meter_reading"]);
                // asset and PD each pair a key column with a joined text column: asset_name for
                // the asset, PD_Description for PD.
                u.asset.SetValue(ABConvert.ToInt32(dr["asset_pk"]), ABConvert.ToString(dr["asset_name"]));
                u.PD.SetValue(ABConvert.ToInt32(dr["PD_PK"]), ABConvert.ToString(dr["PD_Description"]));
                u.inactive = (ABConvert.ToInt32(dr["inactive"]) == 1);



                ret.JsonDataTable = ABConvert.ClassToJson(u);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";
                return ret;
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_WorkOrderTaskMaster" + Environment.NewLine + exception.Message.ToString());
            }
        }

        #endregion

        #region UserDocumentType

        /// <summary>
        /// Saves a new or existing user document type. It forwards to
        /// FCMRIDataService.SaveUpdate_UserDocumentTypesMaster, with the plural name, and returns
        /// that result unchanged.
        /// </summary>
        public ABServiceRetObject SaveUpdate_UserDocumentTypeMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUserDocumentTypeMasterInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData d = APIExtendedData.GetExtendedData(ret, false);
                if (d == null) return ret;

                return FCMRIDataService.SaveUpdate_UserDocumentTypesMaster(d, master_type, new_mode, info);
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_UserDocumentTypeMaster " + Environment.NewLine + exception.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one user document type by id and maps its id, name, warning period and inactive
        /// flag into JSON.
        /// </summary>
        public ABServiceRetObject Display_UserDocumentTypeMaster(ZENDAFENMenuMaster master_type, Int32 id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENUserDocumentTypeMasterInfo u = new ZENDAFENUserDocumentTypeMasterInfo();
            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(ret, false);
                if (extendedData == null) return ret;

                string err = string.Empty;
                // The query sub-type is Display_UserDocumentTypesMaster, with the plural name,
                // matching the save call above rather than this method's name.
                DataSet ds = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_UserDocumentTypesMaster, out err, new QueryParamML(ParamTypeML.Int, id));

                if (!string.IsNullOrWhiteSpace(err))
                    return new ABServiceRetObject(APIReturnCode.Error, err);

                if (ABConvert.IsEmptyDataSet(ds))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                DataRow dr = ds.Tables[0].Rows[0];
                u.id = ABConvert.ToInt32(dr["id"]);
                u.name = ABConvert.ToString(dr["name"]);
                // warning_period is read as an integer. No unit or range is applied to it here.
                u.warning_period = ABConvert.ToInt32(dr["warning_period"]);
                u.inactive = (ABConvert.ToInt32(dr["inactive"]) == 1);
                
                ret.JsonDataTable = ABConvert.ClassToJson(u);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";
                return ret;
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_UserDocumentTypeMaster" + Environment.NewLine + exception.Message.ToString());
            }
        }

        #endregion

        #region SiteTimeRelatedMaster

        /// <summary>
        /// Saves a new or existing site time-related record by forwarding to
        /// FCMRIDataService.SaveUpdate_SiteTimeRelatedMaster, returning its result unchanged.
        /// </summary>
        public ABServiceRetObject SaveUpdate_SiteTimeRelatedMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSiteTimeRelatedMasterInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData d = APIExtendedData.GetExtendedData(ret, false);
                if (d == null) return ret;

                return FCMRIDataService.SaveUpdate_SiteTimeRelatedMaster(d, master_type, new_mode, info);
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_SiteTimeRelatedMaster " + Environment.NewLine + exception.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one site time-related record by id. Its expiry date is converted to a string, and
        /// its attachment field is returned as stored.
        /// </summary>
        public ABServiceRetObject Display_SiteTimeRelatedMaster(ZENDAFENMenuMaster master_type, Int32 id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENSiteTimeRelatedMasterInfo u = new ZENDAFENSiteTimeRelatedMasterInfo();
            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(ret, false);
                if (extendedData == null) return ret;

                string err = string.Empty;
                DataSet ds = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_SiteTimeRelatedMaster, out err, new QueryParamML(ParamTypeML.Int, id));

                if (!string.IsNullOrWhiteSpace(err))
                    return new ABServiceRetObject(APIReturnCode.Error, err);

                if (ABConvert.IsEmptyDataSet(ds))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                DataRow dr = ds.Tables[0].Rows[0];
                u.id = ABConvert.ToInt32(dr["id"]);
                // Site pairs Site_PK with the joined Physical_Site_Name column.
                u.Site.SetValue(ABConvert.ToInt32(dr["Site_PK"]), ABConvert.ToString(dr["Physical_Site_Name"]));
                u.name = ABConvert.ToString(dr["name"]);
                // expirydate goes through the same DateTime-then-string conversion as the other
                // dates in this file.
                u.expirydate = ABConvert.ToDateTimeString(ABConvert.ToDateTime(dr["expirydate"]));
                // fileattachment is copied as a string with no further lookup or check.
                u.fileattachment = ABConvert.ToString(dr["fileattachment"]);
                u.inactive = (ABConvert.ToInt32(dr["inactive"]) == 1);

                ret.JsonDataTable = ABConvert.ClassToJson(u);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";
                return ret;
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_SiteTimeRelatedMaster" + Environment.NewLine + exception.Message.ToString());
            }
        }

        #endregion

        #region UserDocumentRule Master

        /// <summary>
        /// Saves a new or existing user document rule by forwarding to
        /// FCMRIDataService.SaveUpdate_UserDocumentRuleMaster, returning its result unchanged.
        /// </summary>
        public ABServiceRetObject SaveUpdate_UserDocumentRuleMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUserDocumentRuleMasterInfo info)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData d = APIExtendedData.GetExtendedData(ret, false);
                if (d == null) return ret;

                return FCMRIDataService.SaveUpdate_UserDocumentRuleMaster(d, master_type, new_mode, info);
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_UserDocumentRuleMaster " + Environment.NewLine + exception.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one user document rule by id. Each of its criteria comes back as a key/name pair,
        /// except function, which is plain text.
        /// </summary>
        public ABServiceRetObject Display_UserDocumentRuleMaster(ZENDAFENMenuMaster master_type, Int32 id)
        {
            ABServiceRetObject ret = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENUserDocumentRuleMasterInfo u = new ZENDAFENUserDocumentRuleMasterInfo();
            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(ret, false);
                if (extendedData == null) return ret;

                string err = string.Empty;
                DataSet ds = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_UserDocumentRuleMaster, out err, new QueryParamML(ParamTypeML.Int, id));

                if (!string.IsNullOrWhiteSpace(err))
                    return new ABServiceRetObject(APIReturnCode.Error, err);

                if (ABConvert.IsEmptyDataSet(ds))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                DataRow dr = ds.Tables[0].Rows[0];
                u.id = ABConvert.ToInt32(dr["id"]);
                u.name = ABConvert.ToString(dr["name"]);
                // Department, sub-department, designation, proficiency and document type each pair
                // a key column with its joined name column. For example, department_pk is paired
                // with Department_Name.
                u.department.SetValue(ABConvert.ToInt32(dr["department_pk"]), ABConvert.ToString(dr["Department_Name"]));
                u.sub_department.SetValue(ABConvert.ToInt32(dr["sub_department_pk"]), ABConvert.ToString(dr["Sub_Department_Name"]));
                u.designation.SetValue(ABConvert.ToInt32(dr["designation_pk"]), ABConvert.ToString(dr["Designation_Name"]));
                u.function = ABConvert.ToString(dr["function"]);
                u.proficiency.SetValue(ABConvert.ToInt32(dr["proficiency_pk"]), ABConvert.ToString(dr["Proficiency_Name"]));
                u.user_document_type.SetValue(ABConvert.ToInt32(dr["user_document_type_pk"]), ABConvert.ToString(dr["User_document_type"]));
                // inactive is true only when the stored value is exactly 1, as in every other
                // master here.
                u.inactive = (ABConvert.ToInt32(dr["inactive"]) == 1);

                ret.JsonDataTable = ABConvert.ClassToJson(u);
                ret.ReturnCode = APIReturnCode.Ok;
                ret.Message = "";
                return ret;
            }
            catch (Exception exception)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), exception, exception.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_UserDocumentRuleMaster" + Environment.NewLine + exception.Message.ToString());
            }
        }

        #endregion
    }
}
