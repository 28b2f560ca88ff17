/*
 * Holds one country import row as four strings: full and short name plus location and contact
 * text.
 */
namespace ZENDAFEN
{
    public class ZENDAFENCountryMasterImport
    {
        public string name;
        public string short_name;
        public string location_info;
        public string contact_info;
    }
}
