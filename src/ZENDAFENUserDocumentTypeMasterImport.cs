/*
 * Holds a document type name and its warning period, the period as unparsed text.
 */
namespace ZENDAFEN
{
    public class ZENDAFENUserDocumentTypeMasterImport
    {
        public string name;
        public string warning_period;
    };
}
