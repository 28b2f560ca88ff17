/*
 * Static checks on input values, each returning a bool. IsValidGUID and IsValidEmail first call
 * IsValidString, so null, empty and whitespace-only values fail in both.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;

namespace ZENDAFEN
{
    public class ZENDAFENValidateData
    {
        public static bool IsValidNumericInput(string Inputtxt, float maxLimit, float minlimit)
        {
            double value = ABConvert.ToDouble(Inputtxt);
            // Both bounds are inclusive, and the maximum comes before the minimum in the parameter
            // list. With max 10 and min 0, "10" passes and "10.5" fails.
            if (value > maxLimit || value < minlimit)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True when ds is null, has no tables or has only empty tables. The first table that has a
        /// row returns false.
        /// </summary>
        public static bool IsNotValidDataSet(DataSet ds)
        {
            if (ds == null || ds.Tables.Count <= 0)
            {
                return true;
            }

            foreach (DataTable dt in ds.Tables)
            {
                if (dt.Rows.Count > 0)
                {
                    return false;
                }
            }

            return true;
        }

        public static bool IsValidGUID(object objID)
        {
            Guid gd;
            
            if (!IsValidString(objID) || ABConvert.ToString(objID) == Guid.Empty.ToString())
            {
                return false;
            }
           
            // Format "D" requires 32 hex digits in hyphenated 8-4-4-4-12 groups, so a value in
            // braces or a bare 32-digit string fails.
            if (!Guid.TryParseExact(objID.ToString(), "D", out gd))
            {
                return false;
            }

            return true;
        }

        public static bool IsValidString(object strObject)
        {

            if (String.IsNullOrWhiteSpace(ABConvert.ToString(strObject)))
            {
                return false;
            }

            return true;
        }

        public static bool IsValidEmail(object mailID)
        {
            if (!IsValidString(mailID))
            {
                return false;
            }

            if (!Regex.Match(ABConvert.ToString(mailID).Trim(), "^([_a-z0-9-]+(\\.[_a-z0-9-]+)*@[a-z0-9-]+(\\.[a-z0-9-]+)*(\\.[a-z]{2,4}))$", RegexOptions.IgnoreCase).Success)
            {
                return false;
            }

            return true;
        }
    }
}
