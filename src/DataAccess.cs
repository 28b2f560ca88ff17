/*
 * Static constructor fills the get and set subquery maps before any member is used; a helper
 * renders enum values as SQL CASE branches.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;

namespace ZENDAFEN
{
    internal partial class DataAccess
    {
        public static DateTime DBMinimumDate;
        private static Dictionary<GetQuerySubType, String> m_ListGetSubQuery;
        internal static Dictionary<SetQuerySubType, String> m_ListSetSubQuery;

        static DataAccess()
        {
            // Earliest value SQL Server datetime accepts.
            DBMinimumDate = SqlDateTime.MinValue.Value;
            m_ListGetSubQuery = new Dictionary<GetQuerySubType, string>();
            m_ListSetSubQuery = new Dictionary<SetQuerySubType, string>();

            // Both maps are created first so the populate methods can fill them.
            PopulateAllGetSubQueries();
            PopulateAllSetSubQueries();
        }

        internal static String GetEnumCaseQuery(Type enum_type)
        {
            String strReturnValue = String.Empty;

            Array enum_values = Enum.GetValues(enum_type);
            // Requires an int-based enum; e.g. Red = 1 adds " when 1 then 'Red' ".
            foreach (int enum_value in enum_values)
                strReturnValue += String.Format(" when {0} then '{1}' ", enum_value, Enum.GetName(enum_type, enum_value));

            return strReturnValue;
        }
    }
}
