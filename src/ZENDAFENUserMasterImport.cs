/*
 * Holds one user import row as a flat list of public string fields: identity and organisation,
 * contact numbers, travel and vehicle documents, location, notification and tracking settings, a
 * project and ten numbered generic slots. Every value is text and null until set, so flags,
 * timeouts and versions are not parsed or checked here.
 */
namespace ZENDAFEN
{
    public class ZENDAFENUserMasterImport
    {
    public string Userid;
    public string company;
    public string user_group;
    public string department;
    public string subdepartment;
    public string designation;
    public string name;
    public string fenlavio_email;
    public string origin;
    public string passport_no;
    public string function;
    public string main_proficiency;
    public string alt_proficiency;
    /// <summary>
    /// Mobile numbers come in two numbered pairs, each pairing a cc_mobile_no field with the
    /// mobile_no field of the same number.
    /// </summary>
    public string cc_mobile_no_1;
    public string mobile_no_1;
    public string cc_mobile_no_2;
    public string mobile_no_2;
    public string visa_no;
    public string id_no;
     /// <summary>
     /// Two licence plate fields are kept, one with an _import suffix and one without, both plain
     /// strings.
     /// </summary>
     public string car_license_plate_import;
      public string car_license_plate;
    public string country;
    public string location;
    public string active_on_shift;
    public string assistance_required;
    public string team;
    public string apk_version;
    public string gcm_registration_id;
    public string notification_settings;
    public string use_tracking;
    public string allow_sms;
    public string allow_mail;
    public string allow_push;
    public string tracking_timeout;
    public string uuid;
        
        public string project;
        public string udf_value_1;
        public string udf_value_2;
        public string udf_value_3;
        public string udf_value_4;
        public string udf_value_5;
        public string udf_value_6;
        public string udf_value_7;
        public string udf_value_8;
        public string udf_value_9;
        public string udf_value_10;

    };
}
