namespace ZENDAFEN
{
    /// <summary>
    /// One asset transaction row; the logical site is given by its id, manufacturer, group,
    /// sub-group and asset by name.
    /// </summary>
    public class ZENDAFENAssetTransactionImport
    {
        public string SiteLogical;
        public string Manufacturer;
        public string Group;
        public string SubGroup;
        public string Asset;
        public string Quantity;
        public string Serial_Number;
        public string Label;
        public string Modified_Date;
        public string Custom_Spec;
        public string Custom_Parameters;
        public string udf1;
        public string udf2;
        public string udf3;
        public string udf4;
        public string udf5;
        public string udf6;
        public string udf7;
        public string udf8;
        public string udf9;
        public string udf10;
    };
}
