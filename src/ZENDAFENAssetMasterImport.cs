/*
 * Holds one asset import row as public string fields with no behaviour; unset fields are null.
 */
namespace ZENDAFEN
{
    public class ZENDAFENAssetMasterImport
    {
        public string Country;
        public string Asset_Type;
        public string Name;
        public string Asset_Group;
        public string Asset_SubGroup;
        public string Asset_Manufacturer;
        public string Asset_Supplier;
        public string Asset_Model_Number;
        public string Asset_Part_Number;
    /// <summary>
    /// The ten numbered generic value slots are separate fields rather than a collection, so adding
    /// another means adding a new field.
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
