/*
 * Holds a unit name and its default rate, the rate kept as text rather than a number.
 */
namespace ZENDAFEN
{
    public class ZENDAFENUnitOfDeliverableMasterImport
    {
        public string name;
        public string UOD_Default_Rate;
    };
}
