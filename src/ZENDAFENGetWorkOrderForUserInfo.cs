/*
 * Serves as a data contract for a work order as exchanged with the service. It carries plain
 * values plus a set of IDName references, and each reference starts as an empty instance.
 * Deserialization can leave those references null, so SetDefaultValuesAndCleanData is meant to run
 * on received objects before their members are read. IsValid accepts any content.
 */
using System.Runtime.Serialization;

namespace ZENDAFEN
{
    /// <summary>
    /// Only members marked DataMember are serialized, and DataContractSerializer matches them by
    /// these exact field names, so renaming a field changes the wire format.
    /// </summary>
    [DataContract]
    public class ZENDAFENGetWorkOrderForUserInfo:ICMRIAPIClasses
    {
        [DataMember]
        public int id;
        [DataMember]
        public IDName Request;
        [DataMember]
        public IDName Company;
        [DataMember]
        public IDName Department;
        [DataMember]
        public IDName Sub_Department;
        [DataMember]
        public IDName Site;
        [DataMember]
        public IDName Site_L;
        [DataMember]
        public string WO_Category;
        [DataMember]
        public IDName wo_status;
        [DataMember]
        public int vno;
        [DataMember]
        public string status;
        [DataMember]
        public string description;
        [DataMember]
        public string instructions;
        /// <summary>
        /// Each date and each _End partner travels as a string; nothing in this class parses or
        /// checks its format.
        /// </summary>
        [DataMember]
        public string Date_Created;
        [DataMember]
        public string Date_Created_End;
        [DataMember]
        public string Date_Scheduled;
        [DataMember]
        public string Date_Scheduled_End;
        [DataMember]
        public string Date_Started;
        [DataMember]
        public string Date_Started_End;
        [DataMember]
        public string Date_Due; 
        [DataMember]
        public string Date_Due_End;
        [DataMember]
        public string Date_Closed;
        [DataMember]
        public string Date_Closed_End;
        [DataMember]
        public string tag;  
        [DataMember]
        public int duration_default;
        [DataMember]
        public string template_name;        
        [DataMember]
        public IDName work_order_template;
        [DataMember]
        public string Discarded_Template;
        [DataMember]
        public IDName Project;  
        [DataMember]
        public IDName PD;
        [DataMember]
        public IDName Business_Category;
        [DataMember]
        public int frequency;
        [DataMember]
        public bool frequency_template;
        [DataMember]
        public string filepath;    
        /// <summary>
        /// DataContractSerializer does not run this constructor when it builds an instance from
        /// input, so these defaults apply only to objects created in code.
        /// </summary>
        public ZENDAFENGetWorkOrderForUserInfo()
        {
            Request = new IDName(); 
            Company = new IDName();
            Department = new IDName();
            Sub_Department = new IDName();
            Site = new IDName();
            Site_L = new IDName();
            wo_status = new IDName();
            work_order_template = new IDName();
            Project = new IDName();
            PD = new IDName();
            Business_Category = new IDName();
        }
        /// <summary>
        /// Only the IDName references are touched: each null one gets a new empty instance, while
        /// strings, ints and the bool keep whatever was received. Run it after deserialization so
        /// later code can read members such as Company without null checks.
        /// </summary>
        public void SetDefaultValuesAndCleanData()
        {
            if (Request == null)
                Request = new ZENDAFEN.IDName(); 
            if (Company == null)
                Company = new ZENDAFEN.IDName(); 
            if (Department == null)
                Department = new ZENDAFEN.IDName(); 
            if (Sub_Department == null)
                Sub_Department = new ZENDAFEN.IDName(); 
            if (Site == null)
                Site = new ZENDAFEN.IDName(); 
            if (Site_L == null)
                Site_L = new ZENDAFEN.IDName(); 
            if (wo_status == null)
                wo_status = new ZENDAFEN.IDName(); 
            if (work_order_template == null)
                work_order_template = new ZENDAFEN.IDName(); 
            if (Project == null)
                Project = new ZENDAFEN.IDName(); 
            if (PD == null)
                PD = new ZENDAFEN.IDName(); 
            if (Business_Category == null)
                Business_Category = new ZENDAFEN.IDName(); 
        }

        /// <summary>
        /// Returns Ok with an empty message whatever master_type and the field values are.
        /// </summary>
        public ABServiceRetObject IsValid(ZENDAFENMenuMaster master_type)
        {   
            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.InvalidData,"InvalidData"); 
            return new ABServiceRetObject( APIReturnCode.Ok, "");
        }
    }  
}
