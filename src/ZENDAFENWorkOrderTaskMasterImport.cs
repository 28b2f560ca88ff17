/*
 * Holds one work order task row as strings, linking an asset and a PD_name by name, with version,
 * meter reading and inactive flag as unparsed text.
 */
namespace ZENDAFEN
{
    public class ZENDAFENWorkOrderTaskMasterImport
    {
        public string name;
        public string type;
        public string response_text;
        public string response_selection;
        public string code;
        public string version;
        public string meter_reading;
        public string asset_name;
        public string PD_name;
        public string inactive;

    };
}
