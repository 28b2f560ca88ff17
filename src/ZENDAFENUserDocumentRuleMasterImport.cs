/*
 * Holds one rule row that ties a user document type to a department, sub-department, designation,
 * function and proficiency, each by name.
 */
namespace ZENDAFEN
{
    public class ZENDAFENUserDocumentRuleMasterImport
    {
        public string name;
        public string department_name;
        public string sub_department;
        public string designation;
        public string function;
        public string proficiency;
        public string user_document_type;
    };
}
