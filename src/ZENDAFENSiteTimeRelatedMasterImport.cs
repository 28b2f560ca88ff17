/*
 * Links a named item to a site by name, with its expiry date, attachment and inactive flag all as
 * text.
 */
namespace ZENDAFEN
{
    public class ZENDAFENSiteTimeRelatedMasterImport
    {
        public string Site_name;
        public string name;
        public string expirydate;
        public string fileattachment;
        public string inactive;

    };
}
