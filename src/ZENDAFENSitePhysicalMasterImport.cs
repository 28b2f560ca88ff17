/*
 * Holds one physical site import row as strings: name, owner, category and type, location and
 * access details, notes and ten numbered generic slots.
 */
namespace ZENDAFEN
{
    public class ZENDAFENSitePhysicalMasterImport
    {
    public string name;
    public string owner_name;
    public string site_category;
    public string site_type;
    /// <summary>
    /// Latitude and longitude are unparsed text, so malformed coordinates pass through this class
    /// unchanged.
    /// </summary>
    public string Latitude;
    public string Longitude;
    public string Country;
    public string Region;
    public string Area;
    public string Address;
    public string Road_access;
    public string Access_Procedure;
    public string Notes;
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
