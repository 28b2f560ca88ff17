/*
 * Holds one work order import row as strings: organisation and site references, description and
 * instructions, four dates, tag and template, project links, frequency, assignees and ten numbered
 * generic slots.
 */
namespace ZENDAFEN
{
    public class ZENDAFENWorkOrderImport
    {
    public string company;
    public string department;
    public string sub_department;
    public string logical_site;
    public string physical_site;
    public string category;
    public string description;
    public string instructions;

    public string Date_Scheduled;
    public string Date_Started;
    public string Date_Due;
    public string Date_Closed;
    public string tag;
    public string template;
    public string project;
    public string project_deliverable;
    public string business_category;
    public string frequency;
    /// <summary>
    /// Assigned user ids arrive as one string, so any list inside it is not split by this class.
    /// </summary>
    public string assigned_to_user_ids;
		public string udf1;
		public string udf2;
		public string udf3;
		public string udf4;
		public string udf5;
		public string udf6;
		public string udf7;
		public string udf8;
		public string udf9;
		public string udf10;

    };
}
