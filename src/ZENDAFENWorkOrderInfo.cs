/*
 * Holds one work order for data-contract serialization: ids, IDName references, date strings and
 * optional child lists of notes, tasks, items, surveys, attachments and users. The constructor
 * allocates every IDName reference plus site_info, udf and count_info, so a new object can be
 * filled field by field. Data-contract deserializers build objects without running the
 * constructor, so members missing from the input arrive null. SetDefaultValuesAndCleanData puts
 * empty objects back in most of those null references. IsValid gives the result object for a
 * validity check.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;

namespace ZENDAFEN
{
    #region "Work Order"

    /// <summary>
    /// Each member is serialized under its own field name because no DataMember sets a Name, so
    /// renaming a field changes its name on the wire.
    /// </summary>
    [DataContract]
    public class ZENDAFENWorkOrderInfo : ICMRIAPIClasses
    {
        [DataMember] public Int32 id;
        [DataMember] public IDName request;
        [DataMember] public IDName company;
        [DataMember] public IDName department;
        [DataMember] public IDName sub_department;
        [DataMember] public ZENDAFENWorkOrderSiteInfo site_info;
        /// <summary>
        /// logical_site_ids and physical_site_ids are single strings rather than lists; nothing in
        /// this class parses or checks them.
        /// </summary>
        [DataMember] public string logical_site_ids;
        [DataMember(IsRequired =false)] public string physical_site_ids;
        [DataMember] public IDName category;
        [DataMember] public IDName status;
        [DataMember(IsRequired =false)] public ZENDAFENClosureType closure_type;
        [DataMember(IsRequired =false)] public List<string> snag_description_list;
        [DataMember] public Int32 vno;
        [DataMember] public string description;
        [DataMember] public string instructions;
        /// <summary>
        /// Each Date_* field has a matching *_End field, and all are plain strings, so nothing here
        /// checks their format or that an end value comes after its start.
        /// </summary>
        [DataMember(IsRequired =false)] public string Date_Created;
        [DataMember(IsRequired =false)] public string Date_Created_End;
        [DataMember] public string Date_Scheduled;
        [DataMember(IsRequired = false)] public string Date_Scheduled_End;
        [DataMember] public string Date_Started;
        [DataMember] public string Date_Started_End;
        [DataMember] public string Date_Due;
        [DataMember] public string Date_Due_End;
        [DataMember] public string Date_Closed;
        [DataMember] public string Date_Closed_End;
        [DataMember] public string tag;
        [DataMember] public Int32 duration_default;
        [DataMember] public IDName template;
        [DataMember] public IDName project;
        [DataMember(IsRequired=false)] public IDName pd;
        [DataMember] public IDName business_category;
        [DataMember(IsRequired=false)] public string discarded_template;
        [DataMember] public int frequency;
        [DataMember(IsRequired=false)] public bool frequency_template;
        [DataMember] public string filepath;
        /// <summary>
        /// None of the child lists is created by the constructor or by
        /// SetDefaultValuesAndCleanData, so code that reads them must handle null.
        /// </summary>
        [DataMember(IsRequired=false)] public List<ZENDAFENDocumentNotes> NoteList;
        [DataMember(IsRequired=false)] public List<ZENDAFENDocumentTask> TaskList;
        [DataMember(IsRequired = false)] public List<ZENDAFENDocumentSTC> STCList;
        /// <summary>
        /// AssetList uses the same element type, ZENDAFENDocumentSTC, as STCList.
        /// </summary>
        [DataMember(IsRequired=false)] public List<ZENDAFENDocumentSTC> AssetList;
        [DataMember(IsRequired=false)] public List<ZENDAFENSurveyTransactionInfo> SurveyList;
        [DataMember(IsRequired=false)] public List<ZENDAFENDocumentAttachmentInfo> AttachmentList;
        [DataMember(IsRequired =false)] public List<ZENDAFENDocumentUser> UserList;
        [DataMember(IsRequired =false)] public CMRIUDFInfo udf;
        [DataMember(IsRequired =false)] public string date_assigned;
        [DataMember(IsRequired =false)] public string date_rejected;
        [DataMember(IsRequired =false)] public string date_arrived;
        [DataMember(IsRequired =false)] public string date_approved;
        [DataMember(IsRequired =false)] public IDName cancellation_reason;
        [DataMember(IsRequired =false)] public string cancellation_remark;
        [DataMember(IsRequired =false)] public IDName rejection_reason;
        [DataMember(IsRequired =false)] public string rejection_remark;
        [DataMember(IsRequired =false)] public string pending_remark;
        [DataMember(IsRequired =false)] public IDName completion_code;
        [DataMember(IsRequired =false)] public string completion_remark;
        /// <summary>
        /// completion_minute is an int here but a string on ZENDAFENRequestInfo, so copying between
        /// the two needs a conversion.
        /// </summary>
        [DataMember(IsRequired =false)] public int completion_minute;
        [DataMember(IsRequired =false)] public ZENDAFENCountInfo count_info;

        /// <summary>
        /// Allocates all thirteen IDName references and the three nested info objects; strings stay
        /// null, numbers stay 0 and lists stay null.
        /// </summary>
        public ZENDAFENWorkOrderInfo()
        {
            request = new IDName();
            company = new IDName();
            department = new IDName();
            sub_department = new IDName();
            site_info = new ZENDAFENWorkOrderSiteInfo();
            status = new IDName();
            project = new IDName();
            pd = new IDName();
            category = new IDName();
            business_category = new IDName();
            template = new IDName();
            udf = new CMRIUDFInfo();
            cancellation_reason = new IDName();
            rejection_reason = new IDName();
            completion_code = new IDName();
            count_info = new ZENDAFENCountInfo();
        }

        /// <summary>
        /// Replaces each null IDName reference, and a null site_info or udf, with a fresh empty
        /// object, and keeps non-null values as they are, so repeated calls change nothing.
        /// count_info and the lists are not restored, so after deserialization count_info can still
        /// be null.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (request == null)
            {
                request = new IDName();
            }
            if (template == null)
            {
                template = new IDName();
            }
            if (category == null)
            {
                category = new IDName();
            }
            if (company == null)
            {
                company = new IDName();
            }
            if (udf == null)
            {
                udf = new CMRIUDFInfo();
            }
            if (department == null)
            {
                department = new IDName();
            }
            if (sub_department == null)
            {
                sub_department = new IDName();
            }
            if (site_info == null)
            {
                site_info = new ZENDAFENWorkOrderSiteInfo();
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
            if (status == null)
            {
                status = new IDName();
            }
            if (project == null)
            {
                project = new IDName();
            }
            if (pd == null)
            {
                pd = new IDName();
            }
            if (business_category == null)
            {
                business_category = new IDName();
            }
        }

        /// <summary>
        /// Returns a new Ok result with an empty message for any contents and any master_type.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject objRet = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }

    #endregion
}
