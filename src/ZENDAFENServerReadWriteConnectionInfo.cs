/*
 * Holds a serializable pair of connection settings, one for reads and one for writes; the
 * constructor fills both, but deserialized copies may hold null where a member is absent.
 */
namespace ZENDAFEN
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class ZENDAFENServerReadWriteConnectionInfo
    {
        [System.Runtime.Serialization.DataMemberAttribute]
        public ZENDAFENServerConnectionInfo read;
        [System.Runtime.Serialization.DataMemberAttribute]
        public ZENDAFENServerConnectionInfo write;
        public ZENDAFENServerReadWriteConnectionInfo()
        {
            read = new ZENDAFENServerConnectionInfo();
            write = new ZENDAFENServerConnectionInfo();
        }
    }
}
