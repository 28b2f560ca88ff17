/*
 * Holds a priority name with its two SLA hour values, kept as text rather than numbers.
 */
namespace ZENDAFEN
{
    public class ZENDAFENRequestPriorityMasterImport
    {
        public string name;
        public string sla_hours;
        public string sla_transit_hours;
    }
}
