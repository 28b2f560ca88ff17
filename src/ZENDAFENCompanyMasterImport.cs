/*
 * Holds one company import row as five strings, with the country referenced by name rather than by
 * any key.
 */
namespace ZENDAFEN
{
    public class ZENDAFENCompanyMasterImport
    {
        public string name;
        public string country_name;
        public string contact_info;
        public string location_info;
        public string property;
    };
}
