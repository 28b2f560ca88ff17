/*
 * Defines serializable data contracts for report filters, bulk work order updates, user-defined
 * field settings and values, survey settings, work order and site location details, and lists of
 * auto-text suggestions. The types only hold data. Their behaviour is limited to constructor
 * defaults and ZENDAFENReportFilter.CopyValues. Some constructors create nested objects up front,
 * so callers can assign those objects' members without a null check; list and string members start
 * out null. CopyValues depends on that: it writes through every item of the target and reads
 * through every item of the source, so both filters need all their items present before the call.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Linq.Expressions;
using System.ServiceModel.Activation;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using System.Drawing.Printing;
using System.Data.Objects.SqlClient;
using System.Runtime.Caching;
using StackExchange.Redis;
using Newtonsoft.Json;
using MySql.Data.MySqlClient;

namespace ZENDAFEN
{
    /// <summary>
    /// Holds one ZENDAFENReportFilterItem for each filterable dimension of a report. Every member
    /// is marked IsRequired = false, so a serialized filter may leave any of them out. When the
    /// serializer skips constructors, as DataContractSerializer does, a member left out arrives as
    /// null rather than as an empty item.
    /// </summary>
    [DataContract]
    public class ZENDAFENReportFilter
    {
        /// <summary>
        /// period_from and period_to are two independent items. CopyValues transfers each one
        /// separately, and nothing in this class links one to the other.
        /// </summary>
        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem period_from;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem period_to;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem country;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem department;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem designation;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem sub_department;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem user_status;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem workorder_status;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem site_owner;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem organization;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem site_physical;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem site_logical;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem rejection_code;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem solution_code;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem inventory;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem asset;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem user;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem workorder_category;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem business_category;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem parts;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem tools;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem consumable;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem site_category;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem request_category;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem request_sub_category;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem project;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem request_type;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem request_priority;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem request_severity;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem survey_template;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem request_status;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem document_type;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem snag_status;

        /// <summary>
        /// The cmb_misc and txt_misc members are general-purpose filter slots, two and three of
        /// them. This class gives them no fixed meaning and treats them like every other item.
        /// </summary>
        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem cmb_misc1;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem cmb_misc2;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem txt_misc1;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem txt_misc2;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem txt_misc3;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem closure_type;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem sla;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem survey_status;

        /// <summary>
        /// month and year are ordinary items, separate from the period members, and this class does
        /// not relate them to the period in any way.
        /// </summary>
        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem month;

        [DataMember(IsRequired = false)]
        public ZENDAFENReportFilterItem year;

        /// <summary>
        /// Creates a fresh item for each of the 43 filter members, so a filter built with new never
        /// holds a null item and CopyValues can dereference every member. Assignments follow a
        /// different order than the declarations. A member added to the class needs a line here and
        /// a line in CopyValues; otherwise it stays null and is never transferred.
        /// </summary>
        public ZENDAFENReportFilter()
        {
            this.period_from = new ZENDAFENReportFilterItem();
            this.period_to = new ZENDAFENReportFilterItem();
            this.department = new ZENDAFENReportFilterItem();
            this.designation = new ZENDAFENReportFilterItem();
            this.sub_department = new ZENDAFENReportFilterItem();
            this.site_owner = new ZENDAFENReportFilterItem();
            this.site_category = new ZENDAFENReportFilterItem();
            this.request_category = new ZENDAFENReportFilterItem();
            this.request_sub_category = new ZENDAFENReportFilterItem();
            this.project = new ZENDAFENReportFilterItem();
            this.request_type = new ZENDAFENReportFilterItem();
            this.request_priority = new ZENDAFENReportFilterItem();
            this.request_severity = new ZENDAFENReportFilterItem();
            this.survey_template = new ZENDAFENReportFilterItem();
            this.user_status = new ZENDAFENReportFilterItem();
            this.workorder_status = new ZENDAFENReportFilterItem();
            this.request_status = new ZENDAFENReportFilterItem();
            this.document_type = new ZENDAFENReportFilterItem();
            this.snag_status = new ZENDAFENReportFilterItem();
            this.cmb_misc1 = new ZENDAFENReportFilterItem();
            this.country = new ZENDAFENReportFilterItem();
            this.month = new ZENDAFENReportFilterItem();
            this.year = new ZENDAFENReportFilterItem();
            this.organization = new ZENDAFENReportFilterItem();
            this.site_physical = new ZENDAFENReportFilterItem();
            this.site_logical = new ZENDAFENReportFilterItem();
            this.rejection_code = new ZENDAFENReportFilterItem();
            this.solution_code = new ZENDAFENReportFilterItem();
            this.inventory = new ZENDAFENReportFilterItem();
            this.asset = new ZENDAFENReportFilterItem();
            this.user = new ZENDAFENReportFilterItem();
            this.workorder_category = new ZENDAFENReportFilterItem();
            this.business_category = new ZENDAFENReportFilterItem();
            this.parts = new ZENDAFENReportFilterItem();
            this.tools = new ZENDAFENReportFilterItem();
            this.consumable = new ZENDAFENReportFilterItem();
            this.txt_misc1 = new ZENDAFENReportFilterItem();
            this.txt_misc2 = new ZENDAFENReportFilterItem();
            this.txt_misc3 = new ZENDAFENReportFilterItem();
            this.closure_type = new ZENDAFENReportFilterItem();
            this.sla = new ZENDAFENReportFilterItem();
            this.cmb_misc2 = new ZENDAFENReportFilterItem();
            this.survey_status = new ZENDAFENReportFilterItem();
        }

        /// <summary>
        /// Moves filter selections from CopyFrom by assigning each source item's value into the
        /// matching item this instance already owns. The item objects are not replaced, so this
        /// filter keeps its own 43 item instances, and any other members of an item keep their
        /// earlier contents. A null CopyFrom, or a null item on either side, throws
        /// NullReferenceException partway through. Members assigned before that point stay changed.
        /// </summary>
        public void CopyValues(ZENDAFENReportFilter CopyFrom)
        {
            this.period_from.value = CopyFrom.period_from.value;
            this.period_to.value = CopyFrom.period_to.value;
            this.department.value = CopyFrom.department.value;             
            this.sub_department.value= CopyFrom.sub_department.value;
            this.site_owner.value = CopyFrom.site_owner.value;
            this.site_category.value = CopyFrom.site_category.value;
            this.request_category.value = CopyFrom.request_category.value;
            this.request_sub_category.value = CopyFrom.request_sub_category.value;
            this.project.value = CopyFrom.project.value;
            this.request_type.value = CopyFrom.request_type.value;
            this.request_priority.value = CopyFrom.request_priority.value;
            this.request_severity.value = CopyFrom.request_severity.value;
            this.survey_template.value = CopyFrom.survey_template.value;
            // designation is copied here rather than next to department. Each assignment touches a
            // different item, so the order of these lines does not change the result.
            this.designation.value = CopyFrom.designation.value;
            this.user_status.value = CopyFrom.user_status.value;
            this.workorder_status.value = CopyFrom.workorder_status.value;
            this.request_status.value = CopyFrom.request_status.value;
            this.document_type.value = CopyFrom.document_type.value;
            this.snag_status.value = CopyFrom.snag_status.value;
            this.cmb_misc1.value = CopyFrom.cmb_misc1.value;
            this.country.value = CopyFrom.country.value;
            this.month.value = CopyFrom.month.value;
            this.year.value = CopyFrom.year.value;
            this.organization.value = CopyFrom.organization.value;
            this.site_physical.value = CopyFrom.site_physical.value;
            this.site_logical.value = CopyFrom.site_logical.value;
            this.rejection_code.value = CopyFrom.rejection_code.value;
            this.solution_code.value = CopyFrom.solution_code.value;
            this.inventory.value = CopyFrom.inventory.value;
            this.asset.value = CopyFrom.asset.value;
            this.user.value = CopyFrom.user.value;
            this.workorder_category.value = CopyFrom.workorder_category.value;
            this.business_category.value = CopyFrom.business_category.value;
            this.parts.value = CopyFrom.parts.value;
            this.tools.value = CopyFrom.tools.value;
            this.consumable.value = CopyFrom.consumable.value;
            this.txt_misc1.value = CopyFrom.txt_misc1.value;
            this.txt_misc2.value = CopyFrom.txt_misc2.value;
            this.txt_misc3.value = CopyFrom.txt_misc3.value;
            this.closure_type.value = CopyFrom.closure_type.value;
            this.sla.value = CopyFrom.sla.value;
            this.cmb_misc2.value = CopyFrom.cmb_misc2.value;
            this.survey_status.value = CopyFrom.survey_status.value;
        }
    }

    /// <summary>
    /// Carries the values to apply to a set of work orders in one update. The constructor creates
    /// status and category up front, so a caller can fill in their members directly. Every other
    /// member starts at its default: 0 for the int members and null for the strings.
    /// </summary>
    [DataContract]
    public class ZENDAFENUpdateMultiWorkOrderInfo
    {
        [DataMember]
        public IDName status;
        [DataMember]
        public IDName category;
        /// <summary>
        /// department and sub_department are plain ints that default to 0. A receiver therefore
        /// cannot tell an omitted department from an explicit 0 by this value alone.
        /// </summary>
        [DataMember]
        public int department;
        [DataMember]
        public int sub_department;
        /// <summary>
        /// description and the five dates are carried as strings. This class neither parses nor
        /// validates them, so a date with an unexpected format passes through unchanged.
        /// </summary>
        [DataMember]
        public string description;
        [DataMember]
        public string date_created;
        [DataMember]
        public string date_scheduled;
        [DataMember]
        public string date_started;
        [DataMember]
        public string date_due;
        [DataMember]
        public string date_closed;

        public ZENDAFENUpdateMultiWorkOrderInfo()
        {
            this.status = new IDName();
            this.category = new IDName();
        }
    }


    /// <summary>
    /// Settings for one user-defined field: an applicable flag, a description, a CMRIUDFDataType, a
    /// selection_items string and an allow_blank flag. Both bool members default to false when a
    /// message leaves them out. There is no constructor, so the strings start out null.
    /// </summary>
    [DataContract]
    public class CMRIUDFConfigInfo
    {
        [DataMember]
        public bool applicable;

        [DataMember]
        public string description;

        [DataMember]
        public CMRIUDFDataType data_type;

        /// <summary>
        /// selection_items is a single string, so any set of choices it stands for has to be
        /// encoded inside that one value. Its format is not defined by this class.
        /// </summary>
        [DataMember]
        public string selection_items;

        [DataMember]
        public bool allow_blank;        
    }

    /// <summary>
    /// Pairs a survey configuration id and description with json_data.
    /// </summary>
    [DataContract]
    public class ZENDAFENSurveyConfigInfo
    {
        [DataMember]
        public int id;

        [DataMember]
        public string description;

        /// <summary>
        /// json_data holds a JSON document as an unparsed string. The class never reads its
        /// contents, so malformed JSON is carried along untouched.
        /// </summary>
        [DataMember]
        public string json_data;
    }

    /// <summary>
    /// Location data attached to a work order. logical_site_id is a string here, while
    /// ZENDAFENSiteDetail carries it as an int.
    /// </summary>
    [DataContract]
    public class ZENDAFENWorkOrderSiteInfo
    {
        [DataMember]
        public IDName site_physical;

        [DataMember]
        public IDName site_logical;

        [DataMember]
        public string region;

        [DataMember]
        public string area;

        [DataMember]
        public string address;

        [DataMember]
        public string logical_site_id;

        [DataMember]
        public string floor;

        [DataMember]
        public string room_type;

        [DataMember]
        public string building_name;

        /// <summary>
        /// Creates both IDName members up front, so the physical and logical site can be filled in
        /// member by member. region, area, address and the other string members start out null.
        /// </summary>
        public ZENDAFENWorkOrderSiteInfo()
        {
            this.site_physical = new IDName();
            this.site_logical = new IDName();
        }

    }

    /// <summary>
    /// Holds user-defined field values in ten fixed string members rather than a collection. The
    /// type itself fixes the slot count at ten, and a slot that is not set is null.
    /// </summary>
    [DataContract]
    public class CMRIUDFInfo
    {
        [DataMember]
        public string udf_value_1;

        [DataMember]
        public string udf_value_2;

        [DataMember]
        public string udf_value_3;

        [DataMember]
        public string udf_value_4;

        [DataMember]
        public string udf_value_5;

        [DataMember]
        public string udf_value_6;

        [DataMember]
        public string udf_value_7;

        [DataMember]
        public string udf_value_8;

        [DataMember]
        public string udf_value_9;

        [DataMember]
        public string udf_value_10;
    }



    /// <summary>
    /// Collects lists of string suggestions, one list per member. Each member name joins a prefix
    /// such as mst_site_logical to a column name with three underscores. No DataMember sets Name,
    /// so the exact field name is also the serialized name, and renaming a field changes the wire
    /// format. No constructor is declared, so every list is null until a caller assigns it.
    /// </summary>
    [DataContract]
    public class ZENDAFENAutoText
    {
        [DataMember] 
        public List<string> mst_site_physical___Site_Type;

        [DataMember] 
        public List<string> mst_site_physical___Site_Category;

        [DataMember] 
        public List<string> mst_site_physical___Region;

        [DataMember] 
        public List<string> mst_site_physical___Area;

        [DataMember] 
        public List<string> mst_site_physical___Road_access;

        [DataMember] 
        public List<string> mst_site_physical___Access_Procedure;

        [DataMember]
        public List<string> mst_site_physical___Notes;

        /// <summary>
        /// The mst_site_logical___ members start here. Like the physical-site members above them,
        /// each is an independent list with no link to the others.
        /// </summary>
        [DataMember]
        public List<string> mst_site_logical___Gen2;

        [DataMember]
        public List<string> mst_site_logical___Gen3;

        [DataMember]
        public List<string> mst_site_logical___LTE;

        [DataMember]
        public List<string> mst_site_logical___DPAS_Code;

        [DataMember]
        public List<string> mst_site_logical___Sub_Area;

        [DataMember]
        public List<string> mst_site_logical___Building_Name;

        [DataMember]
        public List<string> mst_site_logical___Floor_Number;

        [DataMember] 
        public List<string> mst_site_logical___Room_Type;

        [DataMember]
        public List<string> mst_site_logical___Site_Boundary;

        [DataMember]
        public List<string> mst_site_logical___Shared;

        [DataMember]
        public List<string> mst_site_logical___L_Access_Procedure;

        [DataMember]
        public List<string> mst_site_logical___Site_Priority;

        [DataMember]
        public List<string> mst_site_logical___Entry_Key;

        [DataMember]
        public List<string> mst_site_logical___EKMS;

        [DataMember]
        public List<string> mst_site_logical___HONEYWELL;

        [DataMember]
        public List<string> mst_site_logical___MANUAL_KEY;

        [DataMember]
        public List<string> mst_site_logical___ACCESS_CARD;

        [DataMember]
        public List<string> mst_site_logical___PRIORITY;

        [DataMember]
        public List<string> mst_site_logical___Cabinet_Location;

        [DataMember]
        public List<string> mst_site_logical___Power_Source;

        [DataMember]
        public List<string> mst_site_logical___Meter_Number;

        [DataMember]
        public List<string> mst_site_logical___Counter;

        [DataMember]
        public List<string> mst_site_logical___Room_Maintenance_Scope;

        [DataMember]
        public List<string> mst_site_logical___GPON_Migration_Planned;

        [DataMember]
        public List<string> mst_site_logical___PERMIT;

        [DataMember]
        public List<string> mst_site_logical___SECURITY;

        [DataMember]
        public List<string> mst_site_logical___ROOM_DIMENSION;

        [DataMember]
        public List<string> mst_site_logical___RAISED_FLOOR;

        [DataMember]
        public List<string> mst_site_logical___STANDBY_OULET;

        [DataMember]
        public List<string> mst_site_logical___CONTACT_DETAILS;

        [DataMember]
        public List<string> mst_site_logical___PROJECT_TYPE;

        [DataMember]
        public List<string> mst_site_logical___REMARKS_CANCELLED_SITES;

        [DataMember]
        public List<string> mst_site_logical___Store_Manager;

        [DataMember]
        public List<string> mst_site_logical___Store_Timing;

        [DataMember]
        public List<string> mst_site_logical___FM_Company_Name;

        [DataMember]
        public List<string> mst_site_logical___FM_Company_Contact;

        [DataMember]
        public List<string> mst_site_logical___Remarks;

        [DataMember]
        public List<string> mst_site_logical___moc_id;

        /// <summary>
        /// The et_work_order___ members follow the same triple-underscore pattern for work order
        /// text. et_request___description at the end of the class does the same for requests.
        /// </summary>
        [DataMember]
        public List<string> et_work_order___instructions;

        [DataMember]
        public List<string> et_work_order___description;

        [DataMember]
        public List<string> et_work_order___tag;

        [DataMember]
        public List<string> et_work_order___template_name;

        /// <summary>
        /// The mst_inv_warehouses___ members use the same naming pattern. They stay null unless
        /// assigned, just like the site and work order lists.
        /// </summary>
        [DataMember]
        public List<string> mst_inv_warehouses___Inv_Warehouse_Address;

        [DataMember]
        public List<string> mst_inv_warehouses___Inv_WH_Type;

        [DataMember]
        public List<string> mst_inv_warehouses___Vendor_Name;

        [DataMember]
        public List<string> mst_inv_warehouses___Booking_Type;

        [DataMember]
        public List<string> mst_inv_warehouses___Fleet_no;

        [DataMember]
        public List<string> mst_inv_warehouses___Customer;

        [DataMember]
        public List<string> mst_inv_warehouses___Project;

        [DataMember]
        public List<string> mst_inv_warehouses___Area;

        [DataMember]
        public List<string> mst_inv_warehouses___Department;

        [DataMember]
        public List<string> mst_inv_warehouses___Vehicle_Make;

        [DataMember]
        public List<string> mst_inv_warehouses___Vehicle_Model;

        [DataMember]
        public List<string> mst_inv_warehouses___Vehicle_Colour;

        [DataMember]
        public List<string> mst_inv_warehouses___Vehicle_Description;

        [DataMember]
        public List<string> mst_inv_warehouses___Vehicle_Type;

        [DataMember]
        public List<string> et_request___description;

    }

    /// <summary>
    /// Bundles a site's code, region, area, address, building, floor, room type, coordinates and
    /// access procedure with its asset, note and attachment lists. logical_site_id is an int and
    /// defaults to 0 when not set.
    /// </summary>
    [DataContract]
    public class ZENDAFENSiteDetail
    {
        [DataMember]
        public int logical_site_id;

        [DataMember]
        public string site_code;

        [DataMember]
        public string region;

        [DataMember]
        public string area;

        [DataMember]
        public string address;

        [DataMember]
        public string building;

        [DataMember]
        public string floor;

        [DataMember]
        public string room_type;

        /// <summary>
        /// Latitude and longitude are stored as strings for both the logical and the physical
        /// location. No numeric range is enforced, and a missing value is null rather than 0.
        /// </summary>
        [DataMember]
        public string logical_latitude;

        [DataMember]
        public string logical_longitude;

        [DataMember]
        public string physical_latitude;

        [DataMember]
        public string physical_longitude;

        [DataMember]
        public string access_procedure;
 
        [DataMember]
        public List<ZENDAFENDocumentSTC> asset_list;

        [DataMember]
        public List<ZENDAFENDocumentNotes> NoteList;

        [DataMember]
        public List<ZENDAFENDocumentAttachmentInfo> AttachmentList;

        /// <summary>
        /// Only asset_list is created up front, so a new detail can take assets with Add straight
        /// away. NoteList and AttachmentList stay null until assigned, and code that reads them has
        /// to allow for null.
        /// </summary>
        public ZENDAFENSiteDetail()
        {
            this.asset_list = new List<ZENDAFENDocumentSTC>();
        }
    }


}
