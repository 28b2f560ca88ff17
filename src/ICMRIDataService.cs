/*
 * Declares the JSON-over-HTTP surface of the service: WebInvoke binds each operation to POST at a
 * path spelled exactly like its own name, so the method name, the UriTemplate string and the
 * client URL must stay in step. Every operation uses the Wrapped body style. A request is
 * therefore one JSON object whose property names are the C# parameter names, and the reply is one
 * object holding the ABServiceRetObject under the key made of the operation name plus "Result".
 * Most master data follows a repeated pair shape: a SaveUpdate_ operation taking a master_type
 * selector, a new_mode flag and an info object, and a Display_ operation taking the same selector
 * and an id. Renaming a parameter changes the wire format just as renaming an operation does.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace ZENDAFEN
{
    /// <summary>
    /// The REST contract of ZENDAFENDataService: every operation is a wrapped JSON POST named after itself.
    /// </summary>
    [ServiceContract]
    public interface ICMRIDataService
    {
        /// <summary>
        /// Takes one int under the key "id". For example, the body {"id": 12} binds id = 12, and
        /// the reply comes back as {"Display_SnagResult": {...}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_Snag")]
        ABServiceRetObject Display_Snag(int id);

        /// <summary>
        /// Even a single complex parameter is nested under its name here, so clients send {"info":
        /// {...}} and never the bare ZENDAFENSnagInfo object as the body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Update_Snag")]
        ABServiceRetObject Update_Snag(ZENDAFENSnagInfo info);

        /// <summary>
        /// The status change travels as one input object under "info" rather than as loose
        /// parameters, so fields can be added to that type without changing the wrapper keys.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Update_SnagStatus")]
        ABServiceRetObject Update_SnagStatus(ZENDAFENUpdateSnagStatusInput info);

        /// <summary>
        /// Seven parameters become seven keys of one JSON object. snag_description_list is a JSON
        /// array of strings, and time_stamp is plain text, so serialization imposes no date format
        /// on it.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Update_SurveyStatus")]
        ABServiceRetObject Update_SurveyStatus(int survey_id, ZENDAFENSurveyStatus status, ZENDAFENClosureType closure_type, List<string> snag_description_list, string time_stamp, int status_id, string status_remark);

        /// <summary>
        /// approval_type, id and info all arrive together in one wrapped body, keyed by those three
        /// names.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Update_ApprovalStatus")]
        ABServiceRetObject Update_ApprovalStatus(ZENDAFENApprovalType approval_type, int id, ZENDAFENApprovalInfo info);

        /// <summary>
        /// right_list is a JSON array of ZENDAFENUserGroupRightType elements sent next to
        /// user_group_id, so the whole set of rights for one group travels in a single request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_UserGroupRights")]
        ABServiceRetObject SaveUpdate_UserGroupRights(int user_group_id, List<ZENDAFENUserGroupRightType> right_list);

        /// <summary>
        /// Shares the key "user_group_id" with the save operation above, so a client can post the
        /// same id value to both paths.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_UserGroupRights")]
        ABServiceRetObject Display_UserGroupRights(int user_group_id);

        /// <summary>
        /// Starts the repeated master pattern: the body carries "master_type", "new_mode" and
        /// "info". new_mode is a JSON true or false supplied by the caller, and the contract does
        /// not tie it to any id inside info.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_DepartmentMaster")]
        ABServiceRetObject SaveUpdate_DepartmentMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENDepartmentMasterInfo info);

        /// <summary>
        /// Reads take master_type and id. Even reads are POST here, so an HTTP GET to this path
        /// does not match the WebInvoke binding.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_DepartmentMaster")]
        ABServiceRetObject Display_DepartmentMaster(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Uses the same three-key body as the other SaveUpdate_ masters; only the type nested
        /// under "info" differs.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_RequestSubCategoryMaster")]
        ABServiceRetObject SaveUpdate_RequestSubCategoryMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENRequestSubCategoryMasterInfo info);

        /// <summary>
        /// Uses the same master_type and id body as every Display_ master read. For example, id 9
        /// is sent as "id": 9.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_RequestSubCategoryMaster")]
        ABServiceRetObject Display_RequestSubCategoryMaster(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Follows the shared save shape; the nested object must match
        /// ZENDAFENSubDepartmentMasterInfo for deserialization to fill it.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_SubDepartmentMaster")]
        ABServiceRetObject SaveUpdate_SubDepartmentMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSubDepartmentMasterInfo info);

        /// <summary>
        /// Reads one sub-department record; the body keys match those of Display_DepartmentMaster
        /// exactly, so only the URL path tells the two apart.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_SubDepartmentMaster")]
        ABServiceRetObject Display_SubDepartmentMaster(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Follows the master save shape with a ZENDAFENCompanyMasterInfo under "info"; the
        /// selector and flag keys are spelled as in every other master save.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_CompanyMaster")]
        ABServiceRetObject SaveUpdate_CompanyMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENCompanyMasterInfo info);

        /// <summary>
        /// Takes the same body as the other master reads; the ABServiceRetObject reply arrives
        /// under "Display_CompanyMasterResult".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_CompanyMaster")]
        ABServiceRetObject Display_CompanyMaster(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Follows the shared save shape; only the nested info type ties this path to unit
        /// deliverables.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_UnitDeliverableMaster")]
        ABServiceRetObject SaveUpdate_UnitDeliverableMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUnitDeliverableMasterInfo info);

        /// <summary>
        /// Takes the standard master_type and id body; the reply key is the operation name with
        /// "Result" appended.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_UnitDeliverableMaster")]
        ABServiceRetObject Display_UnitDeliverableMaster(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Follows the master save shape with a ZENDAFENProjectDeliverablesMasterInfo object as the
        /// third key.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_ProjectDeliverablesMaster")]
        ABServiceRetObject SaveUpdate_ProjectDeliverablesMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENProjectDeliverablesMasterInfo info);

        /// <summary>
        /// Reads with the same two keys as every master read, so a client helper that builds that
        /// body can serve all of them.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_ProjectDeliverablesMaster")]
        ABServiceRetObject Display_ProjectDeliverablesMaster(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Follows the shared save shape for physical sites, nesting ZENDAFENSitePhysicalMasterInfo
        /// under "info".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_SitePhysicalMaster")]
        ABServiceRetObject SaveUpdate_SitePhysicalMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSitePhysicalMasterInfo info);

        /// <summary>
        /// Uses the standard master read body; the path string must match the method name letter
        /// for letter.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_SitePhysicalMaster")]
        ABServiceRetObject Display_SitePhysicalMaster(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Follows the master save shape for logical sites; the nested type differs from the
        /// physical-site save above, so the two bodies are not interchangeable.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_SiteLogicalMaster")]
        ABServiceRetObject SaveUpdate_SiteLogicalMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSiteLogicalMasterInfo info);

        /// <summary>
        /// Reads a logical site record using the master_type and id keys.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_SiteLogicalMaster")]
        ABServiceRetObject Display_SiteLogicalMaster(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Follows the shared save shape with ZENDAFENUserMasterInfo under "info".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_UserMaster")]
        ABServiceRetObject SaveUpdate_UserMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUserMasterInfo info);

        /// <summary>
        /// Int32 is the same type as int, so this id key serializes exactly like the int ids of the
        /// other reads.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_UserMaster")]
        ABServiceRetObject Display_UserMaster(ZENDAFENMenuMaster master_type, Int32 id);

        /// <summary>
        /// Follows the master save shape for projects; the flag and selector travel next to the
        /// info object in one body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_ProjectMaster")]
        ABServiceRetObject SaveUpdate_ProjectMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENProjectMasterInfo info);

        /// <summary>
        /// Declared with Int32 like the user read, which gives the same wire form as int.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_ProjectMaster")]
        ABServiceRetObject Display_ProjectMaster(ZENDAFENMenuMaster master_type, Int32 id);

        /// <summary>
        /// Follows the shared save shape with ZENDAFENAssetMasterInfo nested under "info".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_AssetMaster")]
        ABServiceRetObject SaveUpdate_AssetMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENAssetMasterInfo info);

        /// <summary>
        /// Reads an asset master record; its body is the same as Display_AssetSubGroupMaster's, and
        /// only the path differs.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_AssetMaster")]
        ABServiceRetObject Display_AssetMaster(ZENDAFENMenuMaster master_type, Int32 id);

        /// <summary>
        /// Follows the master save shape for warehouses.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_WarehousesMaster")]
        ABServiceRetObject SaveUpdate_WarehousesMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENWarehousesMasterInfo info);

        /// <summary>
        /// Uses the standard master read body with an Int32 id.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_WarehousesMaster")]
        ABServiceRetObject Display_WarehousesMaster(ZENDAFENMenuMaster master_type, Int32 id);

        /// <summary>
        /// Follows the shared save shape with ZENDAFENInventoryItemMasterInfo under "info".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_InventoryItemMaster")]
        ABServiceRetObject SaveUpdate_InventoryItemMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENInventoryItemMasterInfo info);

        /// <summary>
        /// Reads an inventory item master; only the URL path separates it from the inventory
        /// transaction read further down.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_InventoryItemMaster")]
        ABServiceRetObject Display_InventoryItemMaster(ZENDAFENMenuMaster master_type, Int32 id);

        /// <summary>
        /// Follows the master save shape for work order task definitions.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_WorkOrderTaskMaster")]
        ABServiceRetObject SaveUpdate_WorkOrderTaskMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENWorkOrderTaskMasterInfo info);

        /// <summary>
        /// Reads a work order task master record by master_type and id.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_WorkOrderTaskMaster")]
        ABServiceRetObject Display_WorkOrderTaskMaster(ZENDAFENMenuMaster master_type, Int32 id);

        /// <summary>
        /// Follows the shared save shape with ZENDAFENUserDocumentTypeMasterInfo under "info".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_UserDocumentTypeMaster")]
        ABServiceRetObject SaveUpdate_UserDocumentTypeMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUserDocumentTypeMasterInfo info);

        /// <summary>
        /// Uses the standard master read body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_UserDocumentTypeMaster")]
        ABServiceRetObject Display_UserDocumentTypeMaster(ZENDAFENMenuMaster master_type, Int32 id);

        /// <summary>
        /// Follows the master save shape for site time-related data; the nested info type is
        /// specific to this path.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_SiteTimeRelatedMaster")]
        ABServiceRetObject SaveUpdate_SiteTimeRelatedMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSiteTimeRelatedMasterInfo info);

        /// <summary>
        /// Reads with master_type and an Int32 id, which serializes like the int ids elsewhere.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_SiteTimeRelatedMaster")]
        ABServiceRetObject Display_SiteTimeRelatedMaster(ZENDAFENMenuMaster master_type, Int32 id);

        /// <summary>
        /// Follows the shared save shape with ZENDAFENUserDocumentRuleMasterInfo under "info".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_UserDocumentRuleMaster")]
        ABServiceRetObject SaveUpdate_UserDocumentRuleMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUserDocumentRuleMasterInfo info);

        /// <summary>
        /// Uses the standard master read body, and the reply comes under
        /// "Display_UserDocumentRuleMasterResult".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_UserDocumentRuleMaster")]
        ABServiceRetObject Display_UserDocumentRuleMaster(ZENDAFENMenuMaster master_type, Int32 id);

        /// <summary>
        /// Applies the master save shape to requests as well, so request documents take the same
        /// master_type and new_mode keys as master records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_Request")]
        ABServiceRetObject SaveUpdate_Request(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENRequestInfo info);

        /// <summary>
        /// Unlike SaveUpdate_Request, this takes neither master_type nor new_mode; its body holds
        /// only the "info" key carrying a CMRINOCRequestTicketInfo.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_RequestNOCTicket")]
        ABServiceRetObject SaveUpdate_RequestNOCTicket(CMRINOCRequestTicketInfo info);

        /// <summary>
        /// Reads a request with the same two keys used for master reads.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_Request")]
        ABServiceRetObject Display_Request(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Has no parameters, so the wrapped request body is an empty JSON object {}. Nothing in
        /// the signature names a user.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetRequestForUser")]
        ABServiceRetObject GetRequestForUser();

        /// <summary>
        /// Applies the master save shape to work orders, with ZENDAFENWorkOrderInfo under "info".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_WorkOrder")]
        ABServiceRetObject SaveUpdate_WorkOrder(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENWorkOrderInfo info);

        /// <summary>
        /// logical_site_ids is a single string here, unlike the List&lt;int&gt; of site ids in
        /// AddSiteToFLMTemplate. scheduled_date and due_date are also plain strings, so their
        /// format is not enforced by serialization.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "CreateFLMWorkOrder")]
        ABServiceRetObject CreateFLMWorkOrder(string logical_site_ids, int template_id, string scheduled_date, string due_date);

        /// <summary>
        /// Reads a work order with the master_type and id keys.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_WorkOrder")]
        ABServiceRetObject Display_WorkOrder(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// The document sub-reads use the keys "vtype" and "vid" instead of "master_type" and "id",
        /// so clients must send those names.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_DocumentTask")]
        ABServiceRetObject Display_DocumentTask(ZENDAFENMenuMaster vtype, int vid);

        /// <summary>
        /// item_type is declared int here, while SaveUpdate_DocumentSTC declares ZENDAFENItemType.
        /// The two keys share a name but not a declared type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_DocumentSTC")]
        ABServiceRetObject Display_DocumentSTC(ZENDAFENMenuMaster vtype, int vid, int item_type);

        /// <summary>
        /// Uses the vtype and vid body shared by the other Display_Document reads.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_DocumentAsset")]
        ABServiceRetObject Display_DocumentAsset(ZENDAFENMenuMaster vtype, int vid);

        /// <summary>
        /// Same vtype and vid body as the neighbouring document reads; only the path selects the
        /// user list.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_DocumentUser")]
        ABServiceRetObject Display_DocumentUser(ZENDAFENMenuMaster vtype, int vid);

        /// <summary>
        /// Reads notes through the vtype and vid keys; the matching save below adds an info_list
        /// array.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_DocumentNotes")]
        ABServiceRetObject Display_DocumentNotes(ZENDAFENMenuMaster vtype, int vid);

        /// <summary>
        /// Takes only "workorder_id". Example body: {"workorder_id": 101}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Get_UserForWorkOrder")]
        ABServiceRetObject Get_UserForWorkOrder(int workorder_id);

        /// <summary>
        /// Sends workorder_id and template_name together; template_name is a free string with no
        /// length or format set by the contract.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "WorkOrderSaveAsTemplate")]
        ABServiceRetObject WorkOrderSaveAsTemplate(int workorder_id, string template_name);

        /// <summary>
        /// info_list is a JSON array of ZENDAFENDocumentNotes. The whole list for one vtype and vid
        /// pair is posted in one call, and an empty array [] is still a well-formed value.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_DocumentNotes")]
        ABServiceRetObject SaveUpdate_DocumentNotes(ZENDAFENMenuMaster vtype, int vid, List<ZENDAFENDocumentNotes> info_list);

        /// <summary>
        /// The path is exactly "Delet_DocumentAttachment", matching the method name as spelled, so
        /// a client must post to that string; it takes one int, attachment_id.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Delet_DocumentAttachment")]
        ABServiceRetObject Delet_DocumentAttachment(int attachment_id);

        /// <summary>
        /// Posts a JSON array of ZENDAFENDocumentUser for one vtype and vid, mirroring the notes
        /// save shape.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_DocumentUser")]
        ABServiceRetObject SaveUpdate_DocumentUser(ZENDAFENMenuMaster vtype, int vid, List<ZENDAFENDocumentUser> info_list);

        /// <summary>
        /// Posts a JSON array of ZENDAFENDocumentTask for one document, using the same vtype and
        /// vid keys as its read.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_DocumentTask")]
        ABServiceRetObject SaveUpdate_DocumentTask(ZENDAFENMenuMaster vtype, int vid, List<ZENDAFENDocumentTask> info_list);

        /// <summary>
        /// Adds item_type between vid and info_list. The four keys are "vtype", "vid", "item_type"
        /// and "info_list".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_DocumentSTC")]
        ABServiceRetObject SaveUpdate_DocumentSTC(ZENDAFENMenuMaster vtype, int vid, ZENDAFENItemType item_type, List<ZENDAFENDocumentSTC> info_list);

        /// <summary>
        /// Takes a List&lt;ZENDAFENDocumentSTC&gt; like the STC save above but has no item_type
        /// key, so the same element type serves both paths.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_DocumentAsset")]
        ABServiceRetObject SaveUpdate_DocumentAsset(ZENDAFENMenuMaster vtype, int vid, List<ZENDAFENDocumentSTC> info_list);

        /// <summary>
        /// Applies the master save shape to asset transactions.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_AssetTransaction")]
        ABServiceRetObject SaveUpdate_AssetTransaction(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENAssetTransactionInfo info);

        /// <summary>
        /// Reads an asset transaction by master_type and id.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_AssetTransaction")]
        ABServiceRetObject Display_AssetTransaction(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Applies the master save shape to inventory item transactions, nesting
        /// ZENDAFENInventoryItemTransactionInfo under "info".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_InventoryItemTransaction")]
        ABServiceRetObject SaveUpdate_InventoryItemTransaction(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENInventoryItemTransactionInfo info);

        /// <summary>
        /// Reads an inventory item transaction with the standard two keys.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_InventoryItemTransaction")]
        ABServiceRetObject Display_InventoryItemTransaction(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Takes one string key, "login_id". Example body: {"login_id": "u1"}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetOTPForUser")]
        ABServiceRetObject GetOTPForUser(string login_id);

        /// <summary>
        /// Both values travel as strings under "login_id" and "new_password" in one wrapped object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdatePassword")]
        ABServiceRetObject UpdatePassword(string login_id, string new_password);

        /// <summary>
        /// The key is "VType" with capitals, because wrapper keys copy parameter names exactly; a
        /// lowercase "vtype" key would not bind to this parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetNewVoucherNumber")]
        ABServiceRetObject GetNewVoucherNumber(ZENDAFENMenuMaster VType);

        /// <summary>
        /// update_type is a plain int rather than a named type, so any integer the client sends
        /// reaches the service unchanged.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateUserStatus")]
        ABServiceRetObject UpdateUserStatus(int update_type, ZENDAFENUserStatusForWO info);

        /// <summary>
        /// Takes a single "user_id" int.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "DisplayUserStatus")]
        ABServiceRetObject DisplayUserStatus(int user_id);

        /// <summary>
        /// Mirrors Update_SurveyStatus key for key, except that the first key is "workorder_id" and
        /// status is an IDName object instead of ZENDAFENSurveyStatus.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateWorkorderStatus")]
        ABServiceRetObject UpdateWorkorderStatus(int workorder_id, IDName status, ZENDAFENClosureType closure_type, List<string> snag_description_list, string time_stamp, int status_id, string status_remark);

        /// <summary>
        /// assistance_required is an int, not a bool. Example body: {"user_id": 4,
        /// "assistance_required": 1}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateUserAssistanceStatus")]
        ABServiceRetObject UpdateUserAssistanceStatus(int user_id, int assistance_required);

        /// <summary>
        /// Like Update_SnagStatus, the whole change is one input object under "info".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateRequestStatus")]
        ABServiceRetObject UpdateRequestStatus(ZENDAFENUpdateRequestStatusInput info);

        /// <summary>
        /// Ten keys in one body. resp_reading takes a JSON number such as 12.5, completed must be
        /// JSON true or false, and completed_datetime is text with no format enforced by
        /// serialization.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "UpdateDocumentTaskStatus")]
        ABServiceRetObject UpdateDocumentTaskStatus(int vid, ZENDAFENMenuMaster vtype, string task_instruction, ZENDAFENWorkOrderTaskType resp_type, string resp_selection, string resp_text, double resp_reading, bool completed, string completed_datetime, string task_comment);

        /// <summary>
        /// status is a plain int, so the filter value is whatever integer the client posts.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "List_WorkOrder")]
        ABServiceRetObject List_WorkOrder(int status);

        /// <summary>
        /// Takes a single "request_id" int.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "List_WorkOrderForRequest")]
        ABServiceRetObject List_WorkOrderForRequest(int request_id);

        /// <summary>
        /// Takes a single "template_id" int.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "List_FLMTemplate")]
        ABServiceRetObject List_FLMTemplate(int template_id);

        /// <summary>
        /// Takes an int status filter, the same shape as List_WorkOrder.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "List_Request")]
        ABServiceRetObject List_Request(int status);

        /// <summary>
        /// Has no parameters, so the body is {}; it pairs with GetRequestForUser in shape.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Get_WorkOrderForUser")]
        ABServiceRetObject Get_WorkOrderForUser();

        /// <summary>
        /// Takes one "logical_site_id" int; the site-scoped reads below use the same key, so one
        /// body fits each of them.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Get_WorkOrderForSite")]
        ABServiceRetObject Get_WorkOrderForSite(int logical_site_id);

        /// <summary>
        /// Same single-key body as Get_WorkOrderForSite.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Get_SiteDetail")]
        ABServiceRetObject Get_SiteDetail(int logical_site_id);

        /// <summary>
        /// Same "logical_site_id" body as the other site reads.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Get_AssetForSite")]
        ABServiceRetObject Get_AssetForSite(int logical_site_id);

        /// <summary>
        /// Takes one key, "notification_type", of type ZENDAFENNotificationType.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetNotification")]
        ABServiceRetObject GetNotification(ZENDAFENNotificationType notification_type);

        /// <summary>
        /// Uses the same single "logical_site_id" key as the other site reads.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Get_SiteHistoryDetail")]
        ABServiceRetObject Get_SiteHistoryDetail(int logical_site_id);

        /// <summary>
        /// Parameterless; the request body is an empty JSON object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetAutoText")]
        ABServiceRetObject GetAutoText();

        /// <summary>
        /// Both coordinates are doubles, sent as JSON numbers under "longitude" and "latitude".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetUserSelectionList")]
        ABServiceRetObject GetUserSelectionList(double longitude, double latitude);

        /// <summary>
        /// Parameterless; post {} to receive the reply under "GetSiteSelectionList" plus "Result".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetSiteSelectionList")]
        ABServiceRetObject GetSiteSelectionList();

        /// <summary>
        /// workorder_list is a JSON array of ints, e.g. {"workorder_list": [101, 102]}. An empty
        /// array is well formed.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Delete_MultiWorkOrder")]
        ABServiceRetObject Delete_MultiWorkOrder(List<int> workorder_list);

        /// <summary>
        /// Two independent int arrays, "user_list" and "workorder_list". The contract does not
        /// require them to have the same length.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "AssignedUserTo_MultiWorkOrder")]
        ABServiceRetObject AssignedUserTo_MultiWorkOrder(List<int> user_list, List<int> workorder_list);

        /// <summary>
        /// A list of work order ids plus one ZENDAFENUpdateMultiWorkOrderInfo object, so a single
        /// info object is posted for the whole list.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Update_MultiWorkOrder")]
        ABServiceRetObject Update_MultiWorkOrder(List<int> workorder_list, ZENDAFENUpdateMultiWorkOrderInfo info);

        /// <summary>
        /// udf_list is an array of CMRIUDFConfigInfo keyed by one master_type, so the list for a
        /// type is sent in a single request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Save_UDF_Configuration")]
        ABServiceRetObject Save_UDF_Configuration(ZENDAFENMenuMaster master_type, List<CMRIUDFConfigInfo> udf_list);

        /// <summary>
        /// Takes only "master_type", the counterpart key to the UDF save above.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_UDF_Configuration")]
        ABServiceRetObject Display_UDF_Configuration(ZENDAFENMenuMaster master_type);

        /// <summary>
        /// voucher_ids is one string rather than an array, and copies is an int, for example
        /// {"copies": 2}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetDocumentPrint")]
        ABServiceRetObject GetDocumentPrint(ZENDAFENPrintType print_type, string voucher_ids, int copies);

        /// <summary>
        /// The keys are PascalCase here, "TempOrderID" and "LogicalSiteIDList", unlike most other
        /// operations, and must be sent with exactly that casing.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "AddSiteToFLMTemplate")]
        ABServiceRetObject AddSiteToFLMTemplate(int TempOrderID, List<int> LogicalSiteIDList);

        /// <summary>
        /// Takes the same two keys and types as AddSiteToFLMTemplate, so an identical JSON body can
        /// be posted to either path.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "RemoveSiteToFLMTemplate")]
        ABServiceRetObject RemoveSiteToFLMTemplate(int TempOrderID, List<int> LogicalSiteIDList);

        /// <summary>
        /// from_date and to_date are strings and department_id an int, all in one wrapped body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetWorkOrderDashboardCount")]
        ABServiceRetObject GetWorkOrderDashboardCount(string from_date, string to_date, int department_id);

        /// <summary>
        /// Parameterless; the request body is {}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetWorkOrderDashboard")]
        ABServiceRetObject GetWorkOrderDashboard();

        /// <summary>
        /// Parameterless like GetWorkOrderDashboard, but bound to its own path and reply key.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetWorkOrderDashboardMobile")]
        ABServiceRetObject GetWorkOrderDashboardMobile();

        /// <summary>
        /// Uses the PascalCase key "DashboardType" beside the lowercase "from_date" and "to_date";
        /// the casing must match exactly.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetRequestDashboard")]
        ABServiceRetObject GetRequestDashboard(ZENDAFENRequestDashboardType DashboardType, string from_date, string to_date);

        /// <summary>
        /// Unlike most saves, there is no master_type key, only "new_mode" and "info".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Save_Survey_Configuration")]
        ABServiceRetObject Save_Survey_Configuration(bool new_mode, ZENDAFENSurveyConfigInfo info);

        /// <summary>
        /// Takes one "id" int, with no selector.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_Survey_Configuration")]
        ABServiceRetObject Display_Survey_Configuration(int id);

        /// <summary>
        /// Applies the master save shape to user documents.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_UserDocument")]
        ABServiceRetObject SaveUpdate_UserDocument(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUserDocumentInfo info);

        /// <summary>
        /// Reads a user document with master_type and id.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_UserDocument")]
        ABServiceRetObject Display_UserDocument(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// The attachment travels as one object under "info"; the operation takes no separate
        /// document keys.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_DocumentAttachment")]
        ABServiceRetObject SaveUpdate_DocumentAttachment(ZENDAFENDocumentAttachmentInfo info);

        /// <summary>
        /// Keys are "document_type" and "document_id", not vtype/vid or master_type/id.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "List_DocumentAttachment")]
        ABServiceRetObject List_DocumentAttachment(ZENDAFENMenuMaster document_type, int document_id);

        /// <summary>
        /// Sends one ZENDAFENGeneralConfigInfo under "info", with no selector or mode flag.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Save_GeneralConfiguration")]
        ABServiceRetObject Save_GeneralConfiguration(ZENDAFENGeneralConfigInfo info);

        /// <summary>
        /// Parameterless counterpart of Save_GeneralConfiguration; post {}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_GeneralConfiguration")]
        ABServiceRetObject Display_GeneralConfiguration();

        /// <summary>
        /// Search criteria arrive as one ZENDAFENSearchSiteInput object under "input".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SearchSiteDetail")]
        ABServiceRetObject SearchSiteDetail(ZENDAFENSearchSiteInput input);

        /// <summary>
        /// Takes one string key, "query".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Get_Data")]
        ABServiceRetObject Get_Data(string query);

        /// <summary>
        /// Combines master_type with vid and an info_list array of ZENDAFENSurveyTransactionInfo,
        /// mixing the key names of the master and document patterns.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_SurveyTransaction")]
        ABServiceRetObject SaveUpdate_SurveyTransaction(ZENDAFENMenuMaster master_type, int vid, List<ZENDAFENSurveyTransactionInfo> info_list);

        /// <summary>
        /// Reads a survey transaction with master_type and id.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_SurveyTransaction")]
        ABServiceRetObject Display_SurveyTransaction(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Takes an int status filter, like the other List_ operations.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "List_SurveyTransaction")]
        ABServiceRetObject List_SurveyTransaction(int status);

        /// <summary>
        /// Takes a single "user_id" int.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "List_SurveyTransactionForUser")]
        ABServiceRetObject List_SurveyTransactionForUser(int user_id);

        /// <summary>
        /// Sends one ZENDAFENSurveyValues object under "info".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_SurveyValues")]
        ABServiceRetObject SaveUpdate_SurveyValues(ZENDAFENSurveyValues info);

        /// <summary>
        /// Keys are "document_type", "document_id" and "survey_template_id"; all three sit in one
        /// wrapped object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_SurveyValues")]
        ABServiceRetObject Display_SurveyValues(ZENDAFENMenuMaster document_type, int document_id, int survey_template_id);

        /// <summary>
        /// attachment_ids is a single string and with_water_mark a JSON boolean, e.g.
        /// {"attachment_ids": "5", "with_water_mark": false}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Download_Attachment")]
        ABServiceRetObject Download_Attachment(string attachment_ids, bool with_water_mark);

        /// <summary>
        /// Takes an int status filter, the same shape as List_Request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "List_Snag")]
        ABServiceRetObject List_Snag(int status);

        /// <summary>
        /// Parameterless; the request body is {}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetSnagListForUser")]
        ABServiceRetObject GetSnagListForUser();

        /// <summary>
        /// Both login_id and password are sent as strings in one wrapped object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "LoginUser")]
        ABServiceRetObject LoginUser(string login_id, string password);

        /// <summary>
        /// Takes only "login_id".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "LogoutUser")]
        ABServiceRetObject LogoutUser(string login_id);

        /// <summary>
        /// Uses the same master_type and id body as the Display_ reads, so one body built for a
        /// read fits this path too.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Delete_Master")]
        ABServiceRetObject Delete_Master(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// The selector is a ZENDAFENMasterListType under "list_type", not a ZENDAFENMenuMaster,
        /// and the int key is "new_id".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "ShortList_Master")]
        ABServiceRetObject ShortList_Master(ZENDAFENMasterListType list_type, int new_id);

        /// <summary>
        /// Uses master_type like the other masters, but the int key is "new_id" rather than "id".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "List_Master")]
        ABServiceRetObject List_Master(ZENDAFENMenuMaster master_type, int new_id);

        /// <summary>
        /// Applies the master save shape with a ZENDAFENCommonMasterInfo object under "info".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_CommonMaster")]
        ABServiceRetObject SaveUpdate_CommonMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENCommonMasterInfo info);

        /// <summary>
        /// Reads a common master record with master_type and id.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_CommonMaster")]
        ABServiceRetObject Display_CommonMaster(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Follows the master save shape for request priorities.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_RequestPriorityMaster")]
        ABServiceRetObject SaveUpdate_RequestPriorityMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENRequestPriorityMasterInfo info);

        /// <summary>
        /// Uses the standard master read body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_RequestPriorityMaster")]
        ABServiceRetObject Display_RequestPriorityMaster(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Follows the master save shape for snag priorities; its body is distinct from the request
        /// priority save above only by the nested info type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_SnagPriorityMaster")]
        ABServiceRetObject SaveUpdate_SnagPriorityMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSnagPriorityMasterInfo info);

        /// <summary>
        /// Uses the standard master read body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_SnagPriorityMaster")]
        ABServiceRetObject Display_SnagPriorityMaster(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Follows the master save shape for asset subgroups.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_AssetSubGroupMaster")]
        ABServiceRetObject SaveUpdate_AssetSubGroupMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENAssetSubGroupMasterInfo info);

        /// <summary>
        /// Uses the standard master read body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_AssetSubGroupMaster")]
        ABServiceRetObject Display_AssetSubGroupMaster(ZENDAFENMenuMaster master_type, int id);

        /// <summary>
        /// Follows the master save shape with ZENDAFENCountryMasterInfo under "info".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_CountryMaster")]
        ABServiceRetObject SaveUpdate_CountryMaster(ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENCountryMasterInfo info);

        /// <summary>
        /// Uses the standard master read body; the reply arrives under
        /// "Display_CountryMasterResult".
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Display_CountryMaster")]
        ABServiceRetObject Display_CountryMaster(ZENDAFENMenuMaster master_type, int id);
    }
}
