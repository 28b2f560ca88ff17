/*
 * Holds a sub-department name and strict_wo_list value, mirroring the department row's two fields.
 */
namespace ZENDAFEN
{
    public class ZENDAFENSubDepartmentMasterImport
    {

       public string name;
        public string strict_wo_list;
    };
}
