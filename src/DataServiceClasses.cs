/*
 * Defines the data contracts the service sends and receives, plus the header-based authentication
 * that builds a per-user session record. GetExtendedData reads username, password, user_id and
 * apikey from the current WCF web request. It checks them against the database, or against a
 * record cached in ServerLocalStaticData under the user id. It then loads profile fields and group
 * rights and returns an APIExtendedData, or returns null with the reason written into the caller's
 * ABServiceRetObject. The other classes are plain DataContract shapes, and
 * ZENDAFENReportFilterItem's constructor maps a report control type to its caption and master
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;

using ZENDAFEN;

namespace ZENDAFEN
{
    /// <summary>
    /// DataContractSerializer writes members marked DataMember whatever their visibility, so these
    /// internal fields still go over the wire. The string fields start empty rather than null for
    /// instances built with new.
    /// </summary>
    [DataContract]
    public class UserInfo
    {
        [DataMember]
        internal int user_id;

        [DataMember]
        internal int company_id;
        [DataMember]
        internal int department_id;
        [DataMember]
        internal int user_group_id;
        [DataMember]
        internal int subdepartment_id;
        [DataMember]
        internal int designation_id;

        [DataMember]
        internal String name = string.Empty;
        [DataMember]
        internal String mobile_no = string.Empty;
        [DataMember]
        internal String email = string.Empty;

        /// <summary>
        /// Stays null until code assigns a list.
        /// </summary>
        [DataMember]
        internal List<ZENDAFENUserGroupRightType> right_list;
    }


    /// <summary>
    /// Describes an authenticated caller: the credentials exactly as sent in the headers, plus the
    /// profile and group rights loaded for that user. It is cached per user id between requests.
    /// </summary>
    [DataContract]
    public class APIExtendedData
    {
        /// <summary>
        /// Returns null on every failure. Validation failures set both retObject.Message and
        /// ReturnCode. A database error text from DataAccess sets only Message. An exception is
        /// logged and leaves retObject unchanged. With isLoginAPI true, only username and password
        /// are checked, no user_id header is needed, and the cached record is cleared. With false,
        /// username and user_id are required and the cache may answer the request.
        /// </summary>
        internal static APIExtendedData GetExtendedData(ABServiceRetObject retObject, bool isLoginAPI = false)
        {
            List<SetDataInfo> setDataInfoList = new List<SetDataInfo>();

            APIExtendedData local = null;

            try
            {
                // This must run inside a WCF web operation. Otherwise Current is null, the next
                // line throws, and the catch turns that into a null result.
                System.ServiceModel.Web.WebOperationContext context = System.ServiceModel.Web.WebOperationContext.Current;
                System.ServiceModel.Web.IncomingWebRequestContext request = context.IncomingRequest;
                System.Net.WebHeaderCollection headers = request.Headers;

                string queryParameter = ABConvert.ToString(request.UriTemplateMatch.Data);

                string username = string.Empty;
                string password = string.Empty;
                string apikey = string.Empty;
                int user_id = 0;

                // A header that is missing or only whitespace leaves the value empty.
                if (headers.AllKeys.Contains("username") && !string.IsNullOrWhiteSpace(ABConvert.ToString(headers["username"])))
                {
                    username = ABConvert.ToString(headers["username"]);
                }

                if (headers.AllKeys.Contains("password") && !string.IsNullOrWhiteSpace(ABConvert.ToString(headers["password"])))
                {
                    password = ABConvert.ToString(headers["password"]);
                }

                // A user_id that ABConvert.ToInt32 maps to 0 leaves user_id at 0, which the
                // non-login path rejects with InvalidHeader.
                if (headers.AllKeys.Contains("user_id") && ABConvert.ToInt32(headers["user_id"])!=0)
                {
                    user_id = ABConvert.ToInt32(headers["user_id"]);
                }

                if (headers.AllKeys.Contains("apikey") || !string.IsNullOrWhiteSpace(ABConvert.ToString(headers["apikey"])))
                {
                    apikey = ABConvert.ToString(headers["apikey"]);
                }

                // A blank apikey is rejected before any database call.
                if (string.IsNullOrWhiteSpace(apikey))
                {
                    retObject.Message = "InvalidHeader - apikey";
                    retObject.ReturnCode = APIReturnCode.InvalidHeader;

                    return null;
                }

                string retMessage = string.Empty;
                DataSet ds = null;
                DataRow dr = null;

                if (isLoginAPI)
                {
                    // The LoginUser query gets the encrypted password, never the header text.
                    string encry_password = ABConvert.Encrypt(password);

                    ds = DataAccess.GetData(null, DataAccess.GetQuerySubType.LoginUser, out retMessage, new QueryParamML(ParamTypeML.String, username), new QueryParamML(ParamTypeML.String, encry_password));
                    // A non-empty retMessage means the query itself failed. In that case only
                    // Message is set.
                    if (!string.IsNullOrWhiteSpace(retMessage))
                    {
                        retObject.Message = retMessage;
                        return null;
                    }

                    if (ABConvert.IsEmptyDataSet(ds))
                    {
                        retObject.Message = "InvalidUserNameOrPassword";
                        retObject.ReturnCode = APIReturnCode.InvalidUserNameOrPassword;
                        return null;
                    }

                    // On login the user id comes from the first matching row, and any user_id
                    // header is ignored.
                    dr = ds.Tables[0].Rows[0];

                    user_id = ABConvert.ToInt32(dr["id"]);

                    // Dropping the cached record means the next non-login request for this user
                    // re-checks credentials and reloads the profile from the database.
                    ServerLocalStaticData.ResetAPIExtendedData(user_id.ToString());
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(username))
                    {
                        retObject.Message = "InvalidHeader - username";
                        retObject.ReturnCode = APIReturnCode.InvalidHeader;

                        return null;
                    }

                    if (user_id == 0)
                    {
                        retObject.Message = "InvalidHeader - user_id";
                        retObject.ReturnCode = APIReturnCode.InvalidHeader;

                        return null;
                    }

                    // A cache hit needs the stored password and api_key to equal the headers
                    // exactly, case-sensitive and ordinal. It then returns with no database query.
                    // Only records that passed the apikey check below are ever cached.
                    local = ServerLocalStaticData.GetAPIExtendedData(user_id.ToString());

                    if (local != null && string.Equals(local.password, password, StringComparison.Ordinal) && string.Equals(local.api_key, apikey, StringComparison.Ordinal))
                        return local;

                    // On a miss or a mismatch the code falls through to a full database check, so
                    // a changed password in the headers is re-verified.
                    local = null;

                    string encry_password = ABConvert.Encrypt(password);

                    ds = DataAccess.GetData(null, DataAccess.GetQuerySubType.LoginUser, out retMessage, new QueryParamML(ParamTypeML.String, username), new QueryParamML(ParamTypeML.String, encry_password));
                    if (!string.IsNullOrWhiteSpace(retMessage))
                    {
                        retObject.Message = retMessage;
                        return null;
                    }

                    if (ABConvert.IsEmptyDataSet(ds))
                    {
                        retObject.Message = "InvalidUserNameOrPassword";
                        retObject.ReturnCode = APIReturnCode.InvalidUserNameOrPassword;
                        return null;
                    }

                    // The credentials must belong to the user id in the header. For example,
                    // header user_id 12 with the username and password of user 7 gives
                    // UserMismatch.
                    if (ABConvert.ToInt32(ds.Tables[0].Rows[0]["id"]) != user_id)
                    {
                        retObject.Message = "UserMismatch";
                        retObject.ReturnCode = APIReturnCode.UserMismatch;
                        return null;
                    }
                }

                // Both paths arrive here with a verified user_id. An empty profile result is
                // reported as InvalidUserNameOrPassword.
                ds = DataAccess.GetData(null, DataAccess.GetQuerySubType.LoginUserInfo, out retMessage, new QueryParamML(ParamTypeML.Int, user_id));

                if (ABConvert.IsEmptyDataSet(ds))
                {
                    retObject.Message = "InvalidUserNameOrPassword";
                    retObject.ReturnCode = APIReturnCode.InvalidUserNameOrPassword;
                    return null;
                }

                dr = ds.Tables[0].Rows[0];

                local = new APIExtendedData();

                // The column names differ from the field names: company fills company_id,
                // fenlavio_email fills email, and mobile_no_1 fills mobile_no.
                local.company_id = ABConvert.ToInt32(dr["company"]);
                local.department_id = ABConvert.ToInt32(dr["department_id"]);
                local.user_group_id = ABConvert.ToInt32(dr["user_group_id"]);
                local.subdepartment_id = ABConvert.ToInt32(dr["subdepartment_id"]);
                local.designation_id = ABConvert.ToInt32(dr["designation_id"]);

                local.name = ABConvert.ToString(dr["name"]);
                local.email = ABConvert.ToString(dr["fenlavio_email"]);
                local.mobile_no = ABConvert.ToString(dr["mobile_no_1"]);

                // The rights come from the user's group, not from the user.
                local.right_list = FCMRIDataService.Display_UserGroupRights(null, local.user_group_id);

                local.user_id = user_id;
                // The header password and apikey are kept as sent, so that a later cache hit can
                // compare them ordinally against the next request's headers.
                local.password = password;
                local.api_key = apikey;

                if (local.user_id != user_id)
                {
                    retObject.Message = "UserMismatch";
                    retObject.ReturnCode = APIReturnCode.UserMismatch;

                    return null;
                }

                // The apikey must equal one of three fixed values. Because this runs after the
                // database work, a valid user with any other key still gets InvalidHeader and is
                // never cached.
                if (ABConvert.ToString(apikey) != "YOUR_API_KEY_1" && ABConvert.ToString(apikey) != "YOUR_API_KEY_2" && ABConvert.ToString(apikey) != "YOUR_API_KEY_3")
                {
                    retObject.Message = "InvalidHeader - apikey";
                    retObject.ReturnCode = APIReturnCode.InvalidHeader;
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Any exception gives null. retObject keeps whatever message it already held.
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), ex, ex.Message);

                return null;
            }

            // Every earlier failure has returned, so local is non-null here. Only non-login
            // results are cached. After a login the cache stays empty until the first following
            // request fills it.
            if (!isLoginAPI)
            {
                ServerLocalStaticData.SetAPIExtendedData(local.user_id.ToString(), local);
            }

            return local;
        }

        [DataMember]
        internal int user_id;
        /// <summary>
        /// Holds the password as sent in the header, not the encrypted form used for the query.
        /// </summary>
        [DataMember]
        internal String password = string.Empty;

        [DataMember]
        internal int company_id;
        [DataMember]
        internal int department_id;
        [DataMember]
        internal int user_group_id;
        [DataMember]
        internal int subdepartment_id;
        [DataMember]
        internal int designation_id;
        [DataMember]
        internal String name = string.Empty;

        /// <summary>
        /// Holds the apikey header as sent. It is compared ordinally on cache hits.
        /// </summary>
        [DataMember]
        internal String api_key = string.Empty;

        [DataMember]
        internal String mobile_no = string.Empty;

        [DataMember]
        internal String email = string.Empty;

        [DataMember]
        internal List<ZENDAFENUserGroupRightType> right_list;
    }

    /// <summary>
    /// Pairs a Field with a Caption. Both are null when the parameterless constructor is used.
    /// </summary>
    [DataContract]
    public class ZENDAFENWebDashboardItemFieldCaption
    {
        [DataMember]
        public String Field;
        [DataMember]
        public String Caption;

        public ZENDAFENWebDashboardItemFieldCaption()
        {

        }

        /// <summary>
        /// Copies both values as given, without any check.
        /// </summary>
        public ZENDAFENWebDashboardItemFieldCaption(String _Field, String _Caption)
        {
            Field = _Field;
            Caption = _Caption;
        }
    }

    /// <summary>
    /// Describes one dashboard item: a title, one argument field and any number of series fields.
    /// </summary>
    [DataContract]
    public class ZENDAFENWebDashboardItem
    {
        [DataMember]
        public String Title;

        [DataMember]
        public ZENDAFENWebDashboardItemFieldCaption Argument;

        [DataMember]
        public List<ZENDAFENWebDashboardItemFieldCaption> SeriesList;

        /// <summary>
        /// Instances built with new get a non-null Argument and an empty SeriesList.
        /// DataContractSerializer does not run constructors, so deserialized instances have them
        /// only if the payload carries them.
        /// </summary>
        public ZENDAFENWebDashboardItem()
        {
            Argument = new ZENDAFENWebDashboardItemFieldCaption();
            SeriesList = new List<ZENDAFENWebDashboardItemFieldCaption>();
        }
    }

    /// <summary>
    /// Pairs a file name with its raw bytes. The constructor stores the given array reference.
    /// </summary>
    [DataContract]
    public class AttachmentInfo
    {
        [DataMember]
        public String name;
        [DataMember]
        public byte[] data;

        public AttachmentInfo(String _name, byte[] _data)
        {
            name = _name;
            data = _data;
        }
    }

    /// <summary>
    /// Holds the mail settings as strings. smtp_port is also a string and is not parsed here.
    /// </summary>
    [DataContract]
    public class ZENDAFENEmailConfigInfo
    {
        [DataMember]
        public string smtp_host;
        [DataMember]
        public string smtp_port;
        [DataMember]
        public string email_from;
        [DataMember]
        public string email_Password;
        [DataMember]
        public string mail_server_ip;
    }

    [DataContract]
    public class ZENDAFENGeneralConfigInfo
    {
        /// <summary>
        /// Carries the attachment root and SMS URL alongside the nested mail settings.
        /// </summary>
        [DataMember]
        public String document_attachment_root;

        /// <summary>
        /// A payload may omit this member, in which case it stays null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public String document_attachment_base_url;

        [DataMember]
        public String sms_url;
        [DataMember]
        public ZENDAFENEmailConfigInfo email_config;
    }

    /// <summary>
    /// Holds an approval's status, remark, time text and approver.
    /// </summary>
    [DataContract]
    public class ZENDAFENApprovalInfo
    {
        [DataMember]
        public ZENDAFENApprovalStatus approval_status;

        [DataMember]
        public String approval_remark;

        [DataMember]
        public String approval_datetime;

        [DataMember]
        public IDName approved_by;

        /// <summary>
        /// approved_by starts as an empty IDName rather than null for instances built with new.
        /// </summary>
        public ZENDAFENApprovalInfo()
        {
            approved_by = new IDName();
        }
    }

    /// <summary>
    /// Each count defaults to 0 when it is not set or is absent from the payload.
    /// </summary>
    [DataContract]
    public class ZENDAFENCountInfo
    {
        [DataMember]
        public int notes_count;

        [DataMember]
        public int attachment_count;

        [DataMember]
        public int consumable_count;

        [DataMember]
        public int part_count;

        [DataMember]
        public int tools_count;

        [DataMember]
        public int item_count;

        [DataMember]
        public int asset_count;

        [DataMember]
        public int task_count;

        [DataMember]
        public int survey_count;

        [DataMember]
        public int user_count;
    }

    /// <summary>
    /// Describes one report filter control: its name, caption, the master list that feeds it,
    /// optional combo items, whether several values may be picked, and the chosen value.
    /// </summary>
    [DataContract]
    public class ZENDAFENReportFilterItem
    {
        [DataMember]
        public bool applicable;

        [DataMember]
        public String name = string.Empty;

        [DataMember]
        public String caption = string.Empty;

        [DataMember]
        public ZENDAFENMasterListType master_list_type;

        /// <summary>
        /// Declared optional, so a payload without sequence leaves it at 0.
        /// </summary>
        [DataMember(IsRequired =false)]
        public int sequence;

        /// <summary>
        /// Filled only by the constructor, and only for cmbMisc1 and cmbMisc2.
        /// </summary>
        [DataMember]
        public String combo_items = string.Empty;

        /// <summary>
        /// Starts true for instances built with new. The typed constructor always overwrites it
        /// with its argument.
        /// </summary>
        [DataMember]
        public bool multi_select = true;

        [DataMember]
        public String value = string.Empty;

        public ZENDAFENReportFilterItem()
        {

        }

        /// <summary>
        /// Sets name to the enum member's name and marks the filter applicable. The switch picks a
        /// caption and, for list-backed text filters, the master list. For example, txtDepartment
        /// gives name "txtDepartment", caption "Department" and master_list_type fltDepartment.
        /// Date, month, year and status combos keep the default master_list_type. _caption is used
        /// only by the Misc types.
        /// </summary>
        public ZENDAFENReportFilterItem(ZENDAFENReportControlType type, bool _multi_select = true, string _caption ="", string _combo_items = "")
        {
            name = type.ToString();
            applicable = true;

            switch (type)
            {
                case ZENDAFENReportControlType.dtFrom:
                    caption = "From";
                    break;
                case ZENDAFENReportControlType.dtTo:
                    caption = "To";
                    break;
                case ZENDAFENReportControlType.txtCountry:
                    caption = "Country";
                    master_list_type = ZENDAFENMasterListType.fltCountry;
                    break;
                case ZENDAFENReportControlType.txtDepartment:
                    caption = "Department";
                    master_list_type = ZENDAFENMasterListType.fltDepartment;
                    break;
                case ZENDAFENReportControlType.txtSiteOwner:
                    caption = "Site Owner";
                    master_list_type = ZENDAFENMasterListType.fltSiteOwner;
                    break;
                case ZENDAFENReportControlType.txtOrganization:
                    caption = "Organization";
                    master_list_type = ZENDAFENMasterListType.fltRequestOrganization;
                    break;
                case ZENDAFENReportControlType.txtSitePhysical:
                    caption = "Site Physical";
                    master_list_type = ZENDAFENMasterListType.fltSitePhysical;
                    break;
                case ZENDAFENReportControlType.txtSiteLogical:
                    caption = "Site Logical";
                    master_list_type = ZENDAFENMasterListType.fltSiteLogical;
                    break;
                case ZENDAFENReportControlType.txtRejectionCode:
                    caption = "Rejection Code";
                    master_list_type = ZENDAFENMasterListType.fltRejectionReason;
                    break;
                case ZENDAFENReportControlType.txtSolutionCode:
                    caption = "Solution Code";
                    master_list_type = ZENDAFENMasterListType.fltCompletionCode;
                    break;
                case ZENDAFENReportControlType.txtInventory:
                    caption = "Inventory";
                    master_list_type = ZENDAFENMasterListType.fltInventoryItem;
                    break;
                case ZENDAFENReportControlType.txtAsset:
                    caption = "Asset";
                    master_list_type = ZENDAFENMasterListType.fltAsset;
                    break;
                case ZENDAFENReportControlType.txtUser:
                    caption = "User";
                    master_list_type = ZENDAFENMasterListType.fltUser;
                    break;
                case ZENDAFENReportControlType.txtWorkOrderCategory:
                    caption = "Workorder Category";
                    master_list_type = ZENDAFENMasterListType.fltWorkOrderCategory;
                    break;
                case ZENDAFENReportControlType.txtBusinessCategory:
                    caption = "Business Category";
                    master_list_type = ZENDAFENMasterListType.fltBusinessCategory;
                    break;
                case ZENDAFENReportControlType.txtParts:
                    caption = "Parts";
                    master_list_type = ZENDAFENMasterListType.fltInventoryItemPart;
                    break;
                case ZENDAFENReportControlType.txtTools:
                    caption = "Tools";
                    master_list_type = ZENDAFENMasterListType.fltInventoryItemTool;
                    break;
                case ZENDAFENReportControlType.txtConsumable:
                    caption = "Consumable";
                    master_list_type = ZENDAFENMasterListType.fltInventoryItemConsumable;
                    break;
                case ZENDAFENReportControlType.txtSiteCategory:
                    caption = "Site Category";
                    master_list_type = ZENDAFENMasterListType.fltSiteCategory;
                    break;
                case ZENDAFENReportControlType.txtDesignation:
                    caption = "Designation";
                    master_list_type = ZENDAFENMasterListType.fltDesignation;
                    break;
                case ZENDAFENReportControlType.txtSubDepartment:
                    caption = "SubDepartment";
                    master_list_type = ZENDAFENMasterListType.fltSubDepartment;
                    break;
                case ZENDAFENReportControlType.txtRequestCategory:
                    caption = "Request Category";
                    master_list_type = ZENDAFENMasterListType.fltRequestCategory;
                    break;
                case ZENDAFENReportControlType.txtRequestSubCategory:
                    caption = "Request Sub Category";
                    master_list_type = ZENDAFENMasterListType.fltRequestDescriptionType;
                    break;
                case ZENDAFENReportControlType.txtProject:
                    caption = "Project";
                    master_list_type = ZENDAFENMasterListType.fltProject;
                    break;
                case ZENDAFENReportControlType.txtRequestType:
                    caption = "Request Type";
                    master_list_type = ZENDAFENMasterListType.fltRequestType;
                    break;
                case ZENDAFENReportControlType.txtRequestPriority:
                    caption = "Request Priority";
                    master_list_type = ZENDAFENMasterListType.fltRequestPriority;
                    break;
                case ZENDAFENReportControlType.txtRequestSeverity:
                    caption = "Request Severity";
                    master_list_type = ZENDAFENMasterListType.fltRequestSeverity;
                    break;
                case ZENDAFENReportControlType.txtSurveyTemplate:
                    caption = "Survey Template";
                    master_list_type = ZENDAFENMasterListType.fltSurveyTemplate;
                    break;
                case ZENDAFENReportControlType.Month:
                    caption = "Month";
                    break;
                case ZENDAFENReportControlType.Year:
                    caption = "Year";
                    break;
                case ZENDAFENReportControlType.cmbUserStatus:
                    caption = "User Status";
                    break;
                case ZENDAFENReportControlType.cmbWorkOrderStatus:
                    caption = "WorkOrder Status";
                    break;
                case ZENDAFENReportControlType.cmbRequestStatus:
                    caption = "Request Status";
                    break;
                case ZENDAFENReportControlType.cmbDocumentType:
                    caption = "Document Type";
                    break;
                case ZENDAFENReportControlType.cmbSnagStatus:
                    caption = "Snag Status";
                    break;
                case ZENDAFENReportControlType.cmbSurveyStatus:
                    caption = "Survey Status";
                    break;
                case ZENDAFENReportControlType.cmbClosureType:
                    caption = "Closure Type";
                    break;
                case ZENDAFENReportControlType.cmbSLA:
                    caption = "SLA";
                    break;
                // Both misc combos take their caption and combo item text from the caller.
                case ZENDAFENReportControlType.cmbMisc1:
                case ZENDAFENReportControlType.cmbMisc2:
                    caption = _caption;
                    combo_items = _combo_items;
                    break;
                // Misc text filters take only the caller's caption. No master list is set.
                case ZENDAFENReportControlType.txtMisc1:
                case ZENDAFENReportControlType.txtMisc2:
                case ZENDAFENReportControlType.txtMisc3:
                    caption = _caption;
                    break;
                // Types with no case keep an empty caption and the default master list.
                default:
                    break;
            }

            // Runs for every type, so the argument always decides multi_select.
            multi_select = _multi_select;
        }
    }

    /// <summary>
    /// Describes one report grid column: its type, name, caption, width, grouping position and
    /// whether it needs a total.
    /// </summary>
    [DataContract]
    public class ZENDAFENReportColumn
    {
        [DataMember]
        public String name;
        [DataMember]
        public String caption;
        [DataMember]
        public int width;
        [DataMember]
        public int group_index;
        [DataMember]
        public bool total_required;
        [DataMember]
        public ZENDAFENReportGridColumnType column_type;

        public ZENDAFENReportColumn()
        {

        }

        /// <summary>
        /// By default the column is not totalled and has group_index 0.
        /// </summary>
        public ZENDAFENReportColumn(ZENDAFENReportGridColumnType _column_type, String _name, string _caption, int _width, bool _total_required = false,int _group_index=0)
        {
            column_type = _column_type;
            name = _name;
            caption = _caption;
            width = _width;
            group_index = _group_index;
            total_required = _total_required;
        }
    }
}
