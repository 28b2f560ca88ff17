/*
 * Holds a department name and a strict_wo_list value, both as unparsed strings with no validation.
 */
namespace ZENDAFEN
{
    public class ZENDAFENDepartmentMasterImport
    {
        public string name;
        public string strict_wo_list;

    };
}
