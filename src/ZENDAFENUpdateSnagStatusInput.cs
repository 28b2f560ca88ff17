/*
 * Carries one snag status change as data-contract fields: the snag id, the new status and closure
 * type, a string timestamp, a remark, and category and sub-category ids.
 */
using System;
using System.Runtime.Serialization;

namespace ZENDAFEN
{
    [DataContract()]
    public class ZENDAFENUpdateSnagStatusInput
    {
        [DataMember()] public int snag_id;
        [DataMember()] public ZENDAFENSnagStatus status;
        [DataMember()] public ZENDAFENClosureType closure_type;
        [DataMember()] public string time_stamp;
        [DataMember()] public int status_id;
        [DataMember()] public String status_remark;
        [DataMember()] public int category_id;
        [DataMember()] public int sub_category_id;
    }
}
