/*
 * Holds a single name string as the whole import record; it is null until set.
 */
namespace ZENDAFEN
{
    public class ZENDAFENCommonMasterImport
    {
        public string name;
    }
}
