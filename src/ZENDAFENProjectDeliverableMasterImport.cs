/*
 * Holds one project deliverable row that refers to its project, unit, site and currency by name,
 * with rate, quantity and due date kept as raw text.
 */
namespace ZENDAFEN
{
    public class ZENDAFENProjectDeliverableMasterImport
    {
        public string name;
        public string project_name;
        public string unit_name;
        public string rate;
        public string site_name;
        public string qty;
        public string due_date;
        public string currency_name;
    };
}
