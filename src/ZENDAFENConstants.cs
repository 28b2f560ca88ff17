/*
 * Holds three API key strings as constants: a general one, a mobile one and a web one.
 */
namespace ZENDAFEN
{
    public class ZENDAFENConstants
    {
        /// <summary>
        /// Const values are copied into calling assemblies at compile time, so changing one needs
        /// those callers rebuilt.
        /// </summary>
        public const string InternalAPI_Key = "<INTERNAL_API_KEY>";
        public const string InternalAPI_Key_Mobile = "<INTERNAL_API_KEY_MOBILE>";
        public const string InternalAPI_Key_Web = "<INTERNAL_API_KEY_WEB>";
    }  
}
