/*
 * Holds one project import row; company, department and owner are referenced by name, while the
 * start and end dates and the active flag stay as unparsed text.
 */
namespace ZENDAFEN
{
    public class ZENDAFENProjectMasterImport
    {
        public string BusinessCategory;
        public string company;
        public string department;
        public string name;
        public string ProjectStartDate;
        public string ProjectEndDate;
        public string Active;
        public string strict_wo_list;
        public string owner;
    };
}
