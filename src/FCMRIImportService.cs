/*
 * Imports master data and transaction rows that arrive as a JSON array of sheet rows, saving them
 * one at a time and reporting which rows failed. Import_Master picks a row class by menu master
 * type and checks the first row for its key column. It then turns each row into an info object and
 * passes it to the matching FCMRIDataService save call, counting successes and adding failures to
 * a table. Text references to other masters go through GetID, which resolves names to ids from a
 * thread-static cache of short lists that Import_Master clears at the start of each run, and which
 * may create a missing common master record and add it to that cache. GetDataTable loads those
 * short lists through FCMRIDataService.ShortList_Master.
 */
namespace ZENDAFEN
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Static and internal, so its only state is the thread-static lookup cache below. Every call
    /// works through the APIExtendedData it is given, and that object's user id keys the cache.
    /// </summary>
    internal static class FCMRIImportService
    {
        #region Support Data

        /// <summary>
        /// Per-user cache of lookup tables, keyed by user id and then by list type. It lives in a
        /// thread-static field, so imports running side by side on other threads do not share it,
        /// and it is set to null at the start of each import.
        /// </summary>
        [ThreadStatic]
        static Dictionary<int, Dictionary<ZENDAFENMasterListType, DataTable>> dicSupportData;
      
        #endregion Support Data

        #region Import Master

        /// <summary>
        /// Entry point for one import. master_type chooses the row class and the save call, and
        /// json_data is the sheet as a JSON array of objects. Unreadable, empty or key-less input
        /// returns an InvalidData result. Otherwise the result is Ok, its message counts successes
        /// and failures, and its JsonDataTable lists the failed rows. A row that fails validation
        /// or saving is recorded and the loop moves on to the next row, so a call can return Ok
        /// even when no row was stored.
        /// </summary>
        internal static ABServiceRetObject Import_Master(
            ZENDAFENMenuMaster master_type,
            string format,
            string json_data,
            string from_date,
            string to_date)
        {
            // Starts as Error so that the early return below reports failure. Inside the loops the
            // same variable is overwritten by each save's result. At the end it is replaced by a
            // fresh Ok object, so no single row's result becomes the return value.
            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            APIExtendedData apiData = APIExtendedData.GetExtendedData(retObj, false);
            // Without extended data there is no user id for the lookup cache and nothing to pass
            // to the save calls. The run therefore stops before json_data is read and returns the
            // Error object built above.
            if (apiData == null)
            {
                return retObj;
            }

            if (format == null)
                format = "";
            // Clears the lookup cache so that lists cached by an earlier import on this thread are
            // loaded again, and GetID rebuilds the cache lazily. Because the field is
            // thread-static, this reset touches only the current thread's cache.
            dicSupportData = null;

            // Rows that fail validation or saving are collected here. Its columns come from
            // ZENDAFENUtility.AddInFail.
            DataTable dtFail = new DataTable();
            // Counts rows whose save returned Ok, and together with the row count of dtFail it
            // forms the summary message. Rows skipped by validation never reach a save and appear
            // only in dtFail.
            int total_success = 0;

            DateTime fromDate;
            DateTime toDate;
            if (from_date != null && (!String.IsNullOrWhiteSpace(from_date)))
            {
                fromDate = ABConvert.ToDateTimeFromString(from_date);
            }
            else
            {
                fromDate = ABConvert.DBMinimumDate;
            }
            if (to_date != null && (!String.IsNullOrWhiteSpace(to_date)))
            {
                toDate = ABConvert.ToDateTimeFromString(to_date);
            }
            else
            {
                toDate = ABConvert.DBMinimumDate;
            }

            // Common masters share one row class that holds just a name, and one save call,
            // SaveUpdate_CommonMaster, which is given master_type. Every other type goes to the
            // switch below, where each case has its own row class and save call.
            if (ABConvert.IsCommonMaster(master_type))
            {
                var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENCommonMasterImport>), json_data) as List<ZENDAFENCommonMasterImport>;
                // The three checks below judge the whole sheet, not a single row. A null list
                // means the JSON did not fit the row class, and an empty list has nothing to
                // import. A null name on the first row is taken to mean the column is absent. Only
                // the first row is tested for the column, so if that row's name is an empty string
                // rather than null, the sheet passes here and that row then fails the blank check.
                if (rows == null)
                {
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                }
                else if (rows.Count == 0)
                {
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                }
                else if (rows[0].name == null)
                {
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                }
                // Each row is validated and saved on its own. i is the zero-based position in the
                // parsed list, and AddInFail receives it, so each failure entry points back to its
                // row by that index.
                for (int i = 0; i < rows.Count; i++)
                {
                    var c = rows[i];
                    if (string.IsNullOrWhiteSpace(c.name))
                    {
                        // A blank or whitespace-only name is recorded with an empty label, and the
                        // row is skipped without calling the save.
                        ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                        continue;
                    }
                    // A fresh info object is built for each row, with id 0 and inactive false. The
                    // common row class has no inactive cell, so every record imported here starts
                    // active.
                    ZENDAFENCommonMasterInfo info = new ZENDAFENCommonMasterInfo();
                    info.id = 0;
                    info.name = c.name;
                    info.inactive = false;
                    // The save result replaces retObj. A non-Ok result has its Message copied into
                    // the failure table against the row's name, and an Ok result adds one to
                    // total_success.
                    retObj = FCMRIDataService.SaveUpdate_CommonMaster(apiData, master_type, true, info);
                    if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                    {
                        ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                    }
                    else
                    {
                        total_success++;
                    }
                }
            }
            else
            {
                // Each case follows the shape of the common branch: deserialize into its own row
                // class, run the same three sheet checks, then build and save one info object per
                // row. A master_type that is neither common nor listed here matches no case. It
                // reads nothing and ends with an Ok result whose message is just the prefix.
                switch (master_type)
                {
                    // Request priorities add two SLA figures to the name. service_impact is set to
                    // false for every imported row.
                    case ZENDAFENMenuMaster.MstRequestPriority:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENRequestPriorityMasterImport>), json_data) as List<ZENDAFENRequestPriorityMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENRequestPriorityMasterInfo info = new ZENDAFENRequestPriorityMasterInfo();
                                info.id = 0;
                                info.name = c.name;
                                info.inactive = false;
                                info.service_impact = false;
                                info.SLA_Hours = ABConvert.ToDouble(c.sla_hours);
                                info.SLA_TransitHours = ABConvert.ToDouble(c.sla_transit_hours);
                                retObj = FCMRIDataService.SaveUpdate_RequestPriorityMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Asset subgroups link to their parent group by name. The group is resolved
                    // for each row through GetID against the asset group list.
                    case ZENDAFENMenuMaster.MstAssetSubGroup:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENAssetSubGroupMasterImport>), json_data) as List<ZENDAFENAssetSubGroupMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENAssetSubGroupMasterInfo info = new ZENDAFENAssetSubGroupMasterInfo();
                                info.id = 0;
                                info.name = c.name;
                                info.inactive = false;
                                // For a group_name of "Generators", GetID returns the id of the
                                // cached asset group row with that name. If there is none and the
                                // list is a common master, GetID creates one and returns the new
                                // id. A blank name or a failed lookup gives 0, and the row is
                                // still saved with group id 0.
                                info.group.id = GetID(apiData, ZENDAFENMasterListType.fltAssetGroup, c.group_name);
                                retObj = FCMRIDataService.SaveUpdate_AssetSubGroupMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Countries need both a name and a short name. The checks run in order, so a
                    // row missing both is reported only for its name.
                    case ZENDAFENMenuMaster.MstUserCountry:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENCountryMasterImport>), json_data) as List<ZENDAFENCountryMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                else if (string.IsNullOrWhiteSpace(c.short_name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Short Name cannot be left blank");
                                    continue;
                                }
                                // location_info and contact_info are copied exactly as the sheet
                                // gives them, with no conversion or check.
                                ZENDAFENCountryMasterInfo info = new ZENDAFENCountryMasterInfo();
                                info.id = 0;
                                info.name = c.name;
                                info.short_name = c.short_name;
                                info.location_info = c.location_info;
                                info.contact_info = c.contact_info;
                                retObj = FCMRIDataService.SaveUpdate_CountryMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Departments carry the strict work-order list flag from the sheet. This case
                    // resolves no references, so GetID is never called and the lookup cache stays
                    // empty for the whole import.
                    case ZENDAFENMenuMaster.MstUserDepartment:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENDepartmentMasterImport>), json_data) as List<ZENDAFENDepartmentMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENDepartmentMasterInfo info = new ZENDAFENDepartmentMasterInfo();
                                info.id = 0;
                                info.name = c.name;
                                // Only "YES", in any letter case, sets the strict work-order list
                                // flag; a blank or missing cell leaves it off.
                                info.strict_wo_list = ABConvert.ToString(c.strict_wo_list).ToUpper() == "YES" ? true : false;
                                info.inactive = false;
                                retObj = FCMRIDataService.SaveUpdate_DepartmentMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Sub-departments are imported the same way as departments. The sheet sets no
                    // parent department, only the name and the strict flag.
                    case ZENDAFENMenuMaster.MstUserSubDepartment:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENSubDepartmentMasterImport>), json_data) as List<ZENDAFENSubDepartmentMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENSubDepartmentMasterInfo info = new ZENDAFENSubDepartmentMasterInfo();
                                info.id = 0;
                                info.name = c.name;
                                // Only "YES", in any letter case, sets the strict work-order list
                                // flag; a blank or missing cell leaves it off.
                                info.strict_wo_list = ABConvert.ToString(c.strict_wo_list).ToUpper() == "YES" ? true : false;
                                info.inactive = false;
                                retObj = FCMRIDataService.SaveUpdate_SubDepartmentMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Companies need a country name as well as a name. A blank country fails the
                    // row before any lookup, so every row that passes sends a non-blank name to
                    // GetID. GetID can still return 0 if the country list cannot be loaded or a
                    // new country cannot be created.
                    case ZENDAFENMenuMaster.MstUserCompany:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENCompanyMasterImport>), json_data) as List<ZENDAFENCompanyMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                if (string.IsNullOrWhiteSpace(c.country_name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Country Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENCompanyMasterInfo info = new ZENDAFENCompanyMasterInfo();
                                info.id = 0;
                                info.name = c.name;
                                info.country.id = GetID(apiData, ZENDAFENMasterListType.fltCountry, c.country_name);
                                info.contact_info = c.contact_info;
                                info.location_info = c.location_info;
                                info.property = c.property;
                                retObj = FCMRIDataService.SaveUpdate_CompanyMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    case ZENDAFENMenuMaster.MstProjectUnitDeliverable:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENUnitOfDeliverableMasterImport>), json_data) as List<ZENDAFENUnitOfDeliverableMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENUnitDeliverableMasterInfo info = new ZENDAFENUnitDeliverableMasterInfo();
                                info.id = 0;
                                info.name = c.name;
                                info.UOD_Default_Rate = ABConvert.ToDouble(c.UOD_Default_Rate);
                                info.inactive = false;
                                retObj = FCMRIDataService.SaveUpdate_UnitDeliverableMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Project deliverables resolve four references by name: project, unit, site
                    // and currency. Each comes from its own cached list, so a sheet with many rows
                    // loads each list once per import rather than once per row.
                    case ZENDAFENMenuMaster.MstProjectDeliverables:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENProjectDeliverableMasterImport>), json_data) as List<ZENDAFENProjectDeliverableMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENProjectDeliverablesMasterInfo info = new ZENDAFENProjectDeliverablesMasterInfo();
                                info.id = 0;
                                info.Name = c.name;
                                info.Projects.id = GetID(apiData, ZENDAFENMasterListType.fltProject, c.project_name);
                                info.Unit_Of_Deliverable.id = GetID(apiData, ZENDAFENMasterListType.fltUnitDeliverable, c.unit_name);
                                info.Rate = ABConvert.ToDouble(c.rate);
                                // The site column is matched against the physical site list, the
                                // same list that site time-related rows use, and that work orders
                                // use when they have no logical site.
                                info.Site.id = GetID(apiData, ZENDAFENMasterListType.fltSitePhysical, c.site_name);
                                // The quantity is converted to an integer with ABConvert.ToInt32.
                                info.Deliverable_Quantity = ABConvert.ToInt32(c.qty);
                                // The due date is parsed with ABConvert.ToDateTimeFromString and
                                // written back with ABConvert.ToDateTimeString, so the stored text
                                // follows ABConvert's format rather than the sheet's.
                                info.Due_Date = ABConvert.ToDateTimeString(ABConvert.ToDateTimeFromString(c.due_date));
                                info.currencies.id = GetID(apiData, ZENDAFENMasterListType.fltCurrency, c.currency_name);
                                info.inactive = false;
                                retObj = FCMRIDataService.SaveUpdate_ProjectDeliverablesMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Physical sites take an owner and a country by name, coordinates as doubles,
                    // and ten user-defined text values. Category and site type are stored as raw
                    // text and are not looked up.
                    case ZENDAFENMenuMaster.MstSitePhysical:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENSitePhysicalMasterImport>), json_data) as List<ZENDAFENSitePhysicalMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENSitePhysicalMasterInfo info = new ZENDAFENSitePhysicalMasterInfo();
                                info.id = 0;
                                info.Name = c.name;
                                info.Owner.id = GetID(apiData, ZENDAFENMasterListType.fltSiteOwner, c.owner_name);
                                info.Category = c.site_category;
                                info.SiteType = c.site_type;
                                info.Latitude = ABConvert.ToDouble(c.Latitude);
                                info.Longitude = ABConvert.ToDouble(c.Longitude);
                                // Here the country column is named Country, where companies use
                                // country_name. Both resolve against the same country list.
                                info.Country.id = GetID(apiData, ZENDAFENMasterListType.fltCountry, c.Country);
                                info.Region = c.Region;
                                info.Area = c.Area;
                                info.Address = c.Address;
                                info.Road_access = c.Road_access;
                                info.Access_Procedure = c.Access_Procedure;
                                info.Notes = c.Notes;
                                // The ten udf cells map in order to udf_value_1 through
                                // udf_value_10 with no conversion. The same mapping appears in
                                // several cases below.
                                info.udf.udf_value_1 = c.udf_value_1;
                                info.udf.udf_value_2 = c.udf_value_2;
                                info.udf.udf_value_3 = c.udf_value_3;
                                info.udf.udf_value_4 = c.udf_value_4;
                                info.udf.udf_value_5 = c.udf_value_5;
                                info.udf.udf_value_6 = c.udf_value_6;
                                info.udf.udf_value_7 = c.udf_value_7;
                                info.udf.udf_value_8 = c.udf_value_8;
                                info.udf.udf_value_9 = c.udf_value_9;
                                info.udf.udf_value_10 = c.udf_value_10;
                                retObj = FCMRIDataService.SaveUpdate_SitePhysicalMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Logical sites copy most cells straight through as text. Only the coordinates
                    // are converted to doubles, and RFS_Date and GPON_Migration_Date are
                    // reformatted. Two references are looked up: the physical site and the
                    // candidate status.
                    case ZENDAFENMenuMaster.MstSiteLogical:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENSiteLogicalMasterImport>), json_data) as List<ZENDAFENSiteLogicalMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENSiteLogicalMasterInfo info = new ZENDAFENSiteLogicalMasterInfo();
                                info.id = 0;
                                info.Name = c.name;
                                // site_physical holds the physical site's name, and GetID resolves
                                // it against the physical site list.
                                info.SitePhysical.id = GetID(apiData, ZENDAFENMasterListType.fltSitePhysical, c.site_physical);
                                info.Gen2 = c.Gen2;
                                info.Gen3 = c.Gen3;
                                info.LTE = c.LTE;
                                info.L_latitude = ABConvert.ToDouble(c.L_latitude);
                                info.L_longitude = ABConvert.ToDouble(c.L_longitude);
                                info.GID = c.GID;
                                info.DPAS_Code = c.DPAS_Code;
                                info.Sub_Area = c.Sub_Area;
                                info.L_Address = c.L_Address;
                                info.L_Road_Access = c.L_Road_Access;
                                info.PAT_Date = c.PAT_Date;
                                info.Building_Name = c.Building_Name;
                                info.Floor_Number = c.Floor_Number;
                                info.Room_Type = c.Room_Type;
                                info.Site_Boundary = c.Site_Boundary;
                                info.Shared = c.Shared;
                                info.ETC_Site_ID = c.ETC_Site_ID;
                                info.L_Access_Procedure = c.L_Access_Procedure;
                                info.Site_Priority = c.Site_Priority;
                                info.Entry_Key = c.Entry_Key;
                                info.EKMS = c.EKMS;
                                info.HONEYWELL = c.HONEYWELL;
                                info.MANUAL_KEY = c.MANUAL_KEY;
                                info.ACCESS_CARD = c.ACCESS_CARD;
                                info.PRIORITY = c.PRIORITY;
                                info.Cabinet_Location = c.Cabinet_Location;
                                info.Power_Source = c.Power_Source;
                                info.Account_Number = c.Account_Number;
                                info.Meter_Number = c.Meter_Number;
                                info.Counter = c.Counter;
                                info.Room_Maintenance_Scope = c.Room_Maintenance_Scope;
                                // RFS_Date and GPON_Migration_Date are parsed and reformatted.
                                // PAT_Date, set above, is stored exactly as the sheet gives it.
                                info.RFS_Date = ABConvert.ToDateTimeString(ABConvert.ToDateTimeFromString(c.RFS_Date));
                                info.GPON_Migration_Date = ABConvert.ToDateTimeString(ABConvert.ToDateTimeFromString(c.GPON_Migration_Date));
                                info.GPON_Migration_Planned = c.GPON_Migration_Planned;
                                info.PERMIT = c.PERMIT;
                                info.SECURITY = c.SECURITY;
                                info.ROOM_DIMENSION = c.ROOM_DIMENSION;
                                info.RAISED_FLOOR = c.RAISED_FLOOR;
                                info.STANDBY_OULET = c.STANDBY_OULET;
                                info.CONTACT_DETAILS = c.CONTACT_DETAILS;
                                info.PROJECT_TYPE = c.PROJECT_TYPE;
                                info.REMARKS_CANCELLED_SITES = c.REMARKS_CANCELLED_SITES;
                                info.Store_Manager = c.Store_Manager;
                                info.Mobile_Number = c.Mobile_Number;
                                info.Email = c.Email;
                                info.Store_Timing = c.Store_Timing;
                                info.FM_Company_Name = c.FM_Company_Name;
                                info.FM_Company_Contact = c.FM_Company_Contact;
                                info.Security_Number_Email = c.Security_Number_Email;
                                info.Remarks = c.Remarks;
                                info.inactive = false;
                                info.ring_number = c.ring_number;
                                info.moc_id = c.moc_id;
                                info.owner_access_ring_id = c.owner_access_ring_id;
                                info.candidate_code = c.candidate_code;
                                info.L_Site_Type = c.L_Site_Type;
                                info.udf.udf_value_1 = c.udf_value_1;
                                info.udf.udf_value_2 = c.udf_value_2;
                                info.udf.udf_value_3 = c.udf_value_3;
                                info.udf.udf_value_4 = c.udf_value_4;
                                info.udf.udf_value_5 = c.udf_value_5;
                                info.udf.udf_value_6 = c.udf_value_6;
                                info.udf.udf_value_7 = c.udf_value_7;
                                info.udf.udf_value_8 = c.udf_value_8;
                                info.udf.udf_value_9 = c.udf_value_9;
                                info.udf.udf_value_10 = c.udf_value_10;
                                // Candidate status is looked up like the other references. When
                                // its list is a common master, a new status name can be added to
                                // it during the import.
                                info.candidate_status.id = GetID(apiData, ZENDAFENMasterListType.fltCandidateStatus, c.candidate_status);
                                retObj = FCMRIDataService.SaveUpdate_SiteLogicalMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Users resolve ten references by name: company, user group, department,
                    // sub-department, designation, origin, two proficiencies, country and project.
                    // The remaining cells are copied as text, turned into YES flags, or converted
                    // to integers.
                    case ZENDAFENMenuMaster.MstUser:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENUserMasterImport>), json_data) as List<ZENDAFENUserMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENUserMasterInfo info = new ZENDAFENUserMasterInfo();
                                info.id = 0;
                                // Userid is copied as given. The required-column check reads name,
                                // not Userid, so a row with a name but no Userid still reaches the
                                // save call.
                                info.Userid = c.Userid;
                                info.company.id = GetID(apiData, ZENDAFENMasterListType.fltCompany, c.company);
                                info.user_group.id = GetID(apiData, ZENDAFENMasterListType.fltUserGroup, c.user_group);
                                // These three references call SetValue with both the resolved id
                                // and the sheet text, while the other references here set only the
                                // id. The sheet text is therefore still handed over when GetID
                                // returns 0.
                                info.department.SetValue(GetID(apiData, ZENDAFENMasterListType.fltDepartment, c.department), c.department);
                                info.sub_department.SetValue(GetID(apiData, ZENDAFENMasterListType.fltSubDepartment, c.subdepartment), c.subdepartment);
                                info.designation.SetValue(GetID(apiData, ZENDAFENMasterListType.fltDesignation, c.designation), c.designation);
                                info.Name = ABConvert.ToString(c.name);
                                info.fenlavio_email = ABConvert.ToString(c.fenlavio_email);
                                info.origin.id = GetID(apiData, ZENDAFENMasterListType.fltOrigins, c.origin);
                                info.passport_no = c.passport_no;
                                info.function = c.function;
                                // Main and alternate proficiency use the same list. After the
                                // first lookup loads it, the second reads from the cache, and a
                                // proficiency created for the main column is found for the
                                // alternate column of the same or later rows.
                                info.main_proficiency.id = GetID(apiData, ZENDAFENMasterListType.fltProficiency, c.main_proficiency);
                                info.alt_proficiency.id = GetID(apiData, ZENDAFENMasterListType.fltProficiency, c.alt_proficiency);
                                info.cc_mobile_no_1 = c.cc_mobile_no_1;
                                info.mobile_no_1 = c.mobile_no_1;
                                info.cc_mobile_no_2 = c.cc_mobile_no_2;
                                info.mobile_no_2 = c.mobile_no_2;
                                info.visa_no = c.visa_no;
                                info.id_no = c.id_no;
                                info.car_license_plate_import = c.car_license_plate_import;
                                // The plate is kept twice: the raw text goes into
                                // car_license_plate_import, and the value from ABConvert.ToInt32
                                // goes into car_license_plate.
                                info.car_license_plate = ABConvert.ToInt32(c.car_license_plate);
                                info.country.id = GetID(apiData, ZENDAFENMasterListType.fltCountry, c.country);
                                info.location = c.location;
                                // Each yes/no flag compares the upper-cased cell with "YES"
                                // exactly. "yes" and "Yes" turn the flag on, but "Y", "TRUE" or "
                                // yes" with a leading space do not.
                                info.active_on_shift = ABConvert.ToString(c.active_on_shift).ToUpper() == "YES" ? true : false;
                                info.assistance_required = ABConvert.ToString(c.assistance_required).ToUpper() == "YES" ? true : false;
                                info.inactive = false;
                                info.team = c.team;
                                info.apk_version = c.apk_version;
                                info.gcm_registration_id = c.gcm_registration_id;
                                info.notification_settings = c.notification_settings;
                                info.use_tracking = ABConvert.ToString(c.use_tracking).ToUpper() == "YES" ? true : false;
                                info.allow_sms = ABConvert.ToString(c.allow_sms).ToUpper() == "YES" ? true : false;
                                info.allow_mail = ABConvert.ToString(c.allow_mail).ToUpper() == "YES" ? true : false;
                                info.allow_push = ABConvert.ToString(c.allow_push).ToUpper() == "YES" ? true : false;
                                // The tracking timeout is converted with ABConvert.ToInt32. A
                                // value that converts to 0 is saved as 0.
                                info.tracking_timeout = ABConvert.ToInt32(c.tracking_timeout);
                                info.uuid = c.uuid;
                                info.project.id = GetID(apiData, ZENDAFENMasterListType.fltProject, c.project);
                                info.udf.udf_value_1 = c.udf_value_1;
                                info.udf.udf_value_2 = c.udf_value_2;
                                info.udf.udf_value_3 = c.udf_value_3;
                                info.udf.udf_value_4 = c.udf_value_4;
                                info.udf.udf_value_5 = c.udf_value_5;
                                info.udf.udf_value_6 = c.udf_value_6;
                                info.udf.udf_value_7 = c.udf_value_7;
                                info.udf.udf_value_8 = c.udf_value_8;
                                info.udf.udf_value_9 = c.udf_value_9;
                                info.udf.udf_value_10 = c.udf_value_10;

                                retObj = FCMRIDataService.SaveUpdate_UserMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Projects take a business category, a company and an owner by name. The owner
                    // is resolved against the site owner list, which site, request and material
                    // rows also use. Start and end dates are passed through as sheet text, without
                    // the parse and reformat applied to deliverable due dates.
                    case ZENDAFENMenuMaster.MstProject:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENProjectMasterImport>), json_data) as List<ZENDAFENProjectMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENProjectMasterInfo info = new ZENDAFENProjectMasterInfo();
                                info.id = 0;
                                info.Business_Category.id = GetID(apiData, ZENDAFENMasterListType.fltBusinessCategory, c.BusinessCategory);
                                info.company.id = GetID(apiData, ZENDAFENMasterListType.fltCompany, c.company);
                                info.Name = c.name;
                                info.Project_Start_Date = c.ProjectStartDate;
                                info.Project_End_Date = c.ProjectEndDate;
                                info.inactive = false;
                                info.strict_wo_list = ABConvert.ToString(c.strict_wo_list).ToUpper() == "YES" ? true : false;
                                info.owner.id = GetID(apiData, ZENDAFENMasterListType.fltSiteOwner, c.owner);
                                retObj = FCMRIDataService.SaveUpdate_ProjectMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // The asset row class spells its key column Name, so the column check, the
                    // blank check and the failure label all read c.Name.
                    case ZENDAFENMenuMaster.MstAsset:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENAssetMasterImport>), json_data) as List<ZENDAFENAssetMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].Name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.Name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENAssetMasterInfo info = new ZENDAFENAssetMasterInfo();
                                info.id = 0;
                                info.Country.id = GetID(apiData, ZENDAFENMasterListType.fltCountry, c.Country);
                                info.Asset_Type.id = GetID(apiData, ZENDAFENMasterListType.fltAssetType, c.Asset_Type);
                                info.name = c.Name;
                                // Group and sub-group are each resolved by their own name,
                                // independently of each other.
                                info.Asset_Group.id = GetID(apiData, ZENDAFENMasterListType.fltAssetGroup, c.Asset_Group);
                                info.Asset_SubGroup.id = GetID(apiData, ZENDAFENMasterListType.fltAssetSubGroup, c.Asset_SubGroup);
                                // The manufacturer comes from the inventory manufacturer list,
                                // which inventory items and asset transactions also use.
                                info.Asset_Manufacturer.id = GetID(apiData, ZENDAFENMasterListType.fltInventoryManufacturer, c.Asset_Manufacturer);
                                info.Asset_Supplier = c.Asset_Supplier;
                                info.Asset_Model_Number = c.Asset_Model_Number;
                                info.Asset_Part_Number = c.Asset_Part_Number;
                                info.udf.udf_value_1 = c.udf_value_1;
                                info.udf.udf_value_2 = c.udf_value_2;
                                info.udf.udf_value_3 = c.udf_value_3;
                                info.udf.udf_value_4 = c.udf_value_4;
                                info.udf.udf_value_5 = c.udf_value_5;
                                info.udf.udf_value_6 = c.udf_value_6;
                                info.udf.udf_value_7 = c.udf_value_7;
                                info.udf.udf_value_8 = c.udf_value_8;
                                info.udf.udf_value_9 = c.udf_value_9;
                                info.udf.udf_value_10 = c.udf_value_10;

                                retObj = FCMRIDataService.SaveUpdate_AssetMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.Name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Warehouses copy the address and the vehicle and contract cells as raw text.
                    // Only the coordinates are converted to doubles, and Contract_Start_Date goes
                    // through ABConvert.ToDateTimeString.
                    case ZENDAFENMenuMaster.MstInventoryWarehouses:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<CMRIwarehousesMasterImport>), json_data) as List<CMRIwarehousesMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENWarehousesMasterInfo info = new ZENDAFENWarehousesMasterInfo();
                                info.id = 0;
                                info.name = c.name;
                                info.Inv_Warehouse_Address = c.Inv_Warehouse_Address;
                                info.inactive = false;
                                info.Inv_WH_Latitude = ABConvert.ToDouble(c.Inv_WH_Latitude);
                                info.Inv_WH_Longitude = ABConvert.ToDouble(c.Inv_WH_Longitude);
                                info.Inv_WH_Type = c.Inv_WH_Type;
                                info.Vendor_Name = c.Vendor_Name;
                                info.Booking_Type = c.Booking_Type;
                                info.Fleet_no = c.Fleet_no;
                                info.Customer = c.Customer;
                                info.Project = c.Project;
                                info.Area = c.Area;
                                info.Department = c.Department;
                                info.Vehicle_Make = c.Vehicle_Make;
                                info.Vehicle_Model = c.Vehicle_Model;
                                info.Vehicle_Colour = c.Vehicle_Colour;
                                info.Vehicle_Description = c.Vehicle_Description;
                                info.Vehicle_Type = c.Vehicle_Type;
                                info.Contract_Start_Date = ABConvert.ToDateTimeString(ABConvert.ToDateTimeString(c.Contract_Start_Date));
                                retObj = FCMRIDataService.SaveUpdate_WarehousesMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Inventory items use Name as their key, as assets do. The sheet's Code cell
                    // becomes IMM_ERP_Code, and the minimum stock level is converted to a double.
                    case ZENDAFENMenuMaster.MstInventoryItem:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENInventoryItemMasterImport>), json_data) as List<ZENDAFENInventoryItemMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].Name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.Name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENInventoryItemMasterInfo info = new ZENDAFENInventoryItemMasterInfo();
                                info.id = 0;
                                info.IMM_ERP_Code = c.Code;
                                info.IMM_Country.id = GetID(apiData, ZENDAFENMasterListType.fltCountry, c.Country);
                                // Type and category each have their own inventory list, while the
                                // country resolves against the shared country list.
                                info.IMM_Type.id = GetID(apiData, ZENDAFENMasterListType.fltInventoryType, c.Type);
                                info.IMM_Category.id = GetID(apiData, ZENDAFENMasterListType.fltInventoryCategory, c.Category);
                                info.IMM_Scope = c.Scope;
                                info.name = c.Name;
                                info.IMM_Manufacturer.id = GetID(apiData, ZENDAFENMasterListType.fltInventoryManufacturer, c.Manufacturer); ;
                                info.IMM_Model_Number = c.Model_Number;
                                info.IMM_Part_Number = c.Part_Number;
                                info.IMM_Applicability = c.Applicability;
                                info.IMM_Minimum_Stock_Level = ABConvert.ToDouble(c.Minimum_Stock_Level);
                                info.inactive = false;
                                retObj = FCMRIDataService.SaveUpdate_InventoryItemMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.Name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Work order tasks are the only case here that can fail a row over a value it
                    // cannot parse. The type cell is parsed into an enum, and a failed parse
                    // records the row and skips its save.
                    case ZENDAFENMenuMaster.MstWorkOrderTask:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENWorkOrderTaskMasterImport>), json_data) as List<ZENDAFENWorkOrderTaskMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENWorkOrderTaskMasterInfo info = new ZENDAFENWorkOrderTaskMasterInfo();
                                info.id = 0;
                                info.name = c.name;
                                // The task type cell must hold the enum member name. A blank cell
                                // maps to 0, and any other name fails the row.
                                try { info.type = (ZENDAFENWorkorderTaskType)GetComboValue(c.type, typeof(ZENDAFENWorkorderTaskType)); }
                                catch (ArgumentException)
                                {
                                    // The failure label is the task name and the message quotes
                                    // the cell, for example "Invalid type: abc".
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, "Invalid type: " + c.type);
                                    continue;
                                }
                                info.response_text = c.response_text;
                                info.response_selection = c.response_selection;
                                info.code = c.code;
                                info.version = c.version;
                                info.meter_reading = ABConvert.ToDouble(c.meter_reading);
                                // Asset and project deliverable receive both the resolved id and
                                // the sheet's name, so the name is kept even when GetID returns 0.
                                info.asset.id = GetID(apiData, ZENDAFENMasterListType.fltAsset, c.asset_name);
                                info.asset.name = c.asset_name;
                                info.PD.id = GetID(apiData, ZENDAFENMasterListType.fltProjectDeliverables, c.PD_name);
                                info.PD.name = c.PD_name;
                                // inactive comes from the sheet here, where most masters force it
                                // to false. "YES" in any letter case imports the task as inactive,
                                // and anything else imports it as active.
                                info.inactive = ABConvert.ToString(c.inactive).ToUpper() == "YES" ? true : false;
                                retObj = FCMRIDataService.SaveUpdate_WorkOrderTaskMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Document types take a warning period converted to an integer with
                    // ABConvert.ToInt32. The name is the only required cell.
                    case ZENDAFENMenuMaster.MstUserDocumentType:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENUserDocumentTypeMasterImport>), json_data) as List<ZENDAFENUserDocumentTypeMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENUserDocumentTypeMasterInfo info = new ZENDAFENUserDocumentTypeMasterInfo();
                                info.id = 0;
                                info.name = c.name;
                                info.warning_period = ABConvert.ToInt32(c.warning_period);
                                info.inactive = false;
                                retObj = FCMRIDataService.SaveUpdate_UserDocumentTypesMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Site time-related entries belong to a physical site named in Site_name. The
                    // expiry date and file attachment are copied as text, and inactive follows the
                    // same YES rule as work order tasks.
                    case ZENDAFENMenuMaster.MstSiteTimeRelated:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENSiteTimeRelatedMasterImport>), json_data) as List<ZENDAFENSiteTimeRelatedMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENSiteTimeRelatedMasterInfo info = new ZENDAFENSiteTimeRelatedMasterInfo();
                                info.id = 0;
                                info.Site.id = GetID(apiData, ZENDAFENMasterListType.fltSitePhysical, c.Site_name);
                                info.name = c.name;
                                info.expirydate = c.expirydate;
                                info.fileattachment = c.fileattachment;
                                info.inactive = ABConvert.ToString(c.inactive).ToUpper() == "YES" ? true : false;
                                retObj = FCMRIDataService.SaveUpdate_SiteTimeRelatedMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Document rules name the department, sub-department, designation, proficiency
                    // and document type they apply to. Each of these is resolved to an id, and
                    // function stays as text.
                    case ZENDAFENMenuMaster.MstUserDocumentRule:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENUserDocumentRuleMasterImport>), json_data) as List<ZENDAFENUserDocumentRuleMasterImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].name == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "name column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.name))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Name cannot be left blank");
                                    continue;
                                }
                                ZENDAFENUserDocumentRuleMasterInfo info = new ZENDAFENUserDocumentRuleMasterInfo();
                                info.id = 0;
                                info.name = c.name;
                                info.department.id = GetID(apiData, ZENDAFENMasterListType.fltDepartment, c.department_name);
                                info.sub_department.id = GetID(apiData, ZENDAFENMasterListType.fltSubDepartment, c.sub_department);
                                info.designation.id = GetID(apiData, ZENDAFENMasterListType.fltDesignation, c.designation);
                                info.function = c.function;
                                info.proficiency.id = GetID(apiData, ZENDAFENMasterListType.fltProficiency, c.proficiency);
                                info.user_document_type.id = GetID(apiData, ZENDAFENMasterListType.fltUserDocumentType, c.user_document_type);
                                info.inactive = false;
                                retObj = FCMRIDataService.SaveUpdate_UserDocumentRuleMaster(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.name, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Work orders are keyed by description rather than name. The column check, the
                    // blank check and the failure label all use it.
                    case ZENDAFENMenuMaster.EtWorkOrder:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENWorkOrderImport>), json_data) as List<ZENDAFENWorkOrderImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].description == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Description column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.description))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Description cannot be left blank");
                                    continue;
                                }
                                ZENDAFENWorkOrderInfo info = new ZENDAFENWorkOrderInfo();
                                info.id = 0;
                                // Company, department and sub-department are each looked up by
                                // name in their own list.
                                info.company.id = GetID(apiData, ZENDAFENMasterListType.fltCompany, c.company);
                                info.department.id = GetID(apiData, ZENDAFENMasterListType.fltDepartment, c.department);
                                info.sub_department.id = GetID(apiData, ZENDAFENMasterListType.fltSubDepartment, c.sub_department);
                                // The logical site takes precedence. If its name resolves to a
                                // non-zero id, only logical_site_ids is set and physical_site is
                                // never looked up. For example, a logical site found as 42 gives
                                // "42". If it resolves to 0, the physical name is looked up
                                // instead, and its id, which may be "0", goes into
                                // physical_site_ids.
                                var logicalId = GetID(apiData, ZENDAFENMasterListType.fltSiteLogical, c.logical_site);
                                if (logicalId != 0)
                                    info.logical_site_ids = logicalId.ToString();
                                else
                                    info.physical_site_ids = GetID(apiData, ZENDAFENMasterListType.fltSitePhysical, c.physical_site).ToString();
                                info.category.id = GetID(apiData, ZENDAFENMasterListType.fltWorkOrderCategory, c.category);
                                info.description = c.description;
                                info.instructions = c.instructions;
                                // The four dates are passed as sheet text, without conversion.
                                info.Date_Scheduled = c.Date_Scheduled;
                                info.Date_Started = c.Date_Started;
                                info.Date_Due = c.Date_Due;
                                info.Date_Closed = c.Date_Closed;
                                info.tag = c.tag;
                                info.template.id = GetID(apiData, ZENDAFENMasterListType.fltWorkOrderTemplate, c.template);
                                info.project.id = GetID(apiData, ZENDAFENMasterListType.fltProject, c.project);
                                info.pd.id = GetID(apiData, ZENDAFENMasterListType.fltProjectDeliverables, c.project_deliverable);
                                info.business_category.id = GetID(apiData, ZENDAFENMasterListType.fltBusinessCategory, c.business_category);
                                // frequency is converted with ABConvert.ToInt32, and the template,
                                // project, deliverable and business category are all resolved by
                                // name.
                                info.frequency = ABConvert.ToInt32(c.frequency);
                                info.udf.udf_value_1 = c.udf1;
                                info.udf.udf_value_2 = c.udf2;
                                info.udf.udf_value_3 = c.udf3;
                                info.udf.udf_value_4 = c.udf4;
                                info.udf.udf_value_5 = c.udf5;
                                info.udf.udf_value_6 = c.udf6;
                                info.udf.udf_value_7 = c.udf7;
                                info.udf.udf_value_8 = c.udf8;
                                info.udf.udf_value_9 = c.udf9;
                                info.udf.udf_value_10 = c.udf10;
                                // assigned_to_user_ids is a comma-separated list of numeric user
                                // ids, not names. Entries that convert to 0 are dropped, so
                                // "12,0,7" assigns users 12 and 7. Repeated ids are kept. When the
                                // cell is blank, UserList is not assigned here at all.
                                if (!string.IsNullOrWhiteSpace(c.assigned_to_user_ids))
                                {
                                    info.UserList = new List<ZENDAFENDocumentUser>();
                                    var arrStr = c.assigned_to_user_ids.Split(',');
                                    foreach (string x in arrStr)
                                    {
                                        if (ABConvert.ToInt32(x) != 0)
                                        {
                                            ZENDAFENDocumentUser user = new ZENDAFENDocumentUser();
                                            user.user.id = ABConvert.ToInt32(x);
                                            info.UserList.Add(user);
                                        }
                                    }
                                }
                                retObj = FCMRIDataService.SaveUpdate_WorkOrder(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.description, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Requests use description as their key, as work orders do. They resolve the
                    // project, site, type, description type, category, organization, priority,
                    // severity and owner by name. The nine date cells and requested_user are
                    // copied as text.
                    case ZENDAFENMenuMaster.EtRequest:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENRequestImport>), json_data) as List<ZENDAFENRequestImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].description == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Description column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.description))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Description cannot be left blank");
                                    continue;
                                }
                                ZENDAFENRequestInfo info = new ZENDAFENRequestInfo();
                                info.id = 0;
                                info.project.id = GetID(apiData, ZENDAFENMasterListType.fltProject, c.project);
                                // Here the logical site is looked up by name. Asset transactions,
                                // by contrast, read their SiteLogical cell as a numeric id.
                                info.site_logical.id = GetID(apiData, ZENDAFENMasterListType.fltSiteLogical, c.site_logical);
                                info.request_type.id = GetID(apiData, ZENDAFENMasterListType.fltRequestType, c.request_type);
                                info.request_description_type.id = GetID(apiData, ZENDAFENMasterListType.fltRequestDescriptionType, c.request_description_type);
                                info.category.id = GetID(apiData, ZENDAFENMasterListType.fltRequestCategory, c.category);
                                info.organization.id = GetID(apiData, ZENDAFENMasterListType.fltRequestOrganization, c.organization);
                                info.priority.id = GetID(apiData, ZENDAFENMasterListType.fltRequestPriority, c.priority);
                                info.severity.id = GetID(apiData, ZENDAFENMasterListType.fltRequestSeverity, c.severity);
                                info.requested_user = c.requested_user;
                                info.tt_id = c.tt_id;
                                info.owner.id = GetID(apiData, ZENDAFENMasterListType.fltSiteOwner, c.owner);
                                info.description = c.description;
                                info.date_requested = c.date_requested;
                                info.date_logged = c.date_logged;
                                info.date_confirmed = c.date_confirmed;
                                info.date_due = c.date_due;
                                info.date_resolved = c.date_resolved;
                                info.date_assigned = c.date_assigned;
                                info.date_rejected = c.date_rejected;
                                info.date_arrived = c.date_arrived;
                                info.date_closed = c.date_closed;
                                info.sla_restoration = ABConvert.ToDouble(c.sla_restoration);
                                info.sla_transit = ABConvert.ToDouble(c.sla_transit);
                                retObj = FCMRIDataService.SaveUpdate_Request(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.description, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Material instances are keyed by Item, the name of an inventory item, which
                    // is resolved against the inventory item list.
                    case ZENDAFENMenuMaster.EtMaterialInstance:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENInventoryItemTransactionImport>), json_data) as List<ZENDAFENInventoryItemTransactionImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].Item == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Item column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.Item))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "Item cannot be left blank");
                                    continue;
                                }
                                ZENDAFENInventoryItemTransactionInfo info = new ZENDAFENInventoryItemTransactionInfo();
                                info.id = 0;
                                info.item.id = GetID(apiData, ZENDAFENMasterListType.fltInventoryItem, c.Item);
                                info.IMI_Serial_No = c.Serial_No;
                                // The measure quantity and split quantity are converted to
                                // doubles. The unit of measure, supplier, pick location, transfer
                                // source and datetime are copied as text.
                                info.IMI_Measure_Quantity = ABConvert.ToDouble(c.Measure_Quantity);
                                info.IMI_Unit_Of_Measure = c.Unit_Of_Measure;
                                info.IMI__Supplier = c.Supplier;
                                info.IMI_Owner.id = GetID(apiData, ZENDAFENMasterListType.fltSiteOwner, c.Owner);
                                info.IMI_Warehouse.id = GetID(apiData, ZENDAFENMasterListType.fltWarehouses, c.Warehouse);
                                info.IMI_Pick_Location = c.Pick_Location;
                                info.IMI_Status.id = GetID(apiData, ZENDAFENMasterListType.fltInventoryStatus, c.Status);
                                info.IMI_Transfer_Source = c.Transfer_Source;
                                info.IMI_Datetime = c.Datetime;
                                // WO holds a work order number, not an id. A number that converts
                                // to non-zero is looked up in et_work_order by vno, with vtype
                                // equal to the GetHashCode of the EtWorkOrder member, which for an
                                // int-backed enum is its numeric value. The query runs once per
                                // row that has a number and is not cached.
                                if (ABConvert.ToInt32(c.WO) != 0)
                                {
                                    var ds = FCMRIDataService.GetMiscData(apiData, "select id from et_work_order where ifnull(vno, 0) = " + ABConvert.ToInt32(c.WO) + " And vtype = " + ZENDAFENMenuMaster.EtWorkOrder.GetHashCode());
                                    if (!ZENDAFENValidateData.IsNotValidDataSet(ds))
                                    {
                                        // The id comes from the first row the query returns. When
                                        // nothing matches, IMI_WO.id keeps whatever value the new
                                        // info object started with.
                                        info.IMI_WO.id = ABConvert.ToInt32(ds.Tables[0].Rows[0]["id"]);
                                    }
                                }
                                // From_Status and Status both use the inventory status list, so
                                // they share one cached table.
                                info.IMI_From_Status.id = GetID(apiData, ZENDAFENMasterListType.fltInventoryStatus, c.From_Status);
                                info.IMI_Split_Qty = ABConvert.ToDouble(c.Split_Qty);
                                info.IMI_Activity.id = GetID(apiData, ZENDAFENMasterListType.fltInventoryActivity, c.Activity);
                                info.IMI_Comment = c.Comment;
                                info.udf.udf_value_1 = c.udf1;
                                info.udf.udf_value_2 = c.udf2;
                                info.udf.udf_value_3 = c.udf3;
                                info.udf.udf_value_4 = c.udf4;
                                info.udf.udf_value_5 = c.udf5;
                                info.udf.udf_value_6 = c.udf6;
                                info.udf.udf_value_7 = c.udf7;
                                info.udf.udf_value_8 = c.udf8;
                                info.udf.udf_value_9 = c.udf9;
                                info.udf.udf_value_10 = c.udf10;
                                retObj = FCMRIDataService.SaveUpdate_InventoryItemTransaction(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.Item, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                    // Asset transactions are keyed by SiteLogical. The blank check runs on its
                    // text, but the value saved is that text converted to an integer id.
                    case ZENDAFENMenuMaster.EtAsset:
                        {
                            var rows = ABConvert.JsonToClass(typeof(List<ZENDAFENAssetTransactionImport>), json_data) as List<ZENDAFENAssetTransactionImport>;
                            if (rows == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid excel format");
                            }
                            else if (rows.Count == 0)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "No row to import");
                            }
                            else if (rows[0].SiteLogical == null)
                            {
                                return new ABServiceRetObject(APIReturnCode.InvalidData, "SiteLogical column not define");
                            }
                            for (int i = 0; i < rows.Count; i++)
                            {
                                var c = rows[i];
                                if (string.IsNullOrWhiteSpace(c.SiteLogical))
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, "", "SiteLogical cannot be left blank");
                                    continue;
                                }
                                ZENDAFENAssetTransactionInfo info = new ZENDAFENAssetTransactionInfo();
                                info.id = 0;
                                // The cell must hold the logical site's numeric id. It is
                                // converted with ABConvert.ToInt32 and never matched by name
                                // through GetID.
                                info.site_logical.id = ABConvert.ToInt32(c.SiteLogical);
                                info.manufacturer.id = GetID(apiData, ZENDAFENMasterListType.fltInventoryManufacturer, c.Manufacturer);
                                info.group.id = GetID(apiData, ZENDAFENMasterListType.fltAssetGroup, c.Group);
                                info.sub_group.id = GetID(apiData, ZENDAFENMasterListType.fltAssetSubGroup, c.SubGroup);
                                info.asset_master.id = GetID(apiData, ZENDAFENMasterListType.fltAsset, c.Asset);
                                info.Assets_Quantity = c.Quantity;
                                info.Serial_Number = c.Serial_Number;
                                info.Label = c.Label;
                                info.Modified_Date = c.Modified_Date;
                                info.Custom_Spec = c.Custom_Spec;
                                info.Custom_Parameters = c.Custom_Parameters;
                                info.udf.udf_value_1 = c.udf1;
                                info.udf.udf_value_2 = c.udf2;
                                info.udf.udf_value_3 = c.udf3;
                                info.udf.udf_value_4 = c.udf4;
                                info.udf.udf_value_5 = c.udf5;
                                info.udf.udf_value_6 = c.udf6;
                                info.udf.udf_value_7 = c.udf7;
                                info.udf.udf_value_8 = c.udf8;
                                info.udf.udf_value_9 = c.udf9;
                                info.udf.udf_value_10 = c.udf10;
                                retObj = FCMRIDataService.SaveUpdate_AssetTransaction(apiData, master_type, true, info);
                                if (retObj == null || retObj.ReturnCode != APIReturnCode.Ok)
                                {
                                    ZENDAFENUtility.AddInFail(dtFail, i, c.SiteLogical, retObj.Message);
                                }
                                else
                                {
                                    total_success++;
                                }
                            }
                        }
                        break;
                }
            }
            
            // Builds the summary text. With 3 rows saved and 2 failed, the message is "Import
            // Result: Success 3 Failed 2". With none saved, the success part is left out and the
            // failed count follows the prefix.
            string msg = "Import Result: ";
            if (total_success > 0)
                msg += "Success " + total_success;
            if (dtFail != null && dtFail.Rows.Count > 0)
                msg += " Failed " + dtFail.Rows.Count;
            // The return code is Ok whenever the run gets this far, even if every row failed.
            // Callers must read the message or the failure table to tell the difference.
            retObj = new ABServiceRetObject(APIReturnCode.Ok, msg);
            // The failure table is converted whether or not it has rows, so JsonDataTable is set
            // on every result returned from here.
            retObj.JsonDataTable = ABConvert.DataTableToJSon(dtFail);
            return retObj;
        }

        /// <summary>
        /// Turns an enum member name from a sheet cell into its integer value. Blank text gives 0.
        /// Otherwise Enum.Parse is used, which in this overload is case-sensitive and accepts a
        /// plain number such as "2" as well as a member name. It throws ArgumentException for an
        /// unknown name, and the work order task case turns that into a row failure.
        /// </summary>
        private static int GetComboValue(string value, Type enumType)
        {
            if (string.IsNullOrWhiteSpace(ABConvert.ToString(value)))
                return 0;

            return ABConvert.ToInt32(Enum.Parse(enumType, value));
        }
        #endregion Import Master 

        #region GetID
        /// <summary>
        /// Resolves a master record's name to its id for the current user, loading the short list
        /// for master_list_type once per import and caching it. If the name is not in the list and
        /// the type maps to a common master, a record with that name is created, reloaded by id and
        /// appended to the cache, so later rows naming it find it without another save. Returns 0
        /// for a blank name, a list that could not be loaded, a type that is not a common master,
        /// or a failed create.
        /// </summary>
        internal static int GetID(APIExtendedData apiData, ZENDAFENMasterListType master_list_type, string name)
        {
            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            // The list type is mapped to its menu master here because the create path below needs
            // the menu master, both to test IsCommonMaster and to pass to the save call.
            ZENDAFENMenuMaster master_type = ABConvert.ToMenuMaster(master_list_type);

            // A blank name returns 0 before the cache is touched, so an empty reference cell never
            // causes a list load.
            if (string.IsNullOrWhiteSpace(name))
                return 0;

            // The cache is created on first use after Import_Master has cleared it. When GetID is
            // called outside an import, it reuses whatever this thread cached last.
            if (dicSupportData == null)
            {
                dicSupportData = new Dictionary<int, Dictionary<ZENDAFENMasterListType, DataTable>>();
            }

            // Each user id gets its own set of lists, so lookups made with one user's apiData
            // never read another user's cached tables.
            if (!dicSupportData.ContainsKey(apiData.user_id))
            {
                dicSupportData.Add(apiData.user_id, new Dictionary<ZENDAFENMasterListType, DataTable>());
            }

            // Each list is loaded only once. A null from GetDataTable is stored too, so after a
            // failed load every later lookup of that list in the same import returns 0 without
            // asking the service again.
            if (!dicSupportData[apiData.user_id].ContainsKey(master_list_type))
            {
                dicSupportData[apiData.user_id].Add(master_list_type, GetDataTable(apiData, master_list_type, 0));
            }

            DataTable dt = dicSupportData[apiData.user_id][master_list_type];
            if (dt == null)
            {
                return 0;
            }
            // Single quotes are doubled because the name is placed inside a quoted
            // DataTable.Select filter. For Dealer's Yard, the filter becomes name = 'Dealer''s
            // Yard'.
            name = ABConvert.ToString(name).Replace("'", "''");
            string filter = "name = '" + name + "'";
            // The comparison follows the table's CaseSensitive setting, which defaults to false
            // for a DataTable, so "north" and "North" match the same row unless the table was
            // built case-sensitive. The first matching row supplies the id.
            DataRow[] dr = dt.Select(filter);
            if (dr != null && dr.Length > 0)
            {
                return ABConvert.ToInt32(dr[0]["id"]);
            }

            int newId = 0;

            // A record created here carries only the name and an active status. Any other columns
            // that master type has are left at their defaults.
            ZENDAFENCommonMasterInfo info = new ZENDAFENCommonMasterInfo();
            info.id = 0;
            // The escaping added for the filter is undone, turning each doubled pair back into one
            // quote, so the stored name matches the sheet text.
            info.name = name.Replace("''", "'");
            info.inactive = false;

            // Only common masters are created here. For any other list, retObj keeps the Error
            // value it was given at the start, so the check below returns 0.
            if (ABConvert.IsCommonMaster(master_type))
            {
                retObj = FCMRIDataService.SaveUpdate_CommonMaster(apiData, master_type, true, info);
            }

            if (retObj.ReturnCode != APIReturnCode.Ok)
            {
                return 0;
            }
            // The new record's id is read from IDValue of the save result.
            newId = ABConvert.ToInt32(retObj.IDValue);

            // The new record is fetched back by id rather than built by hand, so the cached row
            // has the same columns and values the service returns for a full list load.
            DataTable newDt = GetDataTable(apiData, master_list_type, newId);
            // If the fetch fails or comes back empty, 0 is returned even though the save
            // succeeded, and the cached table is left as it was.
            if (newDt == null || newDt.Rows.Count <= 0)
            {
                return 0;
            }
            // The fetched row's values are copied by position into a new row of the cached table,
            // so both tables must list their columns in the same order. A later row naming the
            // same record then finds it in the cache, and no second record is created.
            DataRow newDr = dicSupportData[apiData.user_id][master_list_type].NewRow();
            newDr.ItemArray = newDt.Rows[0].ItemArray;
            dicSupportData[apiData.user_id][master_list_type].Rows.Add(newDr);

            return newId;
        }

        /// <summary>
        /// Loads a short list of the given master type as a DataTable. With new_id 0 the whole list
        /// is loaded; with an id, the caller expects that record in the first row. Returns null
        /// when the service call does not return Ok, and an empty table with the columns id and
        /// name when it answers Ok with no rows.
        /// </summary>
        private static DataTable GetDataTable(APIExtendedData apiData, ZENDAFENMasterListType master_list_type, int new_id)
        {
            ABServiceRetObject retObj = FCMRIDataService.ShortList_Master(apiData, master_list_type, new_id);
            // A non-Ok answer becomes null, which GetID caches and treats as a list that has no
            // entries to match.
            if (retObj.ReturnCode != APIReturnCode.Ok)
            {
                return null;
            }
            // An empty answer still yields a table with id and name columns, so GetID's name
            // filter and its row copy work against it instead of failing on missing columns.
            if (string.IsNullOrWhiteSpace(retObj.JsonDataTable))
            {
                DataTable empty = new DataTable();
                empty.Columns.Add("id");
                empty.Columns.Add("name");
                return empty;
            }
            // Otherwise the JSON is parsed into a table, which GetID expects to contain name and
            // id columns.
            return ABConvert.JsonToDataTable(retObj.JsonDataTable);
        }
        #endregion GetID
    }
}
