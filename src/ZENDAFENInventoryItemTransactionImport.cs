namespace ZENDAFEN
{
    /// <summary>
    /// One inventory item transaction row; item, owner, warehouse, statuses and activity are
    /// referred to by name, the work order by its number.
    /// </summary>
    public class ZENDAFENInventoryItemTransactionImport
    {
        public string Item;
        public string Serial_No;
        public string Measure_Quantity;
        public string Unit_Of_Measure;
        public string Supplier;
        public string Owner;
        public string Warehouse;
        public string Pick_Location;
        public string Status;
        public string Transfer_Source;
        public string Datetime;
        public string WO;
        public string From_Status;
        public string Split_Qty;
        public string Activity;
        public string Comment;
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
