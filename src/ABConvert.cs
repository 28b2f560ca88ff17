using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace ZENDAFEN
{
    /// <summary>
    /// Lenient conversions used across the services: a null, DBNull or unreadable value gives the
    /// type's empty value (0, "", false, DBMinimumDate) instead of throwing. Dates are handed out
    /// with Kind Utc, as DataAccess.CheckAndModifyParametersForQuery requires; their clock time is
    /// kept as it was given.
    /// </summary>
    internal static class ABConvert
    {
        /// <summary>
        /// Used both to write dates in ToDateTimeString and as the first exact format tried when
        /// reading; it has no fraction part, so milliseconds are lost when a date is written as
        /// text and read back.
        /// </summary>
        internal const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>Largest file, in bytes, that FileToByteArray hands back.</summary>
        internal const int MaxArrayLength = 2147483647;

        /// <summary>
        /// Shared no-date value. DateTime equality compares ticks only, so the == tests against it
        /// below match whatever Kind it carries.
        /// </summary>
        internal static DateTime DBMinimumDate => DataAccess.DBMinimumDate;

        /// <summary>Table of each master or document kind, as the SQL in DataAccess names it.</summary>
        static readonly Dictionary<ZENDAFENMenuMaster, string> m_TableNames = new Dictionary<ZENDAFENMenuMaster, string>
        {
            { ZENDAFENMenuMaster.MstRequestCategory, "mst_req_category" },
            { ZENDAFENMenuMaster.MstRequestOrganization, "mst_req_organization" },
            { ZENDAFENMenuMaster.MstRequestSeverity, "mst_req_severity" },
            { ZENDAFENMenuMaster.MstRequestStatus, "mst_req_status" },
            { ZENDAFENMenuMaster.MstRequestType, "mst_req_types" },
            { ZENDAFENMenuMaster.MstRequestPriority, "mst_req_priority" },
            { ZENDAFENMenuMaster.MstRequestDescriptionType, "mst_req_description_type" },
            { ZENDAFENMenuMaster.MstWorkOrderCategory, "mst_wo_category" },
            { ZENDAFENMenuMaster.MstWorkOrderStatus, "mst_wo_status" },
            { ZENDAFENMenuMaster.MstWorkOrderTaskAction, "mst_wo_task_action" },
            { ZENDAFENMenuMaster.MstWorkOrderTask, "mst_wo_task" },
            { ZENDAFENMenuMaster.MstSiteOwner, "mst_site_owners" },
            { ZENDAFENMenuMaster.MstSitePhysical, "mst_site_physical" },
            { ZENDAFENMenuMaster.MstSiteLogical, "mst_site_logical" },
            { ZENDAFENMenuMaster.MstSiteTimeRelated, "mst_site_info" },
            { ZENDAFENMenuMaster.MstSiteCategory, "mst_site_categories" },
            { ZENDAFENMenuMaster.MstSiteCandidateStatus, "mst_candidate_status" },
            { ZENDAFENMenuMaster.MstAssetDocumentType, "mst_ast_document_types" },
            { ZENDAFENMenuMaster.MstAssetType, "mst_ast_types" },
            { ZENDAFENMenuMaster.MstAssetSubGroup, "mst_ast_sub_group" },
            { ZENDAFENMenuMaster.MstAssetGroup, "mst_ast_group" },
            { ZENDAFENMenuMaster.MstAsset, "mst_ast_asset" },
            { ZENDAFENMenuMaster.MstInventoryCategory, "mst_inv_category" },
            { ZENDAFENMenuMaster.MstInventoryManufacturer, "mst_inv_manufacturers" },
            { ZENDAFENMenuMaster.MstInventoryStatus, "mst_inv_status" },
            { ZENDAFENMenuMaster.MstInventoryType, "mst_inv_type" },
            { ZENDAFENMenuMaster.MstInventoryWarehouses, "mst_inv_warehouses" },
            { ZENDAFENMenuMaster.MstInventoryItem, "mst_inv_item" },
            { ZENDAFENMenuMaster.MstInventoryActivity, "mst_inv_activity" },
            { ZENDAFENMenuMaster.MstUserDocumentRule, "mst_user_document_rules" },
            { ZENDAFENMenuMaster.MstUser, "mst_users" },
            { ZENDAFENMenuMaster.MstUserCountry, "mst_country" },
            { ZENDAFENMenuMaster.MstUserDepartment, "mst_departments" },
            { ZENDAFENMenuMaster.MstUserSubDepartment, "mst_sub_departments" },
            { ZENDAFENMenuMaster.MstUserCompany, "mst_company" },
            { ZENDAFENMenuMaster.MstUserProficiency, "mst_proficiency" },
            { ZENDAFENMenuMaster.MstUserDesignation, "mst_designations" },
            { ZENDAFENMenuMaster.MstUserOrigins, "mst_origins" },
            { ZENDAFENMenuMaster.MstUserStatus, "mst_user_status" },
            { ZENDAFENMenuMaster.MstUserDocumentType, "mst_user_document_types" },
            { ZENDAFENMenuMaster.MstProject, "mst_projects" },
            { ZENDAFENMenuMaster.MstProjectBusinessCategory, "mst_business_categories" },
            { ZENDAFENMenuMaster.MstProjectUnitDeliverable, "mst_unit_deliverable" },
            { ZENDAFENMenuMaster.MstProjectDeliverables, "mst_project_deliverables" },
            { ZENDAFENMenuMaster.MstCurrency, "mst_currencies" },
            { ZENDAFENMenuMaster.MstSurveyConfig, "mst_survey" },
            { ZENDAFENMenuMaster.MstUserGroup, "mst_user_group" },
            { ZENDAFENMenuMaster.MstCancellationReason, "mst_cancellation_reason" },
            { ZENDAFENMenuMaster.MstCompletionCode, "mst_completion_code" },
            { ZENDAFENMenuMaster.MstRejectionReason, "mst_rejection_reason" },
            { ZENDAFENMenuMaster.MstSnagPriority, "mst_snag_priority" },
            { ZENDAFENMenuMaster.EtWorkOrder, "et_work_order" },
            { ZENDAFENMenuMaster.EtWorkOrderTemplate, "et_work_order" },
            { ZENDAFENMenuMaster.EtRequest, "et_request" },
            { ZENDAFENMenuMaster.EtAsset, "et_assets" },
            { ZENDAFENMenuMaster.EtMaterialInstance, "et_inv_material_instance" },
            { ZENDAFENMenuMaster.EtUserDocument, "et_user_documents" },
            { ZENDAFENMenuMaster.EtSurvey, "et_survey" },
            { ZENDAFENMenuMaster.EtSnag, "et_snag" },
        };

        /// <summary>Masters that are only an id, a name and an inactive flag, with no screen of their own.</summary>
        static readonly HashSet<ZENDAFENMenuMaster> m_CommonMasters = new HashSet<ZENDAFENMenuMaster>
        {
            ZENDAFENMenuMaster.MstRequestCategory, ZENDAFENMenuMaster.MstRequestOrganization, ZENDAFENMenuMaster.MstRequestSeverity,
            ZENDAFENMenuMaster.MstRequestStatus, ZENDAFENMenuMaster.MstRequestType, ZENDAFENMenuMaster.MstWorkOrderCategory,
            ZENDAFENMenuMaster.MstWorkOrderStatus, ZENDAFENMenuMaster.MstWorkOrderTaskAction, ZENDAFENMenuMaster.MstSiteOwner,
            ZENDAFENMenuMaster.MstSiteCategory, ZENDAFENMenuMaster.MstSiteCandidateStatus, ZENDAFENMenuMaster.MstAssetDocumentType,
            ZENDAFENMenuMaster.MstAssetType, ZENDAFENMenuMaster.MstAssetGroup, ZENDAFENMenuMaster.MstInventoryCategory,
            ZENDAFENMenuMaster.MstInventoryManufacturer, ZENDAFENMenuMaster.MstInventoryStatus, ZENDAFENMenuMaster.MstInventoryType,
            ZENDAFENMenuMaster.MstInventoryActivity, ZENDAFENMenuMaster.MstUserProficiency, ZENDAFENMenuMaster.MstUserDesignation,
            ZENDAFENMenuMaster.MstUserOrigins, ZENDAFENMenuMaster.MstUserStatus, ZENDAFENMenuMaster.MstProjectBusinessCategory,
            ZENDAFENMenuMaster.MstCurrency, ZENDAFENMenuMaster.MstUserGroup, ZENDAFENMenuMaster.MstCancellationReason,
            ZENDAFENMenuMaster.MstCompletionCode, ZENDAFENMenuMaster.MstRejectionReason,
        };

        /// <summary>Master kind behind each short-list type (the two enums are numbered apart).</summary>
        static readonly Dictionary<ZENDAFENMasterListType, ZENDAFENMenuMaster> m_ListTypeMasters = new Dictionary<ZENDAFENMasterListType, ZENDAFENMenuMaster>
        {
            { ZENDAFENMasterListType.fltAssetDocumentType, ZENDAFENMenuMaster.MstAssetDocumentType },
            { ZENDAFENMasterListType.fltAssetType, ZENDAFENMenuMaster.MstAssetType },
            { ZENDAFENMasterListType.fltDesignation, ZENDAFENMenuMaster.MstUserDesignation },
            { ZENDAFENMasterListType.fltInventoryCategory, ZENDAFENMenuMaster.MstInventoryCategory },
            { ZENDAFENMasterListType.fltInventoryManufacturer, ZENDAFENMenuMaster.MstInventoryManufacturer },
            { ZENDAFENMasterListType.fltInventoryStatus, ZENDAFENMenuMaster.MstInventoryStatus },
            { ZENDAFENMasterListType.fltInventoryType, ZENDAFENMenuMaster.MstInventoryType },
            { ZENDAFENMasterListType.fltProficiency, ZENDAFENMenuMaster.MstUserProficiency },
            { ZENDAFENMasterListType.fltRequestCategory, ZENDAFENMenuMaster.MstRequestCategory },
            { ZENDAFENMasterListType.fltRequestOrganization, ZENDAFENMenuMaster.MstRequestOrganization },
            { ZENDAFENMasterListType.fltRequestSeverity, ZENDAFENMenuMaster.MstRequestSeverity },
            { ZENDAFENMasterListType.fltRequestStatus, ZENDAFENMenuMaster.MstRequestStatus },
            { ZENDAFENMasterListType.fltRequestType, ZENDAFENMenuMaster.MstRequestType },
            { ZENDAFENMasterListType.fltSiteOwner, ZENDAFENMenuMaster.MstSiteOwner },
            { ZENDAFENMasterListType.fltWorkOrderCategory, ZENDAFENMenuMaster.MstWorkOrderCategory },
            { ZENDAFENMasterListType.fltWorkOrderStatus, ZENDAFENMenuMaster.MstWorkOrderStatus },
            { ZENDAFENMasterListType.fltWorkOrderTaskAction, ZENDAFENMenuMaster.MstWorkOrderTaskAction },
            { ZENDAFENMasterListType.fltBusinessCategory, ZENDAFENMenuMaster.MstProjectBusinessCategory },
            { ZENDAFENMasterListType.fltCurrency, ZENDAFENMenuMaster.MstCurrency },
            { ZENDAFENMasterListType.fltCandidateStatus, ZENDAFENMenuMaster.MstSiteCandidateStatus },
            { ZENDAFENMasterListType.fltOrigins, ZENDAFENMenuMaster.MstUserOrigins },
            { ZENDAFENMasterListType.fltSiteCategory, ZENDAFENMenuMaster.MstSiteCategory },
            { ZENDAFENMasterListType.fltUserStatus, ZENDAFENMenuMaster.MstUserStatus },
            { ZENDAFENMasterListType.fltRequestPriority, ZENDAFENMenuMaster.MstRequestPriority },
            { ZENDAFENMasterListType.fltAssetSubGroup, ZENDAFENMenuMaster.MstAssetSubGroup },
            { ZENDAFENMasterListType.fltAssetGroup, ZENDAFENMenuMaster.MstAssetGroup },
            { ZENDAFENMasterListType.fltCountry, ZENDAFENMenuMaster.MstUserCountry },
            { ZENDAFENMasterListType.fltDepartment, ZENDAFENMenuMaster.MstUserDepartment },
            { ZENDAFENMasterListType.fltSubDepartment, ZENDAFENMenuMaster.MstUserSubDepartment },
            { ZENDAFENMasterListType.fltCompany, ZENDAFENMenuMaster.MstUserCompany },
            { ZENDAFENMasterListType.fltUnitDeliverable, ZENDAFENMenuMaster.MstProjectUnitDeliverable },
            { ZENDAFENMasterListType.fltProjectDeliverables, ZENDAFENMenuMaster.MstProjectDeliverables },
            { ZENDAFENMasterListType.fltSitePhysical, ZENDAFENMenuMaster.MstSitePhysical },
            { ZENDAFENMasterListType.fltSiteLogical, ZENDAFENMenuMaster.MstSiteLogical },
            { ZENDAFENMasterListType.fltUser, ZENDAFENMenuMaster.MstUser },
            { ZENDAFENMasterListType.fltWorkOrderNo, ZENDAFENMenuMaster.EtWorkOrder },
            { ZENDAFENMasterListType.fltProject, ZENDAFENMenuMaster.MstProject },
            { ZENDAFENMasterListType.fltAsset, ZENDAFENMenuMaster.MstAsset },
            { ZENDAFENMasterListType.fltWarehouses, ZENDAFENMenuMaster.MstInventoryWarehouses },
            { ZENDAFENMasterListType.fltInventoryItem, ZENDAFENMenuMaster.MstInventoryItem },
            { ZENDAFENMasterListType.fltWorkOrderMasterTask, ZENDAFENMenuMaster.MstWorkOrderTask },
            { ZENDAFENMasterListType.fltUserDocumentType, ZENDAFENMenuMaster.MstUserDocumentType },
            { ZENDAFENMasterListType.fltSiteTimeRelated, ZENDAFENMenuMaster.MstSiteTimeRelated },
            { ZENDAFENMasterListType.fltUserDocumentRule, ZENDAFENMenuMaster.MstUserDocumentRule },
            { ZENDAFENMasterListType.fltWorkOrderTemplate, ZENDAFENMenuMaster.EtWorkOrderTemplate },
            { ZENDAFENMasterListType.fltWorkOrderInstruction, ZENDAFENMenuMaster.MstWorkOrderTask },
            { ZENDAFENMasterListType.fltInventoryItemConsumable, ZENDAFENMenuMaster.MstInventoryItem },
            { ZENDAFENMasterListType.fltInventoryItemPart, ZENDAFENMenuMaster.MstInventoryItem },
            { ZENDAFENMasterListType.fltInventoryItemTool, ZENDAFENMenuMaster.MstInventoryItem },
            { ZENDAFENMasterListType.fltInventoryItemItem, ZENDAFENMenuMaster.MstInventoryItem },
            { ZENDAFENMasterListType.fltWarehousesVehicle, ZENDAFENMenuMaster.MstInventoryWarehouses },
            { ZENDAFENMasterListType.fltFLMTemplate, ZENDAFENMenuMaster.EtWorkOrderTemplate },
            { ZENDAFENMasterListType.fltSurveyTemplate, ZENDAFENMenuMaster.MstSurveyConfig },
            { ZENDAFENMasterListType.fltRequestDescriptionType, ZENDAFENMenuMaster.MstRequestDescriptionType },
            { ZENDAFENMasterListType.fltInventoryActivity, ZENDAFENMenuMaster.MstInventoryActivity },
            { ZENDAFENMasterListType.fltUserGroup, ZENDAFENMenuMaster.MstUserGroup },
            { ZENDAFENMasterListType.fltCancellationReason, ZENDAFENMenuMaster.MstCancellationReason },
            { ZENDAFENMasterListType.fltCompletionCode, ZENDAFENMenuMaster.MstCompletionCode },
            { ZENDAFENMasterListType.fltRejectionReason, ZENDAFENMenuMaster.MstRejectionReason },
            { ZENDAFENMasterListType.fltSnagPriority, ZENDAFENMenuMaster.MstSnagPriority },
        };

        /// <summary>
        /// Both a C# null and the DBNull that data rows hold for SQL NULL count as missing; every
        /// converter checks this first.
        /// </summary>
        static bool IsNull(object value)
        {
            return value == null || value == DBNull.Value;
        }

        internal static string ToString(object value)
        {
            // Invariant culture keeps a point as the decimal mark: 1.5 gives "1.5" whatever the
            // thread culture. Missing values give an empty string, never null, so callers can trim
            // or compare without a null check.
            return IsNull(value) ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Missing or unreadable input gives 0. Text and numbers round differently: text is
        /// truncated toward zero ("3.5" gives 3, "-2.9" gives -2), while a double goes through
        /// Convert, which rounds half to even (3.5 gives 4, 2.5 gives 2).
        /// </summary>
        internal static int ToInt32(object value)
        {
            if (IsNull(value))
                return 0;
            // Checked before the general path so an enum gives its underlying number.
            if (value is Enum)
                return Convert.ToInt32(value);
            // NumberStyles.Any lets thousands separators, signs and exponents through: "1,234.9"
            // reads as 1234.9 and gives 1234. Text that still fails to parse gives 0.
            if (value is string text)
                return decimal.TryParse(text.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal number) ? (int)number : 0;
            // Covers boxed numbers, bools (true gives 1) and other convertible values;
            // out-of-range numbers and types Convert cannot handle end in the catch.
            try
            {
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Same rules as ToInt32 without the cast: missing or unreadable input gives 0, and text is
        /// read with the invariant culture, so "2.5" is two and a half regardless of the thread
        /// culture.
        /// </summary>
        internal static double ToDouble(object value)
        {
            if (IsNull(value))
                return 0;
            if (value is string text)
                return double.TryParse(text.Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out double number) ? number : 0;
            try
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        internal static bool ToBool(object value)
        {
            if (IsNull(value))
                return false;
            if (value is bool flag)
                return flag;
            if (value is string text)
                return bool.TryParse(text.Trim(), out flag) ? flag : ToDouble(text) != 0;
            return ToDouble(value) != 0;
        }

        /// <summary>
        /// Goes through ToString, so both a Guid and its text work; Guid.TryParse accepts the
        /// hyphenated, braced, parenthesised and 32-digit forms. Missing or unreadable input gives
        /// Guid.Empty.
        /// </summary>
        internal static Guid ToGuid(object value)
        {
            return Guid.TryParse(ToString(value), out Guid guid) ? guid : Guid.Empty;
        }

        /// <summary>
        /// A DateTime keeps its clock time and is marked Utc; text is parsed; anything else,
        /// a zero date included, gives DBMinimumDate.
        /// </summary>
        internal static DateTime ToDateTime(object value)
        {
            // DateTime.MinValue, the default of an unset field, is treated as no date. Any other
            // value is relabelled Utc without being shifted, so 14:30 local stays 14:30.
            if (value is DateTime date)
                return date == DateTime.MinValue ? DBMinimumDate : DateTime.SpecifyKind(date, DateTimeKind.Utc);
            // Anything that is not a DateTime is read as invariant text, so a null, a number or a
            // bool ends as DBMinimumDate.
            return ToDateTimeFromString(ToString(value));
        }

        internal static DateTime ToDateTimeFromString(string value)
        {
            // CheckAndModifyParametersForQuery writes this all-zero text for a missing date, so
            // reading it back gives DBMinimumDate again.
            if (string.IsNullOrWhiteSpace(value) || value.StartsWith("0000-00-00"))
                return DBMinimumDate;
            // The fixed formats are tried on trimmed text first, and the general TryParse after
            // them picks up other invariant shapes. With DateTimeStyles.None, TryParse converts
            // text that carries a Z or an offset to local clock time before it is relabelled Utc.
            if (DateTime.TryParseExact(value.Trim(), new[] { DateTimeFormat, "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date)
                || DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date == DateTime.MinValue ? DBMinimumDate : DateTime.SpecifyKind(date, DateTimeKind.Utc);
            // Unreadable text is treated like a missing date rather than failing.
            return DBMinimumDate;
        }

        /// <summary>"yyyy-MM-dd HH:mm:ss", or an empty string for no date.</summary>
        internal static string ToDateTimeString(object value)
        {
            // Every input goes through ToDateTime, so null, DBNull, unreadable text and
            // DateTime.MinValue all reach the empty-string branch.
            DateTime date = ToDateTime(value);
            return date == DBMinimumDate ? string.Empty : date.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
        }

        internal static bool IsEmptyDataSet(DataSet ds)
        {
            // Only the first table is looked at, so a set whose first table is empty counts as
            // empty even when later tables have rows.
            return ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0;
        }

        internal static bool IsEmptyDataRowArray(DataRow[] rows)
        {
            return rows == null || rows.Length == 0;
        }

        internal static string ClassToJson<T>(T value)
        {
            // Uses Newtonsoft's default settings; a null value gives the text "null".
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>Null when the text is blank or does not read as the type.</summary>
        internal static object JsonToClass(Type type, string json)
        {
            // Blank text and text that Newtonsoft cannot read as the type both give null, so
            // callers test for null rather than catch.
            if (string.IsNullOrWhiteSpace(json))
                return null;
            try
            {
                return JsonConvert.DeserializeObject(json, type);
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static string DataTableToJSon(DataTable table)
        {
            // Newtonsoft writes a DataTable as a JSON array with one object per row, keyed by
            // column name; JsonToDataTable reads that shape back.
            return JsonConvert.SerializeObject(table);
        }

        internal static DataTable JsonToDataTable(string json)
        {
            // Blank or unreadable text gives null through JsonToClass.
            return JsonToClass(typeof(DataTable), json) as DataTable;
        }

        /// <summary>The table of a master or document kind, or an empty string for none.</summary>
        internal static string GetTableName(ZENDAFENMenuMaster master_type)
        {
            // EtWorkOrder and EtWorkOrderTemplate share one table. A kind missing from the table
            // gives an empty string, which callers must check before building SQL from it.
            return m_TableNames.TryGetValue(master_type, out string table_name) ? table_name : string.Empty;
        }

        internal static bool IsCommonMaster(ZENDAFENMenuMaster master_type)
        {
            // Plain membership in m_CommonMasters; a kind missing from that set counts as not
            // common.
            return m_CommonMasters.Contains(master_type);
        }

        internal static ZENDAFENMenuMaster ToMenuMaster(ZENDAFENMasterListType list_type)
        {
            // Several list types share one master (the five inventory item lists, the two work
            // order task lists, the two template lists and the two warehouse lists), so the
            // mapping cannot be reversed. An unmapped list type gives ZENDAFENMenuMaster.None.
            return m_ListTypeMasters.TryGetValue(list_type, out ZENDAFENMenuMaster master_type) ? master_type : ZENDAFENMenuMaster.None;
        }

        /// <summary>
        /// The file's bytes; null with size_exceeded set when the file is longer than max_length,
        /// null when it cannot be read.
        /// </summary>
        internal static byte[] FileToByteArray(string file_path, long max_length, out bool size_exceeded)
        {
            // Set before the try so every return path leaves the flag defined; only the two size
            // branches set it to true.
            size_exceeded = false;
            try
            {
                // FileInfo.Length throws for a missing file, which lands in the general catch. A
                // file exactly max_length long is still read: with max_length 1024, a 1024-byte
                // file passes and a 1025-byte file does not.
                if (new FileInfo(file_path).Length > max_length)
                {
                    size_exceeded = true;
                    return null;
                }
                return File.ReadAllBytes(file_path);
            }
            catch (OutOfMemoryException)
            {
                // Running out of memory while reading is reported as an oversized file.
                size_exceeded = true;
                return null;
            }
            catch (Exception)
            {
                // A missing file, a bad path or no access gives null with size_exceeded still
                // false, which is how callers tell this case from a size refusal.
                return null;
            }
        }

        /// <summary>One-way and repeatable: the same password always gives the same stored text.</summary>
        internal static string Encrypt(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                // Null hashes the same as an empty string. The text is taken as UTF-8 bytes and
                // hashed with SHA-256, and the 32-byte digest always gives 44 Base64 characters,
                // so the result has a fixed length.
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)));
            }
        }
    }
}
