/*
 * Holds one logical site import row as a long flat list of public string fields, with no methods,
 * constructor or validation. The row names its physical site and carries its own coordinates and
 * address, access and key details, power metering, dates, contacts and ten numbered generic value
 * slots. Every value, including coordinates, dates and yes/no style markers, is raw text and null
 * until assigned.
 */
namespace ZENDAFEN
{
    public class ZENDAFENSiteLogicalMasterImport
    {
    /// <summary>
    /// References the physical site by a string, not by an object or key.
    /// </summary>
    public string site_physical;
    public string Gen2;
    public string Gen3;
    public string LTE;
    public string name;
    /// <summary>
    /// Latitude and longitude are strings, so a value outside -90..90 or -180..180 is not rejected
    /// by this class.
    /// </summary>
    public string L_latitude;
    public string L_longitude;
    public string GID;
    public string DPAS_Code;
    public string Sub_Area;
    public string L_Address;
    public string L_Road_Access;
    public string PAT_Date;
    public string Building_Name;
    public string Floor_Number;
    public string Room_Type;
    public string Site_Boundary;
    public string Shared;
    public string ETC_Site_ID;
    public string L_Access_Procedure;
    public string Site_Priority;
    public string Entry_Key;
    public string EKMS;
    public string HONEYWELL;
    public string MANUAL_KEY;
    public string ACCESS_CARD;
    public string PRIORITY;
    public string Cabinet_Location;
    public string Power_Source;
    public string Account_Number;
    public string Meter_Number;
    public string Counter;
    public string Room_Maintenance_Scope;
    public string RFS_Date;
    public string GPON_Migration_Date;
    public string GPON_Migration_Planned;
    public string PERMIT;
    public string SECURITY;
    public string ROOM_DIMENSION;   
    public string RAISED_FLOOR;
    public string STANDBY_OULET;
    public string CONTACT_DETAILS;
    public string PROJECT_TYPE;
    public string REMARKS_CANCELLED_SITES;
    public string Store_Manager;
    public string Mobile_Number;
    public string Email;
    public string Store_Timing;
    public string FM_Company_Name;
    public string FM_Company_Contact;
    public string Security_Number_Email;
    public string Remarks;
    public string ring_number;
    public string moc_id;
    public string owner_access_ring_id;
    public string candidate_code;
    public string candidate_status;
    public string L_Site_Type;
        /// <summary>
        /// The ten udf_value fields follow the same numbered pattern used by the asset, physical
        /// site and user import rows in this namespace.
        /// </summary>
        public string udf_value_1;
        public string udf_value_2;
        public string udf_value_3;
        public string udf_value_4;
        public string udf_value_5;
        public string udf_value_6;
        public string udf_value_7;
        public string udf_value_8;
        public string udf_value_9;
        public string udf_value_10;
    };
}
