using MySql.Data.MySqlClient;

namespace ZENDAFEN
{
    /// <summary>
    /// Holds a set query's sub type, its parameters and the inserted record id
    /// </summary>
    internal class SetDataInfo
    {
        /// <summary>
        /// SET QUERY TYPE
        /// </summary>
        internal DataAccess.SetQuerySubType setQuerySubType;
        /// <summary>
        /// SET QUERY PARAMETERS
        /// </summary>
        internal QueryParamML[] objParameters;

        /// <summary>
        /// INSERTED RECORD ID
        /// </summary>
        internal long NewInsertedID;

        /// <summary>
        /// Constructor
        /// </summary>
        public SetDataInfo(DataAccess.SetQuerySubType set_query_subType, params QueryParamML[] obj_Parameters)
        {
            // NewInsertedID is not set here; it keeps the default 0 until the insert's id is
            // assigned.
            this.setQuerySubType = set_query_subType;
            this.objParameters = obj_Parameters;
        }
    }
}
