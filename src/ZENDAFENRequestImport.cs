/*
 * Holds one request import row as strings, covering the request's classification, the people
 * involved, a series of lifecycle dates and two SLA values.
 */
namespace ZENDAFEN
{
    public class ZENDAFENRequestImport
    {
    public string project;
    public string site_logical;
    public string request_type;
    public string request_description_type;
    public string category;
    public string organization;
    public string priority;
    public string severity;
    public string requested_user;
    public string tt_id;
    public string owner;
    public string description;
    /// <summary>
    /// Each lifecycle date is a separate text field and no ordering between them is enforced, so
    /// for example a closed date earlier than the logged date is accepted here.
    /// </summary>
    public string date_requested;
    public string date_logged;
    public string date_confirmed;
    public string date_due;
    public string date_resolved;
    public string date_assigned;
    public string date_rejected;
    public string date_arrived;
    public string date_closed;
    public string assigned_to;
    public string sla_restoration;
    public string sla_transit;
    public string snag_description;
    };
}
