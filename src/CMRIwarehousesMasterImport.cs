/*
 * Holds one warehouse import row, including vendor, fleet and vehicle details, as public string
 * fields with no logic or validation; each field stays null until assigned.
 */
namespace ZENDAFEN
{
    public class CMRIwarehousesMasterImport
    {
        public string name;
        public string Inv_Warehouse_Address;
        /// <summary>
        /// The active flag, coordinates and contract start date are kept as raw text, so their
        /// format is not checked here.
        /// </summary>
        public string Inv_WH_Active;
        public string Inv_WH_Latitude;
        public string Inv_WH_Longitude;
        public string Inv_WH_Type;
        public string Vendor_Name;
        public string Booking_Type;
        public string Fleet_no;
        public string Customer;
        public string Project;
        public string Area;
        public string Department;
        public string Vehicle_Make;
        public string Vehicle_Model;
        public string Vehicle_Colour;
        public string Vehicle_Description;
        public string Vehicle_Type;
        public string Contract_Start_Date;
    };
}
