/*
 * Declares the data contracts a web service exchanges for master records (projects, assets,
 * warehouses, inventory items, work-order tasks, user-document types and rules, site time items),
 * for transactions (surveys, asset and inventory item records, user documents), and for attachment
 * and site-search payloads. Each DataMember field is serialized under its own field name, so
 * renaming one, even an odd one such as IMI__Supplier or Assetist, changes the wire format.
 * Classes declaring ICMRIAPIClasses pair a constructor that fills reference fields, a
 * SetDefaultValuesAndCleanData that refills them when null, and IsValid, whose only check anywhere
 * is a non-blank name.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Web;
using System.Data.Odbc;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace ZENDAFEN
{
    /// <summary>
    /// Project master record. Business_Category, company and owner are IDName references that both
    /// the constructor and SetDefaultValuesAndCleanData keep non-null, so code reading their
    /// members does not first need a null test.
    /// </summary>
    [DataContract]
    public class ZENDAFENProjectMasterInfo : ICMRIAPIClasses
    {
        [DataMember]
        public int id;
        [DataMember]
        public string Name;
        [DataMember]
        public IDName Business_Category;
        [DataMember]
        public IDName company;
        /// <summary>
        /// Start and end dates travel as plain strings; this class neither parses them nor compares
        /// them, so any format or ordering rule has to be applied by whoever consumes them.
        /// </summary>
        [DataMember]
        public string Project_Start_Date;
        [DataMember]
        public string Project_End_Date;
        /// <summary>
        /// A bool member left out of the payload keeps its default of false, so an omitted inactive
        /// flag yields an active project.
        /// </summary>
        [DataMember]
        public bool inactive;
        [DataMember]
        public bool strict_wo_list;
        [DataMember]
        public IDName owner;
        /// <summary>
        /// Replaces each null IDName with an empty one and leaves set values alone. This is needed
        /// because a payload may carry explicit nulls, and DataContractSerializer creates objects
        /// without running their constructor, so the constructor's defaults cannot be counted on
        /// after deserialization.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (company == null) { company = new IDName(); }
            if (Business_Category == null) { Business_Category = new IDName(); }
            if (owner == null) { owner = new IDName(); }
        }
        /// <summary>
        /// Starts every IDName reference as an empty instance so a freshly built object never
        /// exposes null for them.
        /// </summary>
        public ZENDAFENProjectMasterInfo()
        {
            this.company = new IDName();
            this.Business_Category = new IDName();
            this.owner = new IDName();
        }
        /// <summary>
        /// String.IsNullOrWhiteSpace rejects null, "" and whitespace-only values alike: a Name of "
        /// " returns InvalidData with the message "Name cannot be left blank", while "A" returns Ok
        /// with an empty message.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            if (String.IsNullOrWhiteSpace(this.Name)) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank"); }

            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }


    /// <summary>
    /// Asset master record. Country, type, group, sub-group and manufacturer are IDName references,
    /// while supplier, model number and part number are free text; udf holds a CMRIUDFInfo that is
    /// kept non-null in the same way as the IDName fields.
    /// </summary>
    [DataContract]
    public class ZENDAFENAssetMasterInfo : ICMRIAPIClasses
    {
        [DataMember]
        public int id;

        [DataMember]
        public IDName Country;
        [DataMember]
        public IDName Asset_Type;
        [DataMember]
        public string name;
        [DataMember]
        public IDName Asset_Group;
        [DataMember]
        public IDName Asset_SubGroup;
        [DataMember]
        public IDName Asset_Manufacturer;
        [DataMember]
        public string Asset_Supplier;
        [DataMember]
        public string Asset_Model_Number;
        [DataMember]
        public string Asset_Part_Number;
        [DataMember]
        public CMRIUDFInfo udf;


        public ZENDAFENAssetMasterInfo()
        {
            this.Country = new IDName();
            this.Asset_Type = new IDName();
            this.udf = new CMRIUDFInfo();
            this.Asset_Group = new IDName();
            this.Asset_SubGroup = new IDName();
            this.Asset_Manufacturer = new IDName();
        }
        /// <summary>
        /// Refills the five IDName references and udf with empty objects when deserialization left
        /// them null; fields that already hold a value are kept as they are.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (Country == null) { Country = new IDName(); }
            if (Asset_Type == null) { Asset_Type = new IDName(); }
            if (Asset_Group == null) { Asset_Group = new IDName(); }
            if (Asset_SubGroup == null) { Asset_SubGroup = new IDName(); }
            if (Asset_Manufacturer == null) { Asset_Manufacturer = new IDName(); }
            if (udf == null) { udf = new CMRIUDFInfo(); }
        }

        /// <summary>
        /// Same blank check as the project master, but applied to the lowercase name field; a
        /// whitespace-only name gives InvalidData.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            if (String.IsNullOrWhiteSpace(this.name)) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank"); }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }


    //this is for single site survey data saving
    [DataContract]
    public class ZENDAFENSurveyValuesAttachment
    {
        /// <summary>
        /// An attachment entry carries a url plus optional content, either as raw bytes or as a
        /// base64 string. This class enforces neither one nor both, so a reader must check which of
        /// the three is filled.
        /// </summary>
        [DataMember]
        public string url;
        [DataMember(IsRequired = false)]
        public byte[] attachment;
        [DataMember(IsRequired = false)]
        public string attachment_base64;
    }

    //this is for single site survey data saving
    [DataContract]
    public class ZENDAFENSurveyValues
    {
        /// <summary>
        /// The record is tied to a template by survey_template_id, to its owning document by
        /// document_id with document_type, and to a user by user_id; each is a plain int that reads
        /// 0 when omitted.
        /// </summary>
        [DataMember]
        public int id;
        [DataMember]
        public int survey_template_id;
        [DataMember]
        public int document_id;
        /// <summary>
        /// This pairs with document_id to identify the owning document. The same pairing appears on
        /// ZENDAFENDocumentAttachmentInfo.
        /// </summary>
        [DataMember]
        public ZENDAFENMenuMaster document_type;
        [DataMember]
        public int user_id;
        /// <summary>
        /// The survey answers travel as one JSON string that this class keeps as text without
        /// parsing it.
        /// </summary>
        [DataMember]
        public string json_data;
        /// <summary>
        /// No constructor fills this list, so it is null whenever the payload omits it; iterate
        /// only after a null check.
        /// </summary>
        [DataMember]
        public List<ZENDAFENSurveyValuesAttachment> lst_attachment;
    }

    /// <summary>
    /// Survey job record. It keeps a chain of timestamps as strings from creation through closure,
    /// a ZENDAFENSurveyStatus, and optional cancellation, rejection, pending and completion
    /// details, each pairing an IDName reason or code with a free-text remark.
    /// </summary>
    [DataContract]
    public class ZENDAFENSurveyTransactionInfo : ICMRIAPIClasses
    {
        [DataMember]
        public int id;
        /// <summary>
        /// logical_site_ids carries site ids as a single string next to the single logical_site
        /// reference; this class defines no splitting or format for it.
        /// </summary>
        [DataMember]
        public string logical_site_ids;
        [DataMember]
        public IDName logical_site;
        [DataMember]
        public IDName user;
        [DataMember]
        public IDName survey_template;
        [DataMember]
        public string date_created;
        [DataMember]
        public string date_scheduled;
        [DataMember]
        public string date_due;
        [DataMember]
        public string date_started;
        [DataMember(IsRequired = false)]
        public string date_assigned;
        [DataMember(IsRequired = false)]
        public string date_rejected;
        [DataMember(IsRequired = false)]
        public string date_arrived;
        [DataMember]
        public string date_closed;
        [DataMember]
        public ZENDAFENSurveyStatus status;
        [DataMember(IsRequired = false)]
        public ZENDAFENClosureType closure_type;
        [DataMember(IsRequired = false)]
        public List<string> snag_description_list;     //do no send to server with create only this will be generated at server end
        [DataMember(IsRequired = false)]
        public IDName cancellation_reason;
        [DataMember(IsRequired = false)]
        public string cancellation_remark;
        [DataMember(IsRequired = false)]
        public IDName rejection_reason;
        [DataMember(IsRequired = false)]
        public string rejection_remark;
        [DataMember(IsRequired = false)]
        public string pending_remark;
        [DataMember(IsRequired = false)]
        public IDName completion_code;
        [DataMember(IsRequired = false)]
        public string completion_remark;
        /// <summary>
        /// completion_minute is an int, so an omitted value arrives as 0 rather than as absent.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int completion_minute;

        /// <summary>
        /// NoteList and Assetist are not created by the constructor and are null when left out of
        /// the payload.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<ZENDAFENDocumentNotes> NoteList;

        [DataMember(IsRequired = false)]
        public List<ZENDAFENDocumentSTC> Assetist;

        [DataMember(IsRequired = false)]
        public ZENDAFENCountInfo count_info;

        [DataMember(IsRequired = false)]
        public ZENDAFENApprovalInfo approval_info;

        /// <summary>
        /// Creates count_info and approval_info along with the six IDName references, so a locally
        /// built survey has every nested object in place.
        /// </summary>
        public ZENDAFENSurveyTransactionInfo()
        {
            this.count_info = new ZENDAFENCountInfo();
            this.logical_site = new IDName();
            this.user = new IDName();
            this.survey_template = new IDName();
            this.cancellation_reason = new IDName();
            this.rejection_reason = new IDName();
            this.completion_code = new IDName();
            this.approval_info = new ZENDAFENApprovalInfo();
        }
        /// <summary>
        /// Refills only the six IDName references; count_info and approval_info are left as
        /// received and may be null after this call on a deserialized object.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (logical_site == null) { logical_site = new IDName(); }
            if (user == null) { user = new IDName(); }
            if (survey_template == null) { survey_template = new IDName(); }
            if (cancellation_reason == null) { cancellation_reason = new IDName(); }
            if (rejection_reason == null) { rejection_reason = new IDName(); }
            if (completion_code == null) { completion_code = new IDName(); }
        }
        /// <summary>
        /// Performs no checks and returns Ok with an empty message for every input.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }

    /// <summary>
    /// Attachment bound to a document through document_id plus document_type. file_name, the MIME
    /// type and url_extention describe the file, and its content travels either as bytes or as
    /// base64.
    /// </summary>
    [DataContract]
    public class ZENDAFENDocumentAttachmentInfo
    {
        /// <summary>
        /// id is optional in the contract, so an attachment can be sent without one and then reads
        /// 0.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int id;
        [DataMember]
        public int document_id;
        [DataMember]
        public ZENDAFENMenuMaster document_type;
        [DataMember]
        public string description;
        [DataMember]
        public string file_name;
        [DataMember]
        public string type;     //The MIME Type.
        [DataMember]
        public string url_extention;
        [DataMember(IsRequired = false)]
        public byte[] attachment;
        [DataMember(IsRequired = false)]
        public string attachment_base64;
    }

    /// <summary>
    /// Site search criteria made of five free-text fields. No constructor or defaults exist, so any
    /// field the caller leaves out is null.
    /// </summary>
    [DataContract]
    public class ZENDAFENSearchSiteInput
    {
        [DataMember]
        public string site_owner;
        [DataMember]
        public string physical_site;
        [DataMember]
        public string building;
        [DataMember]
        public string address;
        [DataMember]
        public string sub_area;
    }

    //for user document like Dosh, Ost etc
    [DataContract]
    public class ZENDAFENUserDocumentInfo : ICMRIAPIClasses
    {
        /// <summary>
        /// User document record. Its issue and expiry dates are strings, and attachment is a string
        /// rather than bytes, unlike the attachment classes above.
        /// </summary>
        [DataMember]
        public int id;
        [DataMember]
        public IDName user;
        [DataMember]
        public IDName document_type;
        [DataMember]
        public string date_issued;
        [DataMember]
        public string date_expiry;
        [DataMember]
        public string issuing_authority;
        [DataMember]
        public string attachment;

        public ZENDAFENUserDocumentInfo()
        {
            this.user = new IDName();
            this.document_type = new IDName();
        }
        public void SetDefaultValuesAndCleanData()
        {
            if (user == null) { user = new IDName(); }
            if (document_type == null) { document_type = new IDName(); }
        }
        /// <summary>
        /// Performs no checks and returns Ok for every input.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }

    [DataContract]
    public class ZENDAFENAssetTransactionInfo : ICMRIAPIClasses
    {
        /// <summary>
        /// Asset record placed at a logical site. It references its asset_master and its
        /// manufacturer, group and sub-group through five IDName fields, all of which are kept
        /// non-null together with udf.
        /// </summary>
        [DataMember]
        public int id;
        [DataMember]
        public IDName site_logical;
        [DataMember]
        public IDName manufacturer;
        [DataMember]
        public IDName group;
        [DataMember]
        public IDName sub_group;
        [DataMember]
        public IDName asset_master;
        /// <summary>
        /// The quantity is carried as a string, so no numeric range or parsing is enforced here.
        /// </summary>
        [DataMember]
        public string Assets_Quantity;
        [DataMember]
        public CMRIUDFInfo udf;
        [DataMember]
        public string Serial_Number;
        [DataMember]
        public string Label;
        [DataMember]
        public string Modified_Date;
        [DataMember]
        public string Custom_Spec;
        [DataMember]
        public string Custom_Parameters;

        public ZENDAFENAssetTransactionInfo()
        {
            this.site_logical = new IDName();
            this.manufacturer = new IDName();
            this.group = new IDName();
            this.sub_group = new IDName();
            this.asset_master = new IDName();
            this.udf = new CMRIUDFInfo();
        }
        public void SetDefaultValuesAndCleanData()
        {
            if (site_logical == null) { site_logical = new IDName(); }
            if (manufacturer == null) { manufacturer = new IDName(); }
            if (group == null) { group = new IDName(); }
            if (sub_group == null) { sub_group = new IDName(); }
            if (asset_master == null) { asset_master = new IDName(); }
            if (udf == null) { udf = new CMRIUDFInfo(); }
        }
        /// <summary>
        /// Performs no checks and returns Ok for every input.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }

    /// <summary>
    /// Warehouse master record. It holds only strings, numbers and a flag and no reference fields,
    /// so its SetDefaultValuesAndCleanData has nothing to refill.
    /// </summary>
    [DataContract]
    public class ZENDAFENWarehousesMasterInfo : ICMRIAPIClasses
    {
        [DataMember]
        public int id;
        [DataMember]
        public string name;
        [DataMember]
        public string Inv_Warehouse_Address;
        [DataMember]
        public bool inactive;
        /// <summary>
        /// Latitude and longitude are doubles, so a warehouse sent without coordinates reads 0,0
        /// rather than missing.
        /// </summary>
        [DataMember]
        public double Inv_WH_Latitude;
        [DataMember]
        public double Inv_WH_Longitude;
        [DataMember]
        public string Inv_WH_Type;
        [DataMember]
        public string Vendor_Name;
        [DataMember]
        public string Booking_Type;
        [DataMember]
        public string Fleet_no;
        [DataMember]
        public string Customer;
        [DataMember]
        public string Project;
        [DataMember]
        public string Area;
        [DataMember]
        public string Department;
        [DataMember]
        public string Vehicle_Make;
        [DataMember]
        public string Vehicle_Model;
        [DataMember]
        public string Vehicle_Colour;
        [DataMember]
        public string Vehicle_Description;
        [DataMember]
        public string Vehicle_Type;
        [DataMember]
        public string Contract_Start_Date;

        public void SetDefaultValuesAndCleanData()
        {
        }
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            if (String.IsNullOrWhiteSpace(this.name)) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank"); }

            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }


    /// <summary>
    /// Inventory item master record. Country, type, category and manufacturer are IDName references
    /// kept non-null; scope, applicability and codes are free text.
    /// </summary>
    [DataContract]
    public class ZENDAFENInventoryItemMasterInfo : ICMRIAPIClasses
    {
        [DataMember]
        public int id;
        [DataMember]
        public string name;
        [DataMember]
        public string IMM_ERP_Code;
        [DataMember]
        public IDName IMM_Country;
        [DataMember]
        public IDName IMM_Type;
        [DataMember]
        public IDName IMM_Category;
        [DataMember]
        public string IMM_Scope;
        [DataMember]
        public IDName IMM_Manufacturer;
        [DataMember]
        public string IMM_Model_Number;
        [DataMember]
        public string IMM_Part_Number;
        [DataMember]
        public string IMM_Applicability;
        /// <summary>
        /// A minimum stock level left out of the payload reads 0.
        /// </summary>
        [DataMember]
        public double IMM_Minimum_Stock_Level;
        [DataMember]
        public bool inactive;
        public ZENDAFENInventoryItemMasterInfo()
        {
            this.IMM_Country = new IDName();
            this.IMM_Type = new IDName();
            this.IMM_Category = new IDName();
            this.IMM_Manufacturer = new IDName();
        }
        public void SetDefaultValuesAndCleanData()
        {
            if (IMM_Country == null) { IMM_Country = new IDName(); }
            if (IMM_Type == null) { IMM_Type = new IDName(); }
            if (IMM_Category == null) { IMM_Category = new IDName(); }
            if (IMM_Manufacturer == null) { IMM_Manufacturer = new IDName(); }
        }

        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            if (String.IsNullOrWhiteSpace(this.name)) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank"); }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }


    /// <summary>
    /// Inventory item record. It links an item to its owner, warehouse, status, from-status, work
    /// order and activity through seven IDName references, which the constructor and
    /// SetDefaultValuesAndCleanData keep non-null together with udf.
    /// </summary>
    [DataContract]
    public class ZENDAFENInventoryItemTransactionInfo : ICMRIAPIClasses
    {
        [DataMember]
        public int id;
        [DataMember]
        public IDName item;
        [DataMember]
        public string IMI_Serial_No;
        [DataMember]
        public double IMI_Measure_Quantity;
        [DataMember]
        public string IMI_Unit_Of_Measure;
        /// <summary>
        /// The double underscore is part of the serialized member name, so clients must send that
        /// exact key.
        /// </summary>
        [DataMember]
        public string IMI__Supplier;
        [DataMember]
        public IDName IMI_Owner;
        [DataMember]
        public IDName IMI_Warehouse;
        [DataMember]
        public string IMI_Pick_Location;
        [DataMember]
        public IDName IMI_Status;
        [DataMember]
        public string IMI_Transfer_Source;
        [DataMember]
        public string IMI_Datetime;
        [DataMember]
        public IDName IMI_WO;
        [DataMember]
        public IDName IMI_From_Status;
        [DataMember]
        public double IMI_Split_Qty;
        [DataMember]
        public IDName IMI_Activity;
        [DataMember]
        public string IMI_Comment;
        /// <summary>
        /// UserName is optional in the contract and stays null when omitted.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string UserName;
        [DataMember]
        public CMRIUDFInfo udf;
        public ZENDAFENInventoryItemTransactionInfo()
        {
            this.item = new IDName();
            this.IMI_Owner = new IDName();
            this.IMI_Warehouse = new IDName();
            this.IMI_Status = new IDName();
            this.IMI_WO = new IDName();
            this.IMI_From_Status = new IDName();
            this.IMI_Activity = new IDName();
            this.udf = new CMRIUDFInfo();
        }
        public void SetDefaultValuesAndCleanData()
        {
            if (item == null) { item = new IDName(); }
            if (IMI_Owner == null) { IMI_Owner = new IDName(); }
            if (IMI_Warehouse == null) { IMI_Warehouse = new IDName(); }
            if (IMI_Status == null) { IMI_Status = new IDName(); }
            if (IMI_WO == null) { IMI_WO = new IDName(); }
            if (IMI_From_Status == null) { IMI_From_Status = new IDName(); }
            if (IMI_Activity == null) { IMI_Activity = new IDName(); }
            if (udf == null) { udf = new CMRIUDFInfo(); }
        }
        /// <summary>
        /// Performs no checks and returns Ok for every input.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }



    /// <summary>
    /// Work-order task master record with a ZENDAFENWorkorderTaskType, response text and selection
    /// strings, a code, a version string and a meter reading; asset and PD are IDName references
    /// kept non-null.
    /// </summary>
    [DataContract]
    public class ZENDAFENWorkOrderTaskMasterInfo : ICMRIAPIClasses
    {
        [DataMember]
        public int id;
        [DataMember]
        public string name;
        [DataMember]
        public ZENDAFENWorkorderTaskType type;
        [DataMember]
        public string response_text;
        [DataMember]
        public string response_selection;
        [DataMember]
        public string code;
        [DataMember]
        public string version;
        /// <summary>
        /// meter_reading is a double and reads 0 when omitted.
        /// </summary>
        [DataMember]
        public double meter_reading;
        [DataMember]
        public IDName asset;
        [DataMember]
        public IDName PD;
        [DataMember]
        public bool inactive;

        public ZENDAFENWorkOrderTaskMasterInfo()
        {
            this.asset = new IDName();
            this.PD = new IDName();
        }
        public void SetDefaultValuesAndCleanData()
        {
            if (asset == null) { asset = new IDName(); }
            if (PD == null) { PD = new IDName(); }
        }
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            if (String.IsNullOrWhiteSpace(this.name)) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank"); }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }

    /// <summary>
    /// User document type master record. With no reference fields, SetDefaultValuesAndCleanData is
    /// empty; warning_period is an int whose unit this class does not define.
    /// </summary>
    [DataContract]
    public class ZENDAFENUserDocumentTypeMasterInfo : ICMRIAPIClasses
    {
        [DataMember]
        public int id;
        [DataMember]
        public string name;
        [DataMember]
        public int warning_period;
        [DataMember]
        public bool inactive;

        public void SetDefaultValuesAndCleanData()
        {

        }
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            if (String.IsNullOrWhiteSpace(this.name)) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank"); }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }

    /// <summary>
    /// Site time item master record. It ties a name to a Site reference, with the expiry date and
    /// the file attachment both held as strings.
    /// </summary>
    [DataContract]
    public class ZENDAFENSiteTimeRelatedMasterInfo : ICMRIAPIClasses
    {
        [DataMember]
        public int id;
        [DataMember]
        public string name;
        [DataMember]
        public IDName Site;
        [DataMember]
        public string expirydate;
        [DataMember]
        public string fileattachment;      
        [DataMember]
        public bool inactive;

        public ZENDAFENSiteTimeRelatedMasterInfo()
        {          
            this.Site = new IDName();
        }
        public void SetDefaultValuesAndCleanData()
        {          
            if (Site == null) { Site = new IDName(); }
        }
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            if(String.IsNullOrWhiteSpace(this.name)) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank"); }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }

    /// <summary>
    /// User document rule master record. It links department, sub-department, designation and
    /// proficiency, all IDName references kept non-null, plus a free-text function, to a
    /// user_document_type.
    /// </summary>
    [DataContract]
    public class ZENDAFENUserDocumentRuleMasterInfo : ICMRIAPIClasses
    {
        [DataMember]
        public int id;
        [DataMember]
        public string name;
        [DataMember]
        public IDName department;
        [DataMember]
        public IDName sub_department;
        [DataMember]
        public IDName designation;
        [DataMember]
        public string function;
        [DataMember]
        public IDName proficiency;
        [DataMember]
        public IDName user_document_type;
        [DataMember]
        public bool inactive;

        public ZENDAFENUserDocumentRuleMasterInfo()
        {
            this.department = new IDName();
            this.sub_department = new IDName();
            this.designation = new IDName();
            this.proficiency = new IDName();
            this.user_document_type = new IDName();
        }
        public void SetDefaultValuesAndCleanData()
        {
            if(department == null) { department = new IDName(); }
            if(sub_department == null) { sub_department = new IDName(); }
            if(designation == null) { designation = new IDName(); }
            if(proficiency == null) { proficiency = new IDName(); }
            if(user_document_type == null) { user_document_type = new IDName(); }   
        }
        /// <summary>
        /// Same blank-name check as the other master records: null, empty or whitespace-only names
        /// give InvalidData, anything else Ok.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            if (String.IsNullOrWhiteSpace(this.name)) { return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank"); }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }


}
