/*
 * Holds a sub-group name and the name of its parent group, both as strings.
 */
namespace ZENDAFEN
{
    public class ZENDAFENAssetSubGroupMasterImport
    {
        public string name;
        public string group_name;
    }
}
