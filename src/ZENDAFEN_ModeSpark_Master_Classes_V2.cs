/*
 * Defines data-contract classes for master records (request and snag priorities, asset sub-groups,
 * countries, departments, sub-departments, companies, deliverables, physical and logical sites,
 * users) and a snag record, each implementing ICMRIAPIClasses. Each class pairs public
 * serializable fields with SetDefaultValuesAndCleanData, which replaces null nested members with
 * new empty objects, and IsValid, which returns an ABServiceRetObject carrying APIReturnCode.Ok or
 * InvalidData plus a message. DataContractSerializer does not run constructors, so nested objects
 * the constructors create can arrive null after deserialization. Calling
 * SetDefaultValuesAndCleanData before IsValid keeps the checks that read .id from throwing.
 * IsValid returns at the first rule that fails, and no class here reads its master_type argument.
 */
using ZENDAFEN;
using System.Collections.Generic;
using System.Runtime.Serialization;
#region 2016-12-14

namespace ZENDAFEN
{
    /// <summary>
    /// Priority master entry for requests, with two SLA durations in hours and a service_impact
    /// flag. Only name is validated, so the hour values are accepted as sent, including zero or
    /// negative ones.
    /// </summary>
    [DataContract()]
    public class ZENDAFENRequestPriorityMasterInfo : ICMRIAPIClasses
    {
        [DataMember()]
        public int id;
        [DataMember()]
        public string name;
        [DataMember()]
        public bool inactive;
        [DataMember()]
        public double SLA_Hours;
        /// <summary>
        /// A payload may omit this member. Because deserialization skips constructors, the field
        /// then keeps the double default of 0.
        /// </summary>
        [DataMember(IsRequired = false)]
        public double SLA_TransitHours;
        [DataMember()]
        public bool service_impact;

        /// <summary>
        /// Left empty because no nested object needs a default here. A null name stays null, and
        /// IsValid rejects it.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
        }

        /// <summary>
        /// Returns InvalidData with "Name cannot be left blank" when name is null, empty or
        /// whitespace only, so "  " fails and " a " passes. Every other name gives Ok with an empty
        /// message.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject output = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (string.IsNullOrWhiteSpace(name))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank");
            }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }

    }
}
#endregion

#region 2016-12-09
namespace ZENDAFEN
{
    /// <summary>
    /// Priority master entry for snags. It holds one SLA value in minutes, not hours as the request
    /// priority does, and that value is not range-checked.
    /// </summary>
    [DataContract()]
    public class ZENDAFENSnagPriorityMasterInfo : ICMRIAPIClasses
    {
        [DataMember()]
        public int id;
        [DataMember()]
        public string name;
        [DataMember()]
        public bool inactive;
        [DataMember()]
        public double SLA_minutes;

        /// <summary>
        /// Empty because the only reference member is name, which IsValid checks directly.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
        }

        /// <summary>
        /// Uses the same single rule as the request priority: a blank or whitespace-only name is
        /// rejected, and anything else is Ok.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject output = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (string.IsNullOrWhiteSpace(name))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank");
            }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }
}
namespace ZENDAFEN
{
    /// <summary>
    /// Asset sub-group master entry. It links to its parent group through an IDName reference.
    /// </summary>
    [DataContract()]
    public class ZENDAFENAssetSubGroupMasterInfo : ICMRIAPIClasses
    {
        [DataMember()]
        public int id;
        [DataMember()]
        public string name;
        [DataMember()]
        public bool inactive;
        [DataMember()]
        public IDName group;
        /// <summary>
        /// Creates group so that an instance built in code never has a null group. A deserialized
        /// instance bypasses this constructor.
        /// </summary>
        public ZENDAFENAssetSubGroupMasterInfo()
        {
            group = new IDName();
        }

        /// <summary>
        /// Does not restore group, so a payload without group leaves it null. IsValid never reads
        /// group, so such an instance still validates.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
        }

        /// <summary>
        /// Checks only name. A sub-group with no parent group, or a parent id of 0, is accepted.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject output = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (string.IsNullOrWhiteSpace(name))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank");
            }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }
}

namespace ZENDAFEN
{
    /// <summary>
    /// Country master entry that requires both a full name and a short name. location_info and
    /// contact_info are free text and unchecked.
    /// </summary>
    [DataContract()]
    public class ZENDAFENCountryMasterInfo : ICMRIAPIClasses
    {
        [DataMember()]
        public int id;
        [DataMember()]
        public string short_name;
        [DataMember()]
        public string name;
        [DataMember()]
        public bool inactive;
        [DataMember()]
        public string location_info;
        [DataMember()]
        public string contact_info;

        public void SetDefaultValuesAndCleanData()
        {
        }

        /// <summary>
        /// The checks run in order and stop at the first failure. With name "" and short_name "",
        /// only "Name cannot be left blank" comes back. With name "X" and short_name " ", the
        /// result is "Short Name cannot be left blank".
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject output = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (string.IsNullOrWhiteSpace(name))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank");
            }
            if (string.IsNullOrWhiteSpace(short_name))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Short Name cannot be left blank");
            }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }
}
namespace ZENDAFEN
{
    /// <summary>
    /// Snag record holding its assignment as strings of user ids and names, a series of dates kept
    /// as strings whose format nothing here enforces, IDName links for category, priority, status
    /// and reasons, and optional child lists. AssetList uses the same element type as STCList.
    /// </summary>
    [DataContract()]
    public class ZENDAFENSnagInfo : ICMRIAPIClasses
    {
        [DataMember(IsRequired = false)]
        public int id;
        [DataMember(IsRequired = false)]
        public string assigned_to_user_ids;
        [DataMember(IsRequired = false)]
        public string assigned_to_user_names;
        [DataMember()]
        public string description;
        [DataMember(IsRequired = false)]
        public int vno;
        [DataMember(IsRequired = false)]
        public string snag_date;
        [DataMember(IsRequired = false)]
        public string assigned_date;
        [DataMember(IsRequired = false)]
        public string closed_date;
        [DataMember(IsRequired = false)]
        public ZENDAFENCountInfo count_info;
        /// <summary>
        /// A minute count that the record carries itself. Nothing in this class relates it to the
        /// snag priority's SLA_minutes.
        /// </summary>
        [DataMember()]
        public double sla_minutes;
        [DataMember()]
        public string date_requested;
        [DataMember()]
        public string date_logged;
        [DataMember()]
        public string date_confirmed;
        [DataMember()]
        public string date_due;
        [DataMember()]
        public string date_resolved;
        [DataMember(IsRequired = false)]
        public string date_rejected;
        [DataMember(IsRequired = false)]
        public string date_arrived;
        /// <summary>
        /// Not created by the constructor or by SetDefaultValuesAndCleanData, so closure_type, like
        /// document_type below, may arrive null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public ZENDAFENClosureType closure_type;
        [DataMember(IsRequired = false)]
        public ZENDAFEN.IDName user;
        [DataMember(IsRequired = false)]
        public ZENDAFEN.IDName logical_site;
        [DataMember()]
        public ZENDAFEN.IDName category;
        [DataMember(IsRequired = false)]
        public ZENDAFEN.IDName sub_category;
        [DataMember()]
        public ZENDAFEN.IDName priority;
        [DataMember(IsRequired = false)]
        public ZENDAFEN.ZENDAFENMenuMaster document_type;
        [DataMember()]
        public ZENDAFEN.IDName status;
        [DataMember(IsRequired = false)]
        public ZENDAFEN.IDName cancellation_reason;
        [DataMember(IsRequired = false)]
        public ZENDAFEN.IDName rejection_reason;
        [DataMember(IsRequired = false)]
        public string cancellation_remark;
        [DataMember(IsRequired = false)]
        public string rejection_remark;
        [DataMember(IsRequired = false)]
        public string pending_remark;
        [DataMember(IsRequired = false)]
        public string completion_minute;
        /// <summary>
        /// The constructor and SetDefaultValuesAndCleanData create none of these six lists, so any
        /// list absent from the payload stays null. Code that reads them must check for null before
        /// iterating.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<ZENDAFENDocumentAttachmentInfo> AttachmentList;
        [DataMember(IsRequired = false)]
        public List<ZENDAFENDocumentSTC> STCList;
        [DataMember(IsRequired = false)]
        public List<ZENDAFENDocumentSTC> AssetList;
        [DataMember(IsRequired = false)]
        public List<ZENDAFENDocumentNotes> NoteList;
        [DataMember(IsRequired = false)]
        public List<ZENDAFENSurveyTransactionInfo> SurveyList;
        [DataMember(IsRequired = false)]
        public List<ZENDAFENDocumentTask> TaskList;





        /// <summary>
        /// Creates the nine nested objects (eight IDName links and count_info) so that code can set
        /// fields such as status.id without first checking for null.
        /// </summary>
        public ZENDAFENSnagInfo()
        {
            user = new IDName();
            logical_site = new IDName();
            status = new IDName();
            category = new IDName();
            sub_category = new IDName();
            priority = new IDName();
            cancellation_reason = new IDName();
            rejection_reason = new IDName();
            count_info = new ZENDAFENCountInfo();
        }
        /// <summary>
        /// Restores exactly the nine members the constructor creates, one null check each, so a
        /// deserialized snag ends up with the same non-null links as a new one. Strings,
        /// document_type, closure_type and the lists are left as they came.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (user == null)
            {
                user = new IDName();
            }
            if (logical_site == null)
            {
                logical_site = new IDName();
            }
            if (status == null)
            {
                status = new IDName();
            }
            if (category == null)
            {
                category = new IDName();
            }
            if (sub_category == null)
            {
                sub_category = new IDName();
            }if (priority == null)
            {
                priority = new IDName();
            }
            if (cancellation_reason == null)
            {
                cancellation_reason = new IDName();
            }
            if (rejection_reason == null)
            {
                rejection_reason = new IDName();
            }
            if (count_info == null)
            {
                count_info = new ZENDAFENCountInfo();
            }
        }

        /// <summary>
        /// Accepts every snag unconditionally. No field, date or link is inspected, so blank
        /// descriptions or zero ids pass.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }
}

namespace ZENDAFEN
{
    /// <summary>
    /// Department master entry with an inactive flag and a strict_wo_list flag. Neither flag is
    /// validated.
    /// </summary>
    [DataContract()]
    public class ZENDAFENDepartmentMasterInfo : ICMRIAPIClasses
    {
        [DataMember()]
        public int id;
        [DataMember()]
        public string name;
        [DataMember()]
        public bool inactive;
        [DataMember()]
        public bool strict_wo_list;

        public void SetDefaultValuesAndCleanData()
        {
        }

        /// <summary>
        /// Rejects only a null, empty or whitespace-only name. Both flags are accepted in any
        /// combination.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject output = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (string.IsNullOrWhiteSpace(name))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank");
            }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }
}

namespace ZENDAFEN
{
    /// <summary>
    /// Request sub-category master entry. It points to its parent category through under_category.
    /// </summary>
    [DataContract()]
    public class ZENDAFENRequestSubCategoryMasterInfo : ICMRIAPIClasses
    {
        [DataMember()]
        public int id;
        [DataMember()]
        public string name;
        [DataMember()]
        public bool inactive;

        [DataMember()]
        public IDName under_category;
        /// <summary>
        /// Creates under_category so that new instances can set the parent id directly.
        /// </summary>
        public ZENDAFENRequestSubCategoryMasterInfo()
        {
            under_category = new IDName();
        }


        /// <summary>
        /// Recreates under_category when a payload omitted it, so later code can read
        /// under_category.id without a null check.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (under_category == null)
            {
                under_category = new IDName();
            }
        }

        /// <summary>
        /// Does not require a parent. An under_category id of 0 passes, and only a blank name
        /// fails.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject output = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (string.IsNullOrWhiteSpace(name))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank");
            }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }
}
namespace ZENDAFEN
{
    /// <summary>
    /// Sub-department master entry with the same fields and rules as the department entry.
    /// </summary>
    [DataContract()]
    public class ZENDAFENSubDepartmentMasterInfo : ICMRIAPIClasses
    {
        [DataMember()]
        public int id;
        [DataMember()]
        public string name;
        [DataMember()]
        public bool inactive;
        [DataMember()]
        public bool strict_wo_list;

        public void SetDefaultValuesAndCleanData()
        {
        }

        /// <summary>
        /// A blank or whitespace-only name is the only rejected case.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject output = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (string.IsNullOrWhiteSpace(name))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank");
            }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }
}

namespace ZENDAFEN
{
    /// <summary>
    /// Company master entry whose country link is mandatory. location_info, contact_info and
    /// property are free text and unchecked.
    /// </summary>
    [DataContract()]
    public class ZENDAFENCompanyMasterInfo : ICMRIAPIClasses
    {
        [DataMember()]
        public int id;
        [DataMember()]
        public string name;
        [DataMember()]
        public ZENDAFEN.IDName country;
        [DataMember()]
        public string location_info;
        [DataMember()]
        public string contact_info;
        [DataMember()]
        public string property;

        /// <summary>
        /// Creates country so that country.id can be read and set on a new instance.
        /// </summary>
        public ZENDAFENCompanyMasterInfo()
        {
            country = new IDName();
        }

        /// <summary>
        /// Restores country after deserialization. IsValid dereferences country, so it needs this
        /// call (or the constructor) to have run.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (country == null)
            {
                country = new IDName();
            }
        }

        /// <summary>
        /// Checks name first, then country. With name "A" and country.id 0, the result is "Country
        /// cannot be left blank". With a blank name, the country is never examined. If country is
        /// null, reading country.id throws before any result is returned.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject output = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (string.IsNullOrWhiteSpace(name))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank");
            }
            if (country.id == 0)
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Country cannot be left blank");
            }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }
}
#endregion

namespace ZENDAFEN
{
    /// <summary>
    /// Unit of deliverable master entry with a default rate. The rate is not checked for sign or
    /// zero.
    /// </summary>
    [DataContract()]
    public class ZENDAFENUnitDeliverableMasterInfo : ICMRIAPIClasses
    {
        [DataMember()]
        public int id;
        [DataMember()]
        public string name;
        [DataMember()]
        public double UOD_Default_Rate;
        [DataMember()]
        public bool inactive;

        public void SetDefaultValuesAndCleanData()
        {
        }

        /// <summary>
        /// Only the name is required. UOD_Default_Rate of 0 or less is accepted.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject output = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (string.IsNullOrWhiteSpace(name))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank");
            }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }

    }
}
namespace ZENDAFEN
{
    /// <summary>
    /// Project deliverable master entry linking a project, a unit of deliverable, a site and a
    /// currency. Rate, Deliverable_Quantity and the string Due_Date carry no checks.
    /// </summary>
    [DataContract()]
    public class ZENDAFENProjectDeliverablesMasterInfo : ICMRIAPIClasses
    {
        [DataMember()]
        public int id;
        [DataMember()]
        public IDName Projects;
        [DataMember()]
        public IDName Unit_Of_Deliverable;
        [DataMember()]
        public string Name;
        [DataMember()]
        public double Rate;
        [DataMember()]
        public IDName Site;
        [DataMember()]
        public int Deliverable_Quantity;
        [DataMember()]
        public string Due_Date;
        [DataMember()]
        public bool inactive;
        [DataMember()]
        public IDName currencies;

        /// <summary>
        /// Creates all four IDName links so that each can be filled by id without null checks.
        /// </summary>
        public ZENDAFENProjectDeliverablesMasterInfo()
        {
            Projects = new IDName();
            Unit_Of_Deliverable = new IDName();
            Site = new IDName();
            currencies = new IDName();
        }

        /// <summary>
        /// Restores the same four links one by one. Any link missing from the payload becomes an
        /// empty IDName rather than null.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (Projects == null)
            {
                Projects = new IDName();
            }
            if (Unit_Of_Deliverable == null)
            {
                Unit_Of_Deliverable = new IDName();
            }
            if (Site == null)
            {
                Site = new IDName();
            }
            if (currencies == null)
            {
                currencies = new IDName();
            }
        }

        /// <summary>
        /// Checks the Name field but reports it as "Description cannot be left blank". None of the
        /// four links is required, so ids of 0 pass.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject output = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (string.IsNullOrWhiteSpace(Name))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Description cannot be left blank");
            }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }


    }
}
namespace ZENDAFEN
{
    /// <summary>
    /// Physical site master entry with an owner, a country, coordinates, free-text location and
    /// access fields, and a udf holder. Latitude and Longitude are plain doubles with no range
    /// check.
    /// </summary>
    [DataContract()]
    public class ZENDAFENSitePhysicalMasterInfo : ICMRIAPIClasses
    {
        [DataMember()]
        public int id;
        [DataMember()]
        public string Name;
        [DataMember()]
        public ZENDAFEN.IDName Owner;
        [DataMember()]
        public string Category;
        [DataMember()]
        public string SiteType;
        [DataMember()]
        public double Latitude;
        [DataMember()]
        public double Longitude;
        [DataMember()]
        public ZENDAFEN.IDName Country;
        [DataMember()]
        public string Region;
        [DataMember()]
        public string Area;
        [DataMember()]
        public string Address;
        [DataMember()]
        public string Road_access;
        [DataMember()]
        public string Access_Procedure;
        [DataMember()]
        public string Notes;
        /// <summary>
        /// Optional in the payload. It keeps null when omitted, because nothing here gives it a
        /// value.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string created_by_user;
        [DataMember()]
        public CMRIUDFInfo udf;


        /// <summary>
        /// Creates Owner, Country and udf so that a new site has all three nested objects.
        /// </summary>
        public ZENDAFENSitePhysicalMasterInfo()
        {
            Owner = new IDName();
            Country = new IDName();
            udf = new CMRIUDFInfo();
        }

        /// <summary>
        /// Restores the same three members as the constructor, in a different order. The order does
        /// not matter, since each check is independent.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (Owner == null)
            {
                Owner = new IDName();
            }
            if (udf == null)
            {
                udf = new CMRIUDFInfo();
            }
            if (Country == null)
            {
                Country = new IDName();
            }
        }

        /// <summary>
        /// Rejects a blank Name with the message "Description cannot be left blank". Owner and
        /// Country are not required.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject output = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (string.IsNullOrWhiteSpace(Name))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Description cannot be left blank");
            }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }
}


namespace ZENDAFEN
{
    /// <summary>
    /// Logical site master entry tied to one physical site through SitePhysical, with many
    /// free-text site, access, power, migration and contact fields, a candidate_status link and a
    /// udf holder. Only Name and the physical-site link are checked.
    /// </summary>
    [DataContract()]
    public class ZENDAFENSiteLogicalMasterInfo : ICMRIAPIClasses
    {
        [DataMember()]
        public int id;
        [DataMember()]
        public string Name;
        [DataMember()]
        public ZENDAFEN.IDName SitePhysical;
        [DataMember()]
        public string Gen2;
        [DataMember()]
        public string Gen3;
        [DataMember()]
        public string LTE;
        [DataMember()]
        public double L_latitude;
        [DataMember()]
        public double L_longitude;
        [DataMember()]
        public string GID;
        [DataMember()]
        public string DPAS_Code;
        [DataMember()]
        public string Sub_Area;
        [DataMember()]
        public string L_Address;
        [DataMember()]
        public string L_Road_Access;
        [DataMember()]
        public string PAT_Date;
        [DataMember()]
        public string Building_Name;
        [DataMember()]
        public string Floor_Number;
        [DataMember()]
        public string Room_Type;
        [DataMember()]
        public string Site_Boundary;
        [DataMember()]
        public string Shared;
        [DataMember()]
        public string ETC_Site_ID;
        [DataMember()]
        public string L_Access_Procedure;
        [DataMember()]
        public string Site_Priority;
        [DataMember()]
        public string Entry_Key;
        [DataMember()]
        public string EKMS;
        [DataMember()]
        public string HONEYWELL;
        [DataMember()]
        public string MANUAL_KEY;
        [DataMember()]
        public string ACCESS_CARD;
        [DataMember()]
        public string PRIORITY;
        [DataMember()]
        public string Cabinet_Location;
        [DataMember()]
        public string Power_Source;
        [DataMember()]
        public string Account_Number;
        [DataMember()]
        public string Meter_Number;
        [DataMember()]
        public string Counter;
        [DataMember()]
        public string Room_Maintenance_Scope;
        [DataMember()]
        public string RFS_Date;
        [DataMember()]
        public string GPON_Migration_Date;
        [DataMember()]
        public string GPON_Migration_Planned;
        [DataMember()]
        public string PERMIT;
        [DataMember()]
        public string SECURITY;
        [DataMember()]
        public string ROOM_DIMENSION;
        [DataMember()]
        public string RAISED_FLOOR;
        [DataMember()]
        public string STANDBY_OULET;
        [DataMember()]
        public string CONTACT_DETAILS;
        [DataMember()]
        public string PROJECT_TYPE;
        [DataMember()]
        public string REMARKS_CANCELLED_SITES;
        [DataMember()]
        public string Store_Manager;
        [DataMember()]
        public string Mobile_Number;
        [DataMember()]
        public string Email;
        [DataMember()]
        public string Store_Timing;
        [DataMember()]
        public string FM_Company_Name;
        [DataMember()]
        public string FM_Company_Contact;
        [DataMember()]
        public string Security_Number_Email;
        [DataMember()]
        public string Remarks;
        [DataMember()]
        public bool inactive;
        [DataMember()]
        public string ring_number;
        [DataMember()]
        public string moc_id;
        [DataMember()]
        public string owner_access_ring_id;
        [DataMember()]
        public string candidate_code;
        [DataMember()]
        public IDName candidate_status;
        [DataMember()]
        public string L_Site_Type;
        [DataMember()]
        public CMRIUDFInfo udf;

        /// <summary>
        /// Creates SitePhysical, candidate_status and udf so that these can be filled without null
        /// checks.
        /// </summary>
        public ZENDAFENSiteLogicalMasterInfo()
        {
            SitePhysical = new IDName();
            candidate_status = new IDName();
            udf = new CMRIUDFInfo();
        }

        /// <summary>
        /// Restores those three members. IsValid reads SitePhysical.id, so this call must precede
        /// it for deserialized input.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (SitePhysical == null)
            {
                SitePhysical = new IDName();
            }
            if (candidate_status == null)
            {
                candidate_status = new IDName();
            }
            if (udf == null)
            {
                udf = new CMRIUDFInfo();
            }
        }

        /// <summary>
        /// Requires a non-blank Name, then a SitePhysical id other than 0, in that order. With Name
        /// "S1" and SitePhysical.id 0, the result is "Physical Site cannot be left blank". A null
        /// SitePhysical throws instead of returning.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject output = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (string.IsNullOrWhiteSpace(Name))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank");
            }
            if (SitePhysical.id == 0)
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Physical Site cannot be left blank");
            }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }
}

namespace ZENDAFEN
{
    /// <summary>
    /// User master entry with identity, organisation links, contact numbers, device and tracking
    /// settings, a udf holder, and optional exclusion lists and notification flags.
    /// </summary>
    [DataContract()]
    public class ZENDAFENUserMasterInfo : ICMRIAPIClasses
    {
        [DataMember()]
        public int id;
        [DataMember()]	public string Name;
        [DataMember()]	public string Userid;
        [DataMember()]	public ZENDAFEN.IDName user_group;
        [DataMember()]	public ZENDAFEN.IDName company;
        [DataMember()]	public ZENDAFEN.IDName department;
        [DataMember()]	public ZENDAFEN.IDName sub_department;
        [DataMember()]	public ZENDAFEN.IDName designation;
        [DataMember()]	public string fenlavio_email;
        [DataMember()]	public ZENDAFEN.IDName origin;
        [DataMember()]	public string passport_no;
        [DataMember()]	public string function;
        [DataMember()]	public ZENDAFEN.IDName main_proficiency;
        [DataMember()]	public ZENDAFEN.IDName alt_proficiency;
        [DataMember()]	public string cc_mobile_no_1;
        [DataMember()]	public string mobile_no_1;
        [DataMember()]	public string cc_mobile_no_2;
        [DataMember()]	public string mobile_no_2;
        [DataMember()]	public string visa_no;
        [DataMember()]	public string id_no;
        [DataMember()]	public string car_license_plate_import;
        [DataMember()]	public int car_license_plate;
        [DataMember()]	public ZENDAFEN.IDName country;
        [DataMember()]	public string location;
        [DataMember()]	public bool active_on_shift;
        [DataMember()]	public bool assistance_required;
        [DataMember()]	public bool inactive;
        [DataMember()]	public string team;
        [DataMember()]	public string apk_version;
        [DataMember()]	public string gcm_registration_id;
        [DataMember()]	public string notification_settings;
        [DataMember()]	public bool use_tracking;
        [DataMember()]	public int tracking_timeout;
        [DataMember()]	public string uuid;
        [DataMember()]	public ZENDAFEN.IDName project;
        [DataMember()]	public ZENDAFEN.CMRIUDFInfo udf;
        /// <summary>
        /// Optional lists that neither the constructor nor SetDefaultValuesAndCleanData creates, so
        /// they stay null when omitted. The three allow_ flags below default to false in that case.
        /// </summary>
        [DataMember(IsRequired = false)]	public List<int> disallowed_project_list;
        [DataMember(IsRequired = false)]	public List<int> disallowed_site_owner_list;
        [DataMember(IsRequired = false)]	public bool allow_sms;
        [DataMember(IsRequired = false)]	public bool allow_mail;
        [DataMember(IsRequired = false)]	public bool allow_push;


        /// <summary>
        /// Creates the ten IDName links and udf so that a new user has all eleven nested objects
        /// ready to fill.
        /// </summary>
        public ZENDAFENUserMasterInfo()
        {
            company = new IDName();
            user_group = new IDName();
            department = new IDName();
            sub_department = new IDName();
            designation = new IDName();
            origin = new IDName();
            main_proficiency = new IDName();
            alt_proficiency = new IDName();
            country = new IDName();
            project = new IDName();
            udf = new CMRIUDFInfo();
        }

        /// <summary>
        /// Restores the same eleven members as the constructor, each only when null. Existing links
        /// keep their ids.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (company == null)
            {
                company = new IDName();
            }
            if (user_group == null)
            {
                user_group = new IDName();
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
            if (origin == null)
            {
                origin = new IDName();
            }
            if (main_proficiency == null)
            {
                main_proficiency = new IDName();
            }
            if (alt_proficiency == null)
            {
                alt_proficiency = new IDName();
            }
            if (udf == null)
            {
                udf = new CMRIUDFInfo();
            }
            if (country == null) {
                country = new IDName();
            }
            if (project == null)
            {
                project = new IDName();
            }
        }

        /// <summary>
        /// Checks only Name. Userid, email, mobile numbers and every link may be blank or 0 and
        /// still give Ok.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {
            ABServiceRetObject output = new ABServiceRetObject(APIReturnCode.InvalidData, "InvalidData");
            if (string.IsNullOrWhiteSpace(Name))
            {
                return new ABServiceRetObject(APIReturnCode.InvalidData, "Name cannot be left blank");
            }
            return new ABServiceRetObject(APIReturnCode.Ok, "");
        }
    }
}
