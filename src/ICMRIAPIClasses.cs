/*
 * Contract for objects that check themselves against a ZENDAFENMenuMaster and reset their data.
 */
namespace ZENDAFEN
{
    public interface ICMRIAPIClasses
    {
        ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type);
        void SetDefaultValuesAndCleanData();
    }
}
