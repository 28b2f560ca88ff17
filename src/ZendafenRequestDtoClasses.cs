/*
 * Declares data-contract types for service requests, NOC tickets, document children (notes, tasks,
 * items, users), the shared IDName pair, the ABServiceRetObject result envelope, a
 * connection-settings holder and a few master and status inputs. Most of them implement
 * ICMRIAPIClasses through SetDefaultValuesAndCleanData and IsValid. Where a class has nested
 * reference members, its constructor allocates them, and SetDefaultValuesAndCleanData re-creates
 * most of them when they are null. This matters because data-contract deserializers skip
 * constructors, so members missing from the input arrive null. IsValid results travel back in
 * ABServiceRetObject, whose ReturnCode and Message carry the outcome.
 */
using System;
using System.Runtime.Serialization;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization.Json;


namespace ZENDAFEN
{
    #region "Request"


    /// <summary>
    /// Only the IDName references and count_info get defaults; strings such as requested_user,
    /// tt_id and the date_* values stay null until set.
    /// </summary>
    [DataContract]
    public class ZENDAFENRequestInfo : ICMRIAPIClasses
    {
        [DataMember] public Int32 id;
        [DataMember(IsRequired = false)] public IDName site_physical;
        [DataMember] public IDName site_logical;
        [DataMember] public IDName request_type;
        [DataMember(IsRequired =false)] public IDName request_description_type; 
        [DataMember] public IDName category;
        [DataMember] public IDName organization;
        [DataMember] public IDName priority;
        [DataMember] public IDName severity;
        [DataMember(IsRequired = false)] public String requested_user;
        [DataMember(IsRequired =false)] public String tt_id;
        [DataMember] public IDName owner;
        [DataMember] public IDName status;
        [DataMember(IsRequired = false)] public ZENDAFENClosureType closure_type;
        [DataMember] public String description;
        /// <summary>
        /// The date_* values are plain strings; nothing here enforces a format or an order between
        /// the requested, logged, due, resolved and closed times.
        /// </summary>
        [DataMember] public string date_requested;
        [DataMember] public string date_logged;
        [DataMember] public string date_confirmed;
        [DataMember] public string date_due;
        [DataMember] public string date_resolved;
        [DataMember] public string date_closed;
        /// <summary>
        /// service_impact and the Double SLA fields read false and 0 when missing from the input,
        /// so here a zero SLA cannot be told apart from an absent one.
        /// </summary>
        [DataMember(IsRequired = false)] public bool service_impact;
        [DataMember] public Double sla_restoration;
        [DataMember(IsRequired = false)] public Double sla_transit;
        [DataMember(IsRequired = false)] public List<string> snag_description_list;
        [DataMember(IsRequired = false)] public string sla_clock_start;
        [DataMember] public IDName project;

        [DataMember(IsRequired=false)] public List<ZENDAFENDocumentNotes> NoteList;
        [DataMember(IsRequired=false)] public List<ZENDAFENSurveyTransactionInfo> SurveyList;
        [DataMember(IsRequired=false)] public List<ZENDAFENDocumentUser> UserList;
        [DataMember(IsRequired=false)] public List<ZENDAFENDocumentTask> TaskList;
        [DataMember(IsRequired =false)] public string date_assigned;
        [DataMember(IsRequired =false)] public string date_rejected;
        [DataMember(IsRequired =false)] public string date_arrived;
        /// <summary>
        /// assigned_to_user_ids and assigned_to_user_names are single strings kept apart from
        /// UserList, and nothing in this class keeps them in step with that list.
        /// </summary>
        [DataMember(IsRequired =false)] public string assigned_to_user_ids;
        [DataMember(IsRequired =false)] public string assigned_to_user_names;
        [DataMember(IsRequired =false)] public IDName cancellation_reason;   
        [DataMember(IsRequired =false)] public string cancellation_remark;     
        [DataMember(IsRequired =false)] public IDName rejection_reason;     
        [DataMember(IsRequired =false)] public string rejection_remark;     
        [DataMember(IsRequired =false)] public string pending_remark;     
        [DataMember(IsRequired =false)] public IDName completion_code;       
        [DataMember(IsRequired =false)] public string completion_remark;
        /// <summary>
        /// completion_minute is a string here, unlike the int of the same name on
        /// ZENDAFENWorkOrderInfo.
        /// </summary>
        [DataMember(IsRequired = false)] public string completion_minute;
        [DataMember(IsRequired =false)] public List<ZENDAFENDocumentAttachmentInfo> AttachmentList;
        [DataMember(IsRequired =false)] public List<ZENDAFENDocumentSTC> STCList;
        [DataMember(IsRequired =false)] public List<ZENDAFENDocumentSTC> AssetList;
        /// <summary>
        /// noc_ticket is neither allocated by the constructor nor restored by
        /// SetDefaultValuesAndCleanData, so it stays null unless supplied; when it is present, this
        /// class does not call its SetDefaultValuesAndCleanData.
        /// </summary>
        [DataMember(IsRequired =false)] public CMRINOCRequestTicketInfo noc_ticket;
        [DataMember(IsRequired =false)] public ZENDAFENCountInfo count_info;

        /// <summary>
        /// Allocates count_info and all fourteen IDName references; the lists, noc_ticket and the
        /// strings stay null.
        /// </summary>
        public ZENDAFENRequestInfo()
        {
            count_info = new ZENDAFENCountInfo();
            site_physical = new IDName();
            site_logical = new IDName();
            request_type = new IDName();
            request_description_type = new IDName();
            category = new IDName();
            organization = new IDName();
            priority = new IDName();
            severity = new IDName();
            owner = new IDName();
            status = new IDName();
            project = new IDName();
            cancellation_reason = new IDName();
            rejection_reason = new IDName();
            completion_code = new IDName();
        }

        /// <summary>
        /// Restores each of the fourteen IDName references when null and leaves existing values
        /// alone. count_info is not restored, so a deserialized request whose input left it out
        /// still has a null count_info after this call.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (site_physical == null)
            {
                site_physical = new IDName();
            }
            if (site_logical == null)
            {
                site_logical = new IDName();
            }
            if (request_type == null)
            {
                request_type = new IDName();
            }
            if (request_description_type == null)
            {
                request_description_type = new IDName();
            }
            if (category == null)
            {
                category = new IDName();
            }
            if (organization == null)
            {
                organization = new IDName();
            }
            if (priority == null)
            {
                priority = new IDName();
            }
            if (severity == null)
            {
                severity = new IDName();
            }
            if (owner == null)
            {
                owner = new IDName();
            }
            if (status == null)
            {
                status = new IDName();
            }
            if (project == null)
            {
                project = new IDName();
            }
            if (cancellation_reason == null)
            {
                cancellation_reason = new IDName();
            }
            if (rejection_reason == null)
            {
                rejection_reason = new IDName();
            }
            if (completion_code == null)
            {
                completion_code = new IDName();
            }
        }

        /// <summary>
        /// Returns an Ok result with an empty message for any contents and any master_type.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject objRet = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }

    /// <summary>
    /// Holds one timestamped remark in a NOC ticket's status_list; both fields are unparsed
    /// strings, and the class has no defaults or checks.
    /// </summary>
    [DataContract]
    public class CMRINOCRequestTicketStatus
    {
        [DataMember] public string date_time;
        [DataMember] public string remark;
    }

    /// <summary>
    /// NOC ticket details carried on a request. Every scalar except service_impact is a string, so
    /// times such as incident_start_time arrive unparsed.
    /// </summary>
    [DataContract]
    public class CMRINOCRequestTicketInfo : ICMRIAPIClasses
    {
        [DataMember] public string customer;
        [DataMember] public string incident_id;
        [DataMember] public string site_id;
        [DataMember] public string service;
        [DataMember] public string impacted_configuration_item;
        [DataMember] public string tt_status;
        [DataMember] public string priority;
        [DataMember] public bool service_impact;
        [DataMember] public string category;
        [DataMember] public string impact;
        [DataMember] public string description;
        [DataMember] public string incident_start_time;
        [DataMember] public string estimated_restoration_time;
        [DataMember] public string actual_restoration_time;
        [DataMember] public string incident_manger;
        [DataMember] public List<CMRINOCRequestTicketStatus> status_list;

        /// <summary>
        /// status_list starts empty so that entries can be added without a null check;
        /// SetDefaultValuesAndCleanData restores it when deserialization left it null.
        /// </summary>
        public CMRINOCRequestTicketInfo()
        {
            status_list = new List<CMRINOCRequestTicketStatus>();
        }

        public void SetDefaultValuesAndCleanData()
        {
            if (status_list == null)
            {
                status_list = new List<CMRINOCRequestTicketStatus>();
            }
        }

        /// <summary>
        /// Returns an Ok result with an empty message for any contents and any master_type.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject objRet = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }


    #endregion



    #region  "Document"
    /// <summary>
    /// longitude and latitude are doubles that read 0 when absent, so this class cannot tell a
    /// missing position from a real 0,0.
    /// </summary>
    [DataContract]
    public class ZENDAFENDocumentNotes : ICMRIAPIClasses
    {
        [DataMember] public string note;
        [DataMember(IsRequired=false)] public double longitude;
        [DataMember(IsRequired=false)] public double latitude;
        [DataMember] public string description;
        [DataMember] public string Note_Type;
        /// <summary>
        /// These = null initializers match the default value of a string field, and data-contract
        /// deserialization does not run them.
        /// </summary>
        [DataMember(IsRequired=false)] public String SLA_Start = null;
        [DataMember(IsRequired=false)] public String SLA_Stop = null;
        [DataMember(IsRequired=false)] public string user_name;
        [DataMember] public string insert_date;
        /// <summary>
        /// Leaves every member null or 0.
        /// </summary>
        public ZENDAFENDocumentNotes()
        {
        }
        /// <summary>
        /// Copies _note into both note and description; for example, new
        /// ZENDAFENDocumentNotes("Door fixed", t) gives note and description both equal to "Door
        /// fixed", while insert_date and user_name stay null.
        /// </summary>
        public ZENDAFENDocumentNotes(string _note, string _note_type)
        {
            note = _note;
            description = _note;
            Note_Type = _note_type;
        }
        /// <summary>
        /// There are no nested references to restore, so the method does nothing.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
        }

        /// <summary>
        /// Returns an Ok result with an empty message for any contents and any master_type.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject objRet = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }
    /// <summary>
    /// Checklist step within a document. The constructor creates type and approval_info.
    /// SetDefaultValuesAndCleanData restores type but not approval_info, so on a received task
    /// approval_info can still be null.
    /// </summary>
    [DataContract]
    public class ZENDAFENDocumentTask : ICMRIAPIClasses
    {
        [DataMember] public Int32 id;
        [DataMember] public String instruction;
        /// <summary>
        /// task_order is a plain int with no uniqueness or range rule in this class; any ordering
        /// of a TaskList depends on the code that reads it.
        /// </summary>
        [DataMember] public Int32 task_order;
        [DataMember] public bool completed;
        [DataMember] public IDName type;
        [DataMember] public String response_text;
        [DataMember] public string response_selection;
        [DataMember] public String code;
        [DataMember] public String version;
        [DataMember] public String completed_timedate;
        [DataMember] public IDName completed_user;
        /// <summary>
        /// meter_reading reads 0 when absent from the input.
        /// </summary>
        [DataMember] public Double meter_reading;
        [DataMember] public IDName asset;
        [DataMember] public String asset_type;
        [DataMember] public IDName project_deliverable;
        [DataMember] public string task_comment;
        [DataMember] public IDName task_action;
        [DataMember] public IDName survey_type;
        [DataMember(IsRequired =false)] public ZENDAFENApprovalInfo approval_info; 

        /// <summary>
        /// Allocates all seven reference members so that a new task can be filled field by field.
        /// </summary>
        public ZENDAFENDocumentTask()
        {
            type = new IDName();
            completed_user = new IDName();
            asset = new IDName();
            project_deliverable = new IDName();
            task_action = new IDName();
            survey_type = new IDName();
            approval_info = new ZENDAFENApprovalInfo();
        }
        /// <summary>
        /// Replaces each null IDName member with an empty one and keeps existing values, so
        /// repeated calls change nothing.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (type == null)
            {
                type = new IDName();
            }
            if (completed_user == null)
            {
                completed_user = new IDName();
            }
            if (asset == null)
            {
                asset = new IDName();
            }
            if (project_deliverable == null)
            {
                project_deliverable = new IDName();
            }
            if (task_action == null)
            {
                task_action = new IDName();
            }
            if (survey_type == null)
            {
                survey_type = new IDName();
            }
        }

        /// <summary>
        /// Returns an Ok result with an empty message for any contents and any master_type.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject objRet = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }

    }
    /// <summary>
    /// Line item used by both the STCList and the AssetList of requests and work orders; qty is a
    /// Double, so fractional quantities are carried as they are.
    /// </summary>
    [DataContract]
    public class ZENDAFENDocumentSTC : ICMRIAPIClasses
    {
        [DataMember]
        public IDName item;
        [DataMember]
        public IDName item_type;
        [DataMember] public Double qty;
        [DataMember] public String item_model_no;
        [DataMember] public String item_part_no;
        [DataMember(IsRequired=false)] public String Manufacturer;
        [DataMember(IsRequired = false)] public String Scope;
        [DataMember(IsRequired = false)] public String Applicability;
        [DataMember(IsRequired=false)] public IDName Category;
        /// <summary>
        /// Allocates item, item_type and Category; SetDefaultValuesAndCleanData restores the same
        /// three, so none of them is null after that call.
        /// </summary>
        public ZENDAFENDocumentSTC()
        {
            item = new IDName();
            item_type = new IDName();
            Category = new IDName();
        }
        public void SetDefaultValuesAndCleanData()
        {
            if (item == null)
            {
                item = new IDName();
            }
            if (item_type == null)
            {
                item_type = new IDName();
            }
            if (Category == null)
            {
                Category = new IDName();
            }
        }

        /// <summary>
        /// Returns an Ok result with an empty message for any contents and any master_type.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject objRet = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }
    /// <summary>
    /// A user entry on a document; only the IDName members get defaults, and the string members
    /// stay null when absent.
    /// </summary>
    [DataContract]
    public class ZENDAFENDocumentUser : ICMRIAPIClasses
    {
        [DataMember] public  IDName user;
        /// <summary>
        /// workunits reads 0 when absent from the input.
        /// </summary>
        [DataMember(IsRequired = false)]  public Double workunits;
        [DataMember(IsRequired = false)]  public IDName department;
        [DataMember(IsRequired = false)]  public IDName sub_department;
        [DataMember(IsRequired = false)]  public IDName designation;
        [DataMember(IsRequired = false)]  public string function;
        [DataMember(IsRequired = false)]  public string mobile_no_1;
        [DataMember(IsRequired = false)]  public string mobile_no_2;
        [DataMember(IsRequired = false)]  public string team;
        [DataMember(IsRequired = false)]  public string status;
        public ZENDAFENDocumentUser()
        {
            user = new IDName();
            department = new IDName();
            sub_department = new IDName();
            designation = new IDName();
        }

        /// <summary>
        /// Restores user, department, sub_department and designation when null, the same four
        /// members the constructor creates.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (user == null)
            {
                user = new IDName();
            }
            if (department == null)
            {
                department = new IDName();
            }
            if (sub_department == null)
            {
                sub_department = new IDName();
            }
            if (designation == null)
            {
                designation = new IDName();
            }
        }

        /// <summary>
        /// Returns an Ok result with an empty message for any contents and any master_type.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject objRet = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }


    #endregion

    #region IdName

    /// <summary>
    /// A numeric id paired with a name, used for every lookup reference in these contracts; an
    /// empty instance has id 0 and name null.
    /// </summary>
    [DataContract]
    public class IDName
    {
        [DataMember] public Int32 id;
        [DataMember] public String name;
        public IDName()
        { }
        public IDName(Int32 _id, string _name)
        {
            id = _id;
            name = _name;
        }
        /// <summary>
        /// Overwrites both parts together, so no name is left over from an earlier id.
        /// </summary>
        public void SetValue(Int32 _id, string _name)
        {
            id = _id;
            name = _name;
        }
        /// <summary>
        /// Copies id and name from the other instance instead of sharing it, so later changes to
        /// _idname's fields do not reach this object; a null argument throws
        /// NullReferenceException.
        /// </summary>
        public void SetValue(IDName _idname)
        {
            id = _idname.id;
            name = _idname.name;
        }
    }
    #endregion

    #region data_out

    /// <summary>
    /// Result envelope returned by IsValid: ReturnCode and Message give the outcome, and the other
    /// members carry payloads such as a DataTable, serialized text and file bytes.
    /// </summary>
    [DataContract]
    public class ABServiceRetObject
    {
        [DataMember] public APIReturnCode ReturnCode;
        [DataMember] public String Message;
        [DataMember] public DataTable objDataTable;
        [DataMember] public string JsonDataTable;
        [DataMember] public string JsonDataTableSchema;
        [DataMember] public string JsonDataTableExtn;
        [DataMember] public string JsonDataTableExtn2;
        [DataMember] public string JsonDataTableExtn3;
        [DataMember] public string JsonDataTableExtn4;
        [DataMember] public string JsonDataTableExtn5;
        [DataMember] public string JsonDataTableExtn6;
        [DataMember] public string JsonDataTableExtn7;
        [DataMember] public string JsonDataTableExtn8;
        [DataMember] public string JsonDataTableExtn9;
        [DataMember] public string JsonDataTableExtn10;
        /// <summary>
        /// IDValue is set to an empty string by the two-argument constructor and to
        /// control_to_focus by the three-argument one.
        /// </summary>
        [DataMember] public string IDValue;
        [DataMember] public byte[] DocumentFile;

        /// <summary>
        /// Stores the XML schema written by DataSet.WriteXmlSchema in JsonDataTableSchema, despite
        /// the field name; only the schema is written, not the rows. A null set, or one with no
        /// tables, returns early and leaves the field unchanged.
        /// </summary>
        public void WriteDatasetSchema(DataSet ds)
        {
            if (ds == null || ds.Tables.Count == 0)
            {
                return;
            }
            StringWriter s = new StringWriter();
            ds.WriteXmlSchema(s);

            JsonDataTableSchema = s.ToString();
        }

        /// <summary>
        /// There is no parameterless constructor, so code that builds this type must pass a return
        /// code and a message.
        /// </summary>
        public ABServiceRetObject(APIReturnCode returnCode, string strMessage)
        {
            ReturnCode = returnCode;
            Message = strMessage;
            IDValue = "";
        }
        public ABServiceRetObject(APIReturnCode returnCode, string strMessage, string control_to_focus)
        {
            ReturnCode = returnCode;
            Message = strMessage;
            IDValue = control_to_focus;
        }
    }
    #endregion

    /// <summary>
    /// Database connection settings; every part, port included, is a string, and the class has no
    /// defaults or checks.
    /// </summary>
    [DataContract]
    public class ZENDAFENServerConnectionInfo 
    {
        [DataMember] public string server_name;

        [DataMember] public string port;

        [DataMember] public string user_id;

        [DataMember] public string password;

        [DataMember] public string db_name;
    }

    #region "Master Classes"
    /// <summary>
    /// A generic id and name master entry with an inactive flag; there are no nested references, so
    /// SetDefaultValuesAndCleanData is empty.
    /// </summary>
    [DataContract]
    public class ZENDAFENCommonMasterInfo : ICMRIAPIClasses
    {
        [DataMember] public Int32 id;
        [DataMember] public string name;
        [DataMember] public bool inactive;

        public void SetDefaultValuesAndCleanData()
        {}

        /// <summary>
        /// Rejects a name that is null, empty or only whitespace: "   " gives InvalidData with
        /// "Name cannot be left blank", while " A " passes unchanged because nothing trims it. id
        /// and inactive are not checked.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject objRet = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (String.IsNullOrWhiteSpace(name))
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank");
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }

    /// <summary>
    /// Status of one user on one work order, with position, vehicle and two flags.
    /// </summary>
    [DataContract]
    public class ZENDAFENUserStatusForWO : ICMRIAPIClasses
    {
        [DataMember] public bool active_on_shift;
        [DataMember] public bool assistance_required;
        [DataMember] public IDName vehicle;
        [DataMember] public int user_id;
        [DataMember] public int workorder_id;
        [DataMember] public IDName status;
        /// <summary>
        /// Latitude and Longitude read 0 when absent from the input.
        /// </summary>
        [DataMember] public double Latitude;
        [DataMember] public double Longitude;
        [DataMember] public string Status_date;

        public ZENDAFENUserStatusForWO()
        {
            status = new IDName();
            vehicle = new IDName();
        }
        /// <summary>
        /// Restores status and vehicle when null, the same two members the constructor creates.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (status == null)
            {
                status = new IDName();
            }
            if (vehicle == null)
            {
                vehicle = new IDName();
            }
        }

        /// <summary>
        /// Checks user_id before workorder_id and stops at the first failure, so when both are 0
        /// only the user message comes back. Only 0 counts as blank, so a negative id passes.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject objRet = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (user_id == 0)
                return new ABServiceRetObject(APIReturnCode.InvalidData, "User cannot be left blank");
            if (workorder_id == 0)
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Workorder cannot be left blank");
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }

    /// <summary>
    /// Input for changing a request's status. It does not implement ICMRIAPIClasses and has no
    /// constructor, so snag_description_list is null unless the input supplies it, and no IsValid
    /// check applies.
    /// </summary>
    [DataContract]
    public class ZENDAFENUpdateRequestStatusInput
    {
        [DataMember]
        public Int32 request_id;

        [DataMember]
        public ZENDAFENRequestStatus status;

        [DataMember]
        public ZENDAFENClosureType closure_type;

        [DataMember]
        public List<string> snag_description_list;

        [DataMember] public string time_stamp;
        /// <summary>
        /// status and status_id are separate members, and nothing in this class keeps them
        /// consistent.
        /// </summary>
        [DataMember] public int status_id;
        [DataMember] public string status_remark;
        [DataMember] public int category_id;
        [DataMember] public int sub_category_id;
    }


    #endregion
}
