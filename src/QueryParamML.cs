using System;
using MySql.Data.MySqlClient;

namespace ZENDAFEN
{
    /// <summary>
    /// How a query parameter is bound; ReplaceInQuery splices its text into the SQL instead.
    /// </summary>
    enum ParamTypeML
    {
        Bool,
        Date,
        DateTime,
        Decimal,
        Guid,
        Int,
        ReplaceInQuery,
        String,
        TimeStamp
    }

    class QueryParamML
    {
        internal ParamTypeML m_ParamType;
        internal string m_ParamName = string.Empty;
        internal object m_ParamValue;


        /// <summary>
        /// For String parameters, the literal text "u000du000a" (an escape with its backslashes
        /// lost) is turned back into CRLF. Int and Decimal values are converted through ABConvert;
        /// every other type is stored as given.
        /// </summary>
        internal QueryParamML(ParamTypeML paramType, object paramValue)
        {
            if (paramType == ParamTypeML.String)
            {
                paramValue = ABConvert.ToString(paramValue).Replace("u000du000a", "\r\n");
            }

            m_ParamType = paramType;

            if (paramType == ParamTypeML.Int)
            {
                m_ParamValue = ABConvert.ToInt32(paramValue);
            }
            else if (paramType == ParamTypeML.Decimal)
            {
                m_ParamValue = ABConvert.ToDouble(paramValue);
            }
            else
            {
                m_ParamValue = paramValue;
            }

        }

        /// <summary>
        /// This overload stores a named parameter exactly as given, with no conversion or
        /// line-break restoration.
        /// </summary>
        internal QueryParamML(ParamTypeML paramType, string paramName, object paramValue)
        {
            m_ParamName = paramName;
            m_ParamType = paramType;
            m_ParamValue = paramValue;
        }
    }
}
