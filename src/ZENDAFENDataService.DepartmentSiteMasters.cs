/*
 * Exposes save and display operations for several master records: departments, sub-departments,
 * request sub-categories, companies, units of deliverable, project deliverables, physical and
 * logical sites, and users. Every method starts with a default Error result and asks
 * APIExtendedData.GetExtendedData for the per-call context; if that returns null, the default
 * result goes back untouched. Save methods pass the context and their arguments straight to
 * FCMRIDataService. Display methods run a DataAccess query keyed by one integer id, copy the first
 * row into an info object and return it as JSON. Any exception is logged and turned into an Error
 * result that names the method and carries the exception message.
 */
using System;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.Hosting;

using System.Security.Cryptography;
using DevExpress.XtraReports.UI;
using System.IO.Compression;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using System.Data.SqlClient;
using System.Net.Mail;

namespace ZENDAFEN
{
    public partial class ZENDAFENDataService : ICMRIDataService
    {
        #region ICMRIDataService master
        /// <summary>
        /// Saves a new or changed department by handing the context, master_type, new_mode and info
        /// unchanged to FCMRIDataService.SaveUpdate_DepartmentMaster. No check of info happens
        /// here, so a null or incomplete info reaches the FCMRIDataService call as is. Whatever
        /// return code and message that call produces is what the client sees.
        /// </summary>
        public ABServiceRetObject SaveUpdate_DepartmentMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENDepartmentMasterInfo info)
        {
            // This Error/"Error" object is the fallback response. It is also passed into
            // GetExtendedData, so it is returned as is when no context can be built.
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {

                // The context must exist before any data call, because every FCMRIDataService and
                // DataAccess call in this class takes it as its first argument.
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                // A null context stops the call here and returns the fallback object, so no save
                // is attempted.
                if (extendedData == null)
                    return abServiceRetObject;


                // The result is returned directly, without rewrapping. Codes such as Ok or a
                // validation error therefore come only from FCMRIDataService, and this wrapper
                // adds only the exception handling below.
                return FCMRIDataService.SaveUpdate_DepartmentMaster(extendedData, master_type, new_mode, info);
            }
            catch (Exception e)
            {
                // Logs the exception with the current method's identity, so the log names
                // SaveUpdate_DepartmentMaster without a hard-coded string. The exception is not
                // rethrown, so the caller always receives a result object.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                // Builds the client message from a fixed prefix, Environment.NewLine and the
                // exception text. For example, an exception whose message is "Timeout" gives "API:
                // SaveUpdate_DepartmentMaster " followed by a line break and "Timeout".
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_DepartmentMaster " + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one department by id and returns it as JSON in JsonDataTable with code Ok. A query
        /// failure gives Error with the data-layer message, and an empty result gives
        /// NoRecordFound.
        /// </summary>
        public ABServiceRetObject Display_DepartmentMaster(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            // The info object is created before the try block but is filled and serialized only on
            // the success path. On any early return it is discarded.
            ZENDAFENDepartmentMasterInfo dI = new ZENDAFENDepartmentMasterInfo();

            try
            {
                // Same context step as in the save methods. Without it, the GetData call below
                // cannot run.
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;

                // Starts empty so that the whitespace test below reads as success unless GetData
                // writes a message through the out parameter.
                string errorMessage = string.Empty;
                // The query sub-type picks which stored query DataAccess runs, and the id is bound
                // as its only Int parameter. Adding a filter would mean changing both this call
                // and the query behind the sub-type.
                DataSet dataSet = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_DepartmentMaster, out errorMessage,
                    new QueryParamML(ParamTypeML.Int, id)
                    );

                // The error check runs before the empty check, so a failed query reports Error
                // with its message rather than NoRecordFound. A message made only of whitespace
                // counts as no error.
                if (!string.IsNullOrWhiteSpace(errorMessage))
                    return new ABServiceRetObject(APIReturnCode.Error, errorMessage);

                // An empty data set gets its own NoRecordFound code, separate from Error, so a
                // caller can tell an unknown id from a failed query.
                if (ABConvert.IsEmptyDataSet(dataSet))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                // Only the first row of the first table is read, and any further rows are ignored.
                // A missing column name below raises an exception that the catch turns into an
                // Error result.
                DataRow row = dataSet.Tables[0].Rows[0];
                dI.id = ABConvert.ToInt32(row["id"]);
                dI.name = ABConvert.ToString(row["name"]);
                // The flag is stored as an integer, and only the value 1 maps to true. For example
                // 0 or 2 both give false.
                dI.inactive = (ABConvert.ToInt32(row["inactive"]) == 1);
                dI.strict_wo_list = (ABConvert.ToInt32(row["strict_wo_list"]) == 1);

                // The code becomes Ok and Message is cleared only after every column has been
                // mapped and serialized. A failure partway through therefore never returns a
                // half-filled object marked Ok.
                abServiceRetObject.JsonDataTable = ABConvert.ClassToJson(dI);
                abServiceRetObject.ReturnCode = APIReturnCode.Ok;
                abServiceRetObject.Message = "";

                return abServiceRetObject;
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                // Same error shaping as the save methods, but with no space before the line break
                // in the prefix.
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_DepartmentMaster" + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Saves a request sub-category by handing the context and arguments unchanged to
        /// FCMRIDataService.SaveUpdate_RequestSubCategoryMaster and returning its result directly.
        /// </summary>
        public ABServiceRetObject SaveUpdate_RequestSubCategoryMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENRequestSubCategoryMasterInfo info)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {

                // Without a context the fallback Error object is returned and nothing is saved.
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;


                return FCMRIDataService.SaveUpdate_RequestSubCategoryMaster(extendedData, master_type, new_mode, info);
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                // The exception message is appended after the method-name prefix and a line break,
                // as in the other save methods.
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_RequestSubCategoryMaster " + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one request sub-category by id. The flow matches Display_DepartmentMaster, but the
        /// result also carries the parent category as an id and name pair.
        /// </summary>
        public ABServiceRetObject Display_RequestSubCategoryMaster(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENRequestSubCategoryMasterInfo scI = new ZENDAFENRequestSubCategoryMasterInfo();

            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;

                string errorMessage = string.Empty;
                // The id is the only query parameter, bound as Int for the sub-category display
                // query.
                DataSet dataSet = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_RequestSubCategoryMaster, out errorMessage,
                    new QueryParamML(ParamTypeML.Int, id)
                    );

                // A data-layer error takes priority over the empty-result check, so the client
                // sees the real failure text.
                if (!string.IsNullOrWhiteSpace(errorMessage))
                    return new ABServiceRetObject(APIReturnCode.Error, errorMessage);

                if (ABConvert.IsEmptyDataSet(dataSet))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                // Only the first returned row is mapped.
                DataRow row = dataSet.Tables[0].Rows[0];
                scI.id = ABConvert.ToInt32(row["id"]);
                scI.name = ABConvert.ToString(row["name"]);
                scI.inactive = (ABConvert.ToInt32(row["inactive"]) == 1);
                // Fills the nested under_category with the id and display name from the
                // category_id and category_name columns of the same row. If under_category were
                // null after construction, this call would throw and the catch would return Error.
                scI.under_category.SetValue(ABConvert.ToInt32(row["category_id"]), ABConvert.ToString(row["category_name"]));

                abServiceRetObject.JsonDataTable = ABConvert.ClassToJson(scI);
                abServiceRetObject.ReturnCode = APIReturnCode.Ok;
                abServiceRetObject.Message = "";

                return abServiceRetObject;
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_RequestSubCategoryMaster" + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Saves a sub-department through FCMRIDataService.SaveUpdate_SubDepartmentMaster and
        /// returns that call's result unchanged.
        /// </summary>
        public ABServiceRetObject SaveUpdate_SubDepartmentMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSubDepartmentMasterInfo info)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {

                // The context is needed before the call that follows; without it the default Error
                // object is returned.
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;


                return FCMRIDataService.SaveUpdate_SubDepartmentMaster(extendedData, master_type, new_mode, info);
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_SubDepartmentMaster " + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one sub-department by id. It maps the same four fields as the department display,
        /// using its own query sub-type.
        /// </summary>
        public ABServiceRetObject Display_SubDepartmentMaster(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENSubDepartmentMasterInfo sI = new ZENDAFENSubDepartmentMasterInfo();

            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;

                string errorMessage = string.Empty;
                // A single Int parameter carries the requested id.
                DataSet dataSet = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_SubDepartmentMaster, out errorMessage,
                    new QueryParamML(ParamTypeML.Int, id)
                    );

                if (!string.IsNullOrWhiteSpace(errorMessage))
                    return new ABServiceRetObject(APIReturnCode.Error, errorMessage);

                // An unknown id gives NoRecordFound rather than an empty Ok payload.
                if (ABConvert.IsEmptyDataSet(dataSet))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                DataRow row = dataSet.Tables[0].Rows[0];
                sI.id = ABConvert.ToInt32(row["id"]);
                sI.name = ABConvert.ToString(row["name"]);
                sI.inactive = (ABConvert.ToInt32(row["inactive"]) == 1);
                // As with inactive, only a stored value of 1 maps to true.
                sI.strict_wo_list = (ABConvert.ToInt32(row["strict_wo_list"]) == 1);

                abServiceRetObject.JsonDataTable = ABConvert.ClassToJson(sI);
                abServiceRetObject.ReturnCode = APIReturnCode.Ok;
                abServiceRetObject.Message = "";

                return abServiceRetObject;
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_SubDepartmentMaster" + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Saves a company through FCMRIDataService.SaveUpdate_CompanyMaster and returns that
        /// call's result unchanged.
        /// </summary>
        public ABServiceRetObject SaveUpdate_CompanyMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENCompanyMasterInfo info)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {

                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;


                return FCMRIDataService.SaveUpdate_CompanyMaster(extendedData, master_type, new_mode, info);
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_CompanyMaster " + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one company by id. The result holds name, contact, location and property text plus
        /// the country as an id and name pair.
        /// </summary>
        public ABServiceRetObject Display_CompanyMaster(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENCompanyMasterInfo cI = new ZENDAFENCompanyMasterInfo();

            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;

                string errorMessage = string.Empty;
                // The id is bound as the only Int parameter of the company display query.
                DataSet dataSet = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_CompanyMaster, out errorMessage,
                    new QueryParamML(ParamTypeML.Int, id)
                    );

                if (!string.IsNullOrWhiteSpace(errorMessage))
                    return new ABServiceRetObject(APIReturnCode.Error, errorMessage);

                // An empty data set returns NoRecordFound before any column is read.
                if (ABConvert.IsEmptyDataSet(dataSet))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                DataRow row = dataSet.Tables[0].Rows[0];
                cI.id = ABConvert.ToInt32(row["id"]);
                cI.name = ABConvert.ToString(row["name"]);
                // The source column names differ from the property names. Renaming either side
                // means updating this mapping, or an exception about a missing column ends in an
                // Error result.
                cI.contact_info = ABConvert.ToString(row["Company_Contact_Inf1"]);
                cI.location_info = ABConvert.ToString(row["Company_Location_Inf1"]);
                cI.property = ABConvert.ToString(row["Company_Property1"]);
                // Builds the country reference from the Country_PK and Country_Name columns of the
                // same row.
                cI.country.SetValue(ABConvert.ToInt32(row["Country_PK"]), ABConvert.ToString(row["Country_Name"]));

                abServiceRetObject.JsonDataTable = ABConvert.ClassToJson(cI);
                abServiceRetObject.ReturnCode = APIReturnCode.Ok;
                abServiceRetObject.Message = "";

                return abServiceRetObject;
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_CompanyMaster" + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Saves a unit of deliverable through FCMRIDataService.SaveUpdate_UnitDeliverableMaster.
        /// Note that the exception prefix below has no space before the line break.
        /// </summary>
        public ABServiceRetObject SaveUpdate_UnitDeliverableMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUnitDeliverableMasterInfo info)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {

                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;


                return FCMRIDataService.SaveUpdate_UnitDeliverableMaster(extendedData, master_type, new_mode, info);
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_UnitDeliverableMaster" + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one unit of deliverable by id, including its default rate as a double.
        /// </summary>
        public ABServiceRetObject Display_UnitDeliverableMaster(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENUnitDeliverableMasterInfo udI = new ZENDAFENUnitDeliverableMasterInfo();

            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;

                string errorMessage = string.Empty;
                // The id is passed as the single Int parameter.
                DataSet dataSet = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_UnitDeliverableMaster, out errorMessage,
                    new QueryParamML(ParamTypeML.Int, id)
                    );

                if (!string.IsNullOrWhiteSpace(errorMessage))
                    return new ABServiceRetObject(APIReturnCode.Error, errorMessage);

                // An empty result gives NoRecordFound.
                if (ABConvert.IsEmptyDataSet(dataSet))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                DataRow row = dataSet.Tables[0].Rows[0];

                udI.id = ABConvert.ToInt32(row["id"]);
                udI.name = ABConvert.ToString(row["name"]);
                // The rate is read as a double, so a stored value such as 12.5 comes back as 12.5
                // in the JSON.
                udI.UOD_Default_Rate = ABConvert.ToDouble(row["UOD_Default_Rate"]);
                // Only a stored 1 marks the record inactive.
                udI.inactive = (ABConvert.ToInt32(row["inactive"]) == 1);

                abServiceRetObject.JsonDataTable = ABConvert.ClassToJson(udI);
                abServiceRetObject.ReturnCode = APIReturnCode.Ok;
                abServiceRetObject.Message = "";

                return abServiceRetObject;
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_UnitDeliverableMaster" + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Saves a project deliverable through
        /// FCMRIDataService.SaveUpdate_ProjectDeliverablesMaster and returns that call's result as
        /// is.
        /// </summary>
        public ABServiceRetObject SaveUpdate_ProjectDeliverablesMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENProjectDeliverablesMasterInfo info)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {

                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;


                return FCMRIDataService.SaveUpdate_ProjectDeliverablesMaster(extendedData, master_type, new_mode, info);
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_ProjectDeliverablesMaster " + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one project deliverable by id. Four of its references (project, unit of
        /// deliverable, site and currency) are filled as id and name pairs taken from foreign-key
        /// and name columns in the same row.
        /// </summary>
        public ABServiceRetObject Display_ProjectDeliverablesMaster(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENProjectDeliverablesMasterInfo pdI = new ZENDAFENProjectDeliverablesMasterInfo();

            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;

                string errorMessage = string.Empty;
                // The id is the only parameter of the query.
                DataSet dataSet = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_ProjectDeliverablesMaster, out errorMessage,
                    new QueryParamML(ParamTypeML.Int, id)
                    );

                if (!string.IsNullOrWhiteSpace(errorMessage))
                    return new ABServiceRetObject(APIReturnCode.Error, errorMessage);

                // An empty data set gives NoRecordFound before any reference field is touched.
                if (ABConvert.IsEmptyDataSet(dataSet))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                DataRow row = dataSet.Tables[0].Rows[0];

                pdI.id = ABConvert.ToInt32(row["id"]);
                // Each SetValue pairs a foreign-key column with its name column. If the query
                // stops returning a name column, this mapping throws and the result is Error.
                pdI.Projects.SetValue(ABConvert.ToInt32(row["Projects_FK"]), ABConvert.ToString(row["project_name"]));
                pdI.Unit_Of_Deliverable.SetValue(ABConvert.ToInt32(row["Unit_Of_Deliverable_FK"]), ABConvert.ToString(row["Unit_Of_Deliverable_Name"]));
                pdI.Name = ABConvert.ToString(row["Name"]);
                // Rate is read as a double, while Deliverable_Quantity two lines below is read as
                // an Int32.
                pdI.Rate = ABConvert.ToDouble(row["Rate"]);
                pdI.Site.SetValue(ABConvert.ToInt32(row["Site_FK"]), ABConvert.ToString(row["Site_Name"]));
                pdI.Deliverable_Quantity = ABConvert.ToInt32(row["Deliverable_Quantity"]);
                // The raw column value goes straight to ToDateTimeString. The logical-site display
                // instead converts with ToDateTime first.
                pdI.Due_Date = ABConvert.ToDateTimeString(row["Due_Date"]);
                pdI.inactive = (ABConvert.ToInt32(row["inactive"]) == 1);
                // The currency reference comes from currencies_FK and currencies_Name.
                pdI.currencies.SetValue(ABConvert.ToInt32(row["currencies_FK"]), ABConvert.ToString(row["currencies_Name"]));

                abServiceRetObject.JsonDataTable = ABConvert.ClassToJson(pdI);
                abServiceRetObject.ReturnCode = APIReturnCode.Ok;
                abServiceRetObject.Message = "";

                return abServiceRetObject;
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_ProjectDeliverablesMaster" + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Saves a physical site through FCMRIDataService.SaveUpdate_SitePhysicalMaster and returns
        /// that call's result as is.
        /// </summary>
        public ABServiceRetObject SaveUpdate_SitePhysicalMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSitePhysicalMasterInfo info)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;


                return FCMRIDataService.SaveUpdate_SitePhysicalMaster(extendedData, master_type, new_mode, info);
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_SitePhysicalMaster " + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one physical site by id, maps its fixed columns, then adds user-defined field
        /// values through a second call that uses master_type.
        /// </summary>
        public ABServiceRetObject Display_SitePhysicalMaster(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENSitePhysicalMasterInfo pI = new ZENDAFENSitePhysicalMasterInfo();

            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;

                string errorMessage = string.Empty;
                // The id is passed as the single Int parameter of the physical-site query.
                DataSet dataSet = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_SitePhysicalMaster, out errorMessage,
                    new QueryParamML(ParamTypeML.Int, id)
                    );

                if (!string.IsNullOrWhiteSpace(errorMessage))
                    return new ABServiceRetObject(APIReturnCode.Error, errorMessage);

                // An empty result gives NoRecordFound, so the user-defined field call below is
                // skipped.
                if (ABConvert.IsEmptyDataSet(dataSet))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                DataRow row = dataSet.Tables[0].Rows[0];

                // The creator's name is read into a local first and assigned to the object after
                // the other fields. Moving this assignment does not change the result.
                string user_name = ABConvert.ToString(row["site_p_created_by_user"]);

                pI.id = ABConvert.ToInt32(row["id"]);
                pI.Name = ABConvert.ToString(row["Name"]);
                // The owner reference is an id and name pair from Owner_PK and Owner_Name.
                pI.Owner.SetValue(ABConvert.ToInt32(row["Owner_PK"]), ABConvert.ToString(row["Owner_Name"]));
                pI.Category = ABConvert.ToString(row["Site_Category"]);
                pI.SiteType = ABConvert.ToString(row["Site_Type"]);
                // Latitude and longitude are read as doubles.
                pI.Latitude = ABConvert.ToDouble(row["Latitude"]);
                pI.Longitude = ABConvert.ToDouble(row["Longitude"]);
                // The country id comes from the Country column and its name from Country_Name.
                pI.Country.SetValue(ABConvert.ToInt32(row["Country"]), ABConvert.ToString(row["Country_Name"]));
                pI.Region = ABConvert.ToString(row["Region"]);
                pI.Area = ABConvert.ToString(row["Area"]);
                pI.Address = ABConvert.ToString(row["Address"]);
                pI.Road_access = ABConvert.ToString(row["Road_access"]);
                pI.Access_Procedure = ABConvert.ToString(row["Access_Procedure"]);
                pI.Notes = ABConvert.ToString(row["Notes"]);
                pI.created_by_user = user_name;

                // User-defined fields are fetched with master_type and the id read from the row,
                // not the id argument. This is the display method's only use of master_type. An
                // exception here discards the mapped record and returns Error.
                pI.udf = FCMRIDataService.Display_UDF(extendedData, master_type, pI.id);

                // Serialization happens after the user-defined fields are attached, so they appear
                // in the same JSON payload.
                abServiceRetObject.JsonDataTable = ABConvert.ClassToJson(pI);
                abServiceRetObject.ReturnCode = APIReturnCode.Ok;
                abServiceRetObject.Message = "";

                return abServiceRetObject;
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_SitePhysicalMaster" + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Saves a logical site through FCMRIDataService.SaveUpdate_SiteLogicalMaster and returns
        /// that call's result unchanged.
        /// </summary>
        public ABServiceRetObject SaveUpdate_SiteLogicalMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSiteLogicalMasterInfo info)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;


                return FCMRIDataService.SaveUpdate_SiteLogicalMaster(extendedData, master_type, new_mode, info);
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_SiteLogicalMaster " + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Loads one logical site by id. It maps a long list of mostly text columns, then attaches
        /// user-defined fields the same way as the physical-site display.
        /// </summary>
        public ABServiceRetObject Display_SiteLogicalMaster(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENSiteLogicalMasterInfo lI = new ZENDAFENSiteLogicalMasterInfo();

            try
            {
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;

                string errorMessage = string.Empty;
                // The id is bound as the single Int parameter.
                DataSet dataSet = DataAccess.GetData(extendedData, DataAccess.GetQuerySubType.Display_SiteLogicalMaster, out errorMessage,
                    new QueryParamML(ParamTypeML.Int, id)
                    );

                if (!string.IsNullOrWhiteSpace(errorMessage))
                    return new ABServiceRetObject(APIReturnCode.Error, errorMessage);

                // An empty result gives NoRecordFound.
                if (ABConvert.IsEmptyDataSet(dataSet))
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");

                // Every assignment below reads a named column from this first row. Any column
                // missing from the query raises an exception and gives an Error result.
                DataRow row = dataSet.Tables[0].Rows[0];

                lI.id = ABConvert.ToInt32(row["id"]);
                // Links the logical site to its physical site through an id and name pair from
                // Site_P_PK and Site_P_Name.
                lI.SitePhysical.SetValue(ABConvert.ToInt32(row["Site_P_PK"]), ABConvert.ToString(row["Site_P_Name"]));
                lI.Gen2 = ABConvert.ToString(row["Gen2"]);
                lI.Gen3 = ABConvert.ToString(row["Gen3"]);
                lI.LTE = ABConvert.ToString(row["LTE"]);
                lI.Name = ABConvert.ToString(row["name"]);
                // Coordinates are read as doubles.
                lI.L_latitude = ABConvert.ToDouble(row["L_latitude"]);
                lI.L_longitude = ABConvert.ToDouble(row["L_longitude"]);
                lI.GID = ABConvert.ToString(row["GID"]);
                lI.DPAS_Code = ABConvert.ToString(row["DPAS_Code"]);
                lI.Sub_Area = ABConvert.ToString(row["Sub_Area"]);
                lI.L_Address = ABConvert.ToString(row["L_Address"]);
                lI.L_Road_Access = ABConvert.ToString(row["L_Road_Access"]);
                // PAT_Date is copied as plain text, unlike RFS_Date and GPON_Migration_Date, which
                // go through date conversion.
                lI.PAT_Date = ABConvert.ToString(row["PAT_Date"]);
                lI.Building_Name = ABConvert.ToString(row["Building_Name"]);
                lI.Floor_Number = ABConvert.ToString(row["Floor_Number"]);
                lI.Room_Type = ABConvert.ToString(row["Room_Type"]);
                lI.Site_Boundary = ABConvert.ToString(row["Site_Boundary"]);
                lI.Shared = ABConvert.ToString(row["Shared"]);
                lI.ETC_Site_ID = ABConvert.ToString(row["ETC_Site_ID"]);
                lI.L_Access_Procedure = ABConvert.ToString(row["L_Access_Procedure"]);
                lI.Site_Priority = ABConvert.ToString(row["Site_Priority"]);
                lI.Entry_Key = ABConvert.ToString(row["Entry_Key"]);
                lI.EKMS = ABConvert.ToString(row["EKMS"]);
                lI.HONEYWELL = ABConvert.ToString(row["HONEYWELL"]);
                lI.MANUAL_KEY = ABConvert.ToString(row["MANUAL_KEY"]);
                lI.ACCESS_CARD = ABConvert.ToString(row["ACCESS_CARD"]);
                lI.PRIORITY = ABConvert.ToString(row["PRIORITY"]);
                lI.Cabinet_Location = ABConvert.ToString(row["Cabinet_Location"]);
                lI.Power_Source = ABConvert.ToString(row["Power_Source"]);
                lI.Account_Number = ABConvert.ToString(row["Account_Number"]);
                lI.Meter_Number = ABConvert.ToString(row["Meter_Number"]);
                lI.Counter = ABConvert.ToString(row["Counter"]);
                lI.Room_Maintenance_Scope = ABConvert.ToString(row["Room_Maintenance_Scope"]);
                // The value is converted to a DateTime first and then formatted to a string. What
                // an empty or null column becomes depends on those two ABConvert helpers.
                lI.RFS_Date = ABConvert.ToDateTimeString(ABConvert.ToDateTime(row["RFS_Date"]));
                lI.GPON_Migration_Date = ABConvert.ToDateTimeString(ABConvert.ToDateTime(row["GPON_Migration_Date"]));
                lI.GPON_Migration_Planned = ABConvert.ToString(row["GPON_Migration_Planned"]);
                lI.PERMIT = ABConvert.ToString(row["PERMIT"]);
                lI.SECURITY = ABConvert.ToString(row["SECURITY"]);
                lI.ROOM_DIMENSION = ABConvert.ToString(row["ROOM_DIMENSION"]);
                lI.RAISED_FLOOR = ABConvert.ToString(row["RAISED_FLOOR"]);
                lI.STANDBY_OULET = ABConvert.ToString(row["STANDBY_OULET"]);
                lI.CONTACT_DETAILS = ABConvert.ToString(row["CONTACT_DETAILS"]);
                lI.PROJECT_TYPE = ABConvert.ToString(row["PROJECT_TYPE"]);
                lI.REMARKS_CANCELLED_SITES = ABConvert.ToString(row["REMARKS_CANCELLED_SITES"]);
                lI.Store_Manager = ABConvert.ToString(row["Store_Manager"]);
                lI.Mobile_Number = ABConvert.ToString(row["Mobile_Number"]);
                lI.Email = ABConvert.ToString(row["Email"]);
                lI.Store_Timing = ABConvert.ToString(row["Store_Timing"]);
                lI.FM_Company_Name = ABConvert.ToString(row["FM_Company_Name"]);
                lI.FM_Company_Contact = ABConvert.ToString(row["FM_Company_Contact"]);
                lI.Security_Number_Email = ABConvert.ToString(row["Security_Number_Email"]);
                lI.Remarks = ABConvert.ToString(row["Remarks"]);
                // Only a stored 1 marks the logical site inactive.
                lI.inactive = (ABConvert.ToInt32(row["inactive"]) == 1);
                lI.ring_number = ABConvert.ToString(row["ring_number"]);
                lI.moc_id = ABConvert.ToString(row["moc_id"]);
                lI.owner_access_ring_id = ABConvert.ToString(row["owner_access_ring_id"]);
                lI.candidate_code = ABConvert.ToString(row["candidate_code"]);
                // The candidate status reference comes from candidate_status_pk and
                // candidate_status_name.
                lI.candidate_status.SetValue(ABConvert.ToInt32(row["candidate_status_pk"]), ABConvert.ToString(row["candidate_status_name"]));
                lI.L_Site_Type = ABConvert.ToString(row["L_Site_Type"]);
                
                // Same user-defined field step as the physical-site display, keyed by master_type
                // and the id read from the row.
                lI.udf = FCMRIDataService.Display_UDF(extendedData, master_type, lI.id);

                // The code becomes Ok only after the object and its user-defined fields are fully
                // filled and serialized.
                abServiceRetObject.JsonDataTable = ABConvert.ClassToJson(lI);
                abServiceRetObject.ReturnCode = APIReturnCode.Ok;
                abServiceRetObject.Message = "";

                return abServiceRetObject;
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_SiteLogicalMaster" + Environment.NewLine + e.Message.ToString());
            }
        }
        /// <summary>
        /// Saves a user record by handing the context and arguments unchanged to
        /// FCMRIDataService.SaveUpdate_UserMaster. Exceptions are logged and returned as Error with
        /// the method-name prefix.
        /// </summary>
        public ABServiceRetObject SaveUpdate_UserMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUserMasterInfo info)
        {
            ABServiceRetObject abServiceRetObject = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                // Without a context the default Error object is returned and no save is attempted.
                APIExtendedData extendedData = APIExtendedData.GetExtendedData(abServiceRetObject, false);
                if (extendedData == null)
                    return abServiceRetObject;


                return FCMRIDataService.SaveUpdate_UserMaster(extendedData, master_type, new_mode, info);
            }
            catch (Exception e)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), e, e.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_UserMaster " + Environment.NewLine + e.Message.ToString());
            }
        }
        #endregion
    }
}
