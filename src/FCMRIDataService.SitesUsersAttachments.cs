/*
 * Saves master records for physical sites, logical sites, users, projects, assets and user
 * documents. It also saves document attachments, user and user-group rights, and survey answers.
 * Each save builds SetDataInfo entries holding positional parameter lists and passes them to
 * DataAccess.SetData. Most master saves follow one order: clean and validate the info object,
 * force id to 0 in new mode, optionally reject duplicates with a lookup query, write the row, then
 * read back the inserted id and store user-defined fields. Attachment saves first keep the target
 * path inside the configured attachment root, record the row, and only then write the file. Each
 * entry point catches exceptions, logs them and returns an Error result carrying the message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;

namespace ZENDAFEN
{
    internal static partial class FCMRIDataService
    {
        #region SaveUpdate_SitePhysicalMaster

        //Save_SitePhysicalMaster
        internal static ABServiceRetObject SaveUpdate_SitePhysicalMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSitePhysicalMasterInfo info)
        {
            // Saves one physical site. It cleans and validates info, rejects a duplicate country,
            // owner and name combination, and inserts or updates through the
            // SaveUpdate_SitePhysicalMaster query. It then records the final id in IDValue and
            // stores UDF values.
            ABServiceRetObject retResult = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                List<SetDataInfo> lstSetData = new List<SetDataInfo>();

                #region Validation and Default Values
                // Cleaning runs before IsValid so validation sees the defaulted values, and before
                // the duplicate query so the name compared is the cleaned one.
                info.SetDefaultValuesAndCleanData();

                // A non-Ok validation result is returned as it is, so the caller gets the
                // validator's own code and message and nothing is written.
                retResult = info.IsValid(master_type);
                if (retResult.ReturnCode != APIReturnCode.Ok)
                    return retResult;
                #endregion

                // New mode discards any id the caller sent. An id of 0 is what later tells this
                // method that the row was inserted and that its generated id must be read back.
                if (new_mode)
                    info.id = 0;


                // Looks for another physical site with the same country, owner and name. ifnull
                // maps a NULL country or owner to 0, so an info id of 0 matches a stored NULL. The
                // id <> clause leaves the record itself out on update; with id 0 in new mode no
                // existing row is excluded. The name goes through EscapeSqlText because it sits
                // inside quotes in the SQL text, while the integer ids are written in directly. A
                // result that IsNotValidDataSet does not reject means a match exists.
                if (!ZENDAFENValidateData.IsNotValidDataSet(GetMiscData(apiData, "select id from mst_site_physical " +
                                                                " where ifnull(Country, 0) = " + info.Country.id +
                                                                " and ifnull(Owner_PK, 0) = " + info.Owner.id +
                                                                " and name = '" + EscapeSqlText(info.Name) + "'" +
                                                                " and id <> " + info.id
                                                                )))
                {
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Combination of country, owner and code already exist");
                }

                #region Form Query
                // The parameters are positional, so their order must stay aligned with the
                // statement behind SaveUpdate_SitePhysicalMaster. A new column needs its parameter
                // inserted at the matching place. The caller's name from apiData is passed last.
                lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_SitePhysicalMaster
                                , new QueryParamML(ParamTypeML.Int, info.id)
                                , new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now)
                                , new QueryParamML(ParamTypeML.String, info.Name)
                                , new QueryParamML(ParamTypeML.Int, info.Owner.id)
                                , new QueryParamML(ParamTypeML.String, info.Category)
                                , new QueryParamML(ParamTypeML.String, info.SiteType)
                                , new QueryParamML(ParamTypeML.Decimal, info.Latitude)
                                , new QueryParamML(ParamTypeML.Decimal, info.Longitude)
                                , new QueryParamML(ParamTypeML.Int, info.Country.id)
                                , new QueryParamML(ParamTypeML.String, info.Region)
                                , new QueryParamML(ParamTypeML.String, info.Area)
                                , new QueryParamML(ParamTypeML.String, info.Address)
                                , new QueryParamML(ParamTypeML.String, info.Road_access)
                                , new QueryParamML(ParamTypeML.String, info.Access_Procedure)
                                , new QueryParamML(ParamTypeML.String, info.Notes)
                                , new QueryParamML(ParamTypeML.String, apiData.name)
                            ));
                #endregion

                // From here retResult reflects the write. A failure skips the id and UDF steps and
                // is returned to the caller.
                retResult = DataAccess.SetData(apiData, lstSetData);

                if (retResult.ReturnCode == APIReturnCode.Ok)
                {
                    // Only an insert leaves id at 0, so the generated key is read from the first
                    // queued entry after SetData has run; on update the caller's id is kept. For
                    // example, with new_mode true and an insert that yields 57, info.id becomes 57
                    // and IDValue becomes "57".
                    if (info.id == 0)
                        info.id = ABConvert.ToInt32(lstSetData[0].NewInsertedID);

                    retResult.IDValue = info.id.ToString();
                    // UDF values are keyed by master_type and the final id, so they can only be
                    // saved after that id is known. The outcome of SaveUDF does not change the
                    // returned result.
                    SaveUDF(apiData, master_type, info.id, info.udf);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any step, including the duplicate query, are logged against the
                // current method and turned into an Error result whose message names this method.
                ZENDAFENLogger.LogException(null, System.Reflection.MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_SitePhysicalMaster " + Environment.NewLine + ex.Message.ToString());
            }

            return retResult;
        }




        #endregion

        #region SaveUpdate_SiteLogicalMaster

        //Save_SiteLogicalMaster
        internal static ABServiceRetObject SaveUpdate_SiteLogicalMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENSiteLogicalMasterInfo info)
        {
            // Saves one logical site, linked to a physical site through SitePhysical.id. Unlike
            // the physical save, it runs no duplicate check. After a successful write, a second
            // statement, UpdateLogicalSiteName, runs for the saved id before UDF values are
            // stored.
            ABServiceRetObject retResult = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                List<SetDataInfo> lstSetData = new List<SetDataInfo>();

                #region Validation and Default Values
                // Runs before IsValid so that validation and the query both see the cleaned
                // values.
                info.SetDefaultValuesAndCleanData();

                retResult = info.IsValid(master_type);
                if (retResult.ReturnCode != APIReturnCode.Ok)
                    return retResult;

                #endregion

                // As in the physical save, id 0 marks an insert whose key is read back after the
                // write.
                if (new_mode)
                    info.id = 0;

                #region Form Query
                // More than sixty positional parameters, whose order must match the
                // SaveUpdate_SiteLogicalMaster statement exactly. The inactive flag is sent as 1
                // or 0, candidate_status contributes only its id, and apiData.name comes last.
                lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_SiteLogicalMaster
                                , new QueryParamML(ParamTypeML.Int, info.id)
                                , new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now)
                                , new QueryParamML(ParamTypeML.String, info.Name)
                                , new QueryParamML(ParamTypeML.Int, info.SitePhysical.id)
                                , new QueryParamML(ParamTypeML.String, info.Gen2)
                                , new QueryParamML(ParamTypeML.String, info.Gen3)
                                , new QueryParamML(ParamTypeML.String, info.LTE)
                                , new QueryParamML(ParamTypeML.Decimal, info.L_latitude)
                                , new QueryParamML(ParamTypeML.Decimal, info.L_longitude)
                                , new QueryParamML(ParamTypeML.String, info.GID)
                                , new QueryParamML(ParamTypeML.String, info.DPAS_Code)
                                , new QueryParamML(ParamTypeML.String, info.Sub_Area)
                                , new QueryParamML(ParamTypeML.String, info.L_Address)
                                , new QueryParamML(ParamTypeML.String, info.L_Road_Access)
                                , new QueryParamML(ParamTypeML.String, info.PAT_Date)
                                , new QueryParamML(ParamTypeML.String, info.Building_Name)
                                , new QueryParamML(ParamTypeML.String, info.Floor_Number)
                                , new QueryParamML(ParamTypeML.String, info.Room_Type)
                                , new QueryParamML(ParamTypeML.String, info.Site_Boundary)
                                , new QueryParamML(ParamTypeML.String, info.Shared)
                                , new QueryParamML(ParamTypeML.String, info.ETC_Site_ID)
                                , new QueryParamML(ParamTypeML.String, info.L_Access_Procedure)
                                , new QueryParamML(ParamTypeML.String, info.Site_Priority)
                                , new QueryParamML(ParamTypeML.String, info.Entry_Key)
                                , new QueryParamML(ParamTypeML.String, info.EKMS)
                                , new QueryParamML(ParamTypeML.String, info.HONEYWELL)
                                , new QueryParamML(ParamTypeML.String, info.MANUAL_KEY)
                                , new QueryParamML(ParamTypeML.String, info.ACCESS_CARD)
                                , new QueryParamML(ParamTypeML.String, info.PRIORITY)
                                , new QueryParamML(ParamTypeML.String, info.Cabinet_Location)
                                , new QueryParamML(ParamTypeML.String, info.Power_Source)
                                , new QueryParamML(ParamTypeML.String, info.Account_Number)
                                , new QueryParamML(ParamTypeML.String, info.Meter_Number)
                                , new QueryParamML(ParamTypeML.String, info.Counter)
                                , new QueryParamML(ParamTypeML.String, info.Room_Maintenance_Scope)
                                , new QueryParamML(ParamTypeML.String, info.RFS_Date)
                                , new QueryParamML(ParamTypeML.String, info.GPON_Migration_Date)
                                , new QueryParamML(ParamTypeML.String, info.GPON_Migration_Planned)
                                , new QueryParamML(ParamTypeML.String, info.PERMIT)
                                , new QueryParamML(ParamTypeML.String, info.SECURITY)
                                , new QueryParamML(ParamTypeML.String, info.ROOM_DIMENSION)
                                , new QueryParamML(ParamTypeML.String, info.RAISED_FLOOR)
                                , new QueryParamML(ParamTypeML.String, info.STANDBY_OULET)
                                , new QueryParamML(ParamTypeML.String, info.CONTACT_DETAILS)
                                , new QueryParamML(ParamTypeML.String, info.PROJECT_TYPE)
                                , new QueryParamML(ParamTypeML.String, info.REMARKS_CANCELLED_SITES)
                                , new QueryParamML(ParamTypeML.String, info.Store_Manager)
                                , new QueryParamML(ParamTypeML.String, info.Mobile_Number)
                                , new QueryParamML(ParamTypeML.String, info.Email)
                                , new QueryParamML(ParamTypeML.String, info.Store_Timing)
                                , new QueryParamML(ParamTypeML.String, info.FM_Company_Name)
                                , new QueryParamML(ParamTypeML.String, info.FM_Company_Contact)
                                , new QueryParamML(ParamTypeML.String, info.Security_Number_Email)
                                , new QueryParamML(ParamTypeML.String, info.Remarks)
                                , new QueryParamML(ParamTypeML.Int, info.inactive == true ? 1 : 0)
                                , new QueryParamML(ParamTypeML.String, info.ring_number)
                                , new QueryParamML(ParamTypeML.String, info.moc_id)
                                , new QueryParamML(ParamTypeML.String, info.owner_access_ring_id)
                                , new QueryParamML(ParamTypeML.String, info.candidate_code)
                                , new QueryParamML(ParamTypeML.Int, info.candidate_status.id)
                                , new QueryParamML(ParamTypeML.String, info.L_Site_Type)
                                , new QueryParamML(ParamTypeML.String, apiData.name)
                            ));
                #endregion

                retResult = DataAccess.SetData(apiData, lstSetData);

                #region UDF Section - Save UDF Values
                if (retResult.ReturnCode == APIReturnCode.Ok)
                {
                    // The new id must be read before lstSetData is cleared below, because clearing
                    // drops the entry that holds NewInsertedID.
                    if (info.id == 0)
                        info.id = ABConvert.ToInt32( lstSetData[0].NewInsertedID);

                    #region Update Site Logical Name
                    // The list is cleared so that the next SetData call runs only the name update
                    // and does not repeat the save.
                    lstSetData.Clear();
                    // UpdateLogicalSiteName receives only the site id, so it must run after the
                    // save, and for a new site it needs the id read back above.
                    lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.UpdateLogicalSiteName
                                , new QueryParamML(ParamTypeML.Int, info.id)
                            ));
                    // Its return value is not kept, so retResult still holds the outcome of the
                    // main save whatever this step returns.
                    DataAccess.SetData(apiData, lstSetData);
                    #endregion
                    

                    retResult.IDValue = info.id.ToString();
                    SaveUDF(apiData, master_type, info.id, info.udf);
                }
                #endregion
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_SiteLogicalMaster " + Environment.NewLine + ex.Message.ToString());
            }

            return retResult;
        }
       
        #endregion

        #region SaveUpdate_UserMaster

        
        //Save_UserMaster
        internal static ABServiceRetObject SaveUpdate_UserMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUserMasterInfo info)
        {
            // Saves a user, then replaces the user's disallowed-project and disallowed-site-owner
            // rights, sets the first password for a new user and stores UDF values. Several
            // results are written into retResult in turn, so the value returned is the last one
            // assigned.
            ABServiceRetObject retResult = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                List<SetDataInfo> lstSetData = new List<SetDataInfo>();

                #region Validation and Default Values
                info.SetDefaultValuesAndCleanData();

                retResult = info.IsValid(master_type);
                if (retResult.ReturnCode != APIReturnCode.Ok)
                    return retResult;
                #endregion

                if (new_mode)
                    info.id = 0;

                #region Form Query                
                // Department, sub-department and designation are each sent as both an id and a
                // name, and every boolean becomes 1 or 0. The order must match the
                // SaveUpdate_UserMaster statement. Unlike the site saves, apiData.name is not
                // appended.
                lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_UserMaster
                                , new QueryParamML(ParamTypeML.Int, info.id)
                                , new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now)
                                , new QueryParamML(ParamTypeML.String, info.Userid)
                                , new QueryParamML(ParamTypeML.String, info.Name)
                                , new QueryParamML(ParamTypeML.Int, info.company.id)
                                , new QueryParamML(ParamTypeML.Int, info.department.id)
                                , new QueryParamML(ParamTypeML.String, info.department.name)
                                , new QueryParamML(ParamTypeML.Int, info.sub_department.id)
                                , new QueryParamML(ParamTypeML.String, info.sub_department.name)
                                , new QueryParamML(ParamTypeML.Int, info.designation.id)
                                , new QueryParamML(ParamTypeML.String, info.designation.name)
                                , new QueryParamML(ParamTypeML.String, info.fenlavio_email)
                                , new QueryParamML(ParamTypeML.Int, info.origin.id)
                                , new QueryParamML(ParamTypeML.String, info.passport_no)
                                , new QueryParamML(ParamTypeML.String, info.function)
                                , new QueryParamML(ParamTypeML.Int, info.main_proficiency.id)
                                , new QueryParamML(ParamTypeML.Int, info.alt_proficiency.id)
                                , new QueryParamML(ParamTypeML.String, info.cc_mobile_no_1)
                                , new QueryParamML(ParamTypeML.String, info.mobile_no_1)
                                , new QueryParamML(ParamTypeML.String, info.cc_mobile_no_2)
                                , new QueryParamML(ParamTypeML.String, info.mobile_no_2)
                                , new QueryParamML(ParamTypeML.String, info.visa_no)
                                , new QueryParamML(ParamTypeML.String, info.id_no)
                                , new QueryParamML(ParamTypeML.String, info.car_license_plate_import)
                                , new QueryParamML(ParamTypeML.Int, info.car_license_plate)
                                , new QueryParamML(ParamTypeML.Int, info.country.id)
                                , new QueryParamML(ParamTypeML.String, info.location)
                                , new QueryParamML(ParamTypeML.Int, info.active_on_shift == true ? 1 : 0)
                                , new QueryParamML(ParamTypeML.Int, info.assistance_required == true ? 1 : 0)
                                , new QueryParamML(ParamTypeML.Int, info.inactive == true ? 1 : 0)
                                , new QueryParamML(ParamTypeML.String, info.team)
                                , new QueryParamML(ParamTypeML.String, info.apk_version)
                                , new QueryParamML(ParamTypeML.String, info.gcm_registration_id)
                                , new QueryParamML(ParamTypeML.String, info.notification_settings)
                                , new QueryParamML(ParamTypeML.Int, info.use_tracking == true ? 1 : 0)
                                , new QueryParamML(ParamTypeML.Int, info.tracking_timeout)
                                , new QueryParamML(ParamTypeML.String, info.uuid)
                                , new QueryParamML(ParamTypeML.Int, info.project.id)
                                , new QueryParamML(ParamTypeML.Int, info.user_group.id)
                                , new QueryParamML(ParamTypeML.Int, info.allow_sms == true ? 1 : 0)
                                , new QueryParamML(ParamTypeML.Int, info.allow_mail == true ? 1 : 0)
                                , new QueryParamML(ParamTypeML.Int, info.allow_push == true ? 1 : 0)
                            ));

                #endregion

                retResult = DataAccess.SetData(apiData, lstSetData);

                #region UDF Section - Save UDF Values
                if (retResult.ReturnCode == APIReturnCode.Ok)
                {
                    // The inserted id must be read before the list is cleared for the rights rows.
                    if (info.id == 0)
                        info.id = ABConvert.ToInt32( lstSetData[0].NewInsertedID);

                    #region UDF Right Section
                    // The rights rows name the user, so they are written once a new user's id is known.
                    lstSetData.Clear();
                    // Each call queues a delete of that right type for the user, followed by one
                    // insert per non-zero id. Nothing runs until the SetData below, so both right
                    // types are written in one call.
                    SaveUpdate_UserMasterRights(apiData, info.id, ZENDAFENUserRightType.DisallowProjects, info.disallowed_project_list, lstSetData);
                    SaveUpdate_UserMasterRights(apiData, info.id, ZENDAFENUserRightType.DisallowSiteOwner, info.disallowed_site_owner_list, lstSetData);
                    // This replaces the user-save result. A failure while writing rights is
                    // therefore what the caller sees, even though the user row has already been
                    // saved.
                    retResult = DataAccess.SetData(apiData, lstSetData);
                    #endregion

                    // A new user's first password is the new_user_password setting.
                    if (new_mode)
                    {
                        // The password is stored against Userid, the login name, not the numeric
                        // id. A failing password result replaces retResult; on success the rights
                        // result is kept.
                        ABServiceRetObject password_ret = UpdatePassword(info.Userid, System.Configuration.ConfigurationManager.AppSettings["new_user_password"]);
                        if (password_ret.ReturnCode != APIReturnCode.Ok)
                            retResult = password_ret;
                    }

                    // IDValue is set on whichever result object is current, including a failing
                    // one from the rights or password step.
                    retResult.IDValue = info.id.ToString();
                    SaveUDF(apiData, master_type, info.id, info.udf);
                }
                #endregion
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_UserMaster " + Environment.NewLine + ex.Message.ToString());
            }

            return retResult;
        }

        /// <summary>
        /// Returns the master_id values of the user's rows for one right type. A query error and an
        /// empty result both yield null rather than an empty list, so callers must test for null.
        /// For example, rows with master_id 3 and 8 give the list [3, 8].
        /// </summary>
        internal static List<int> GetUserMasterRights(APIExtendedData apiData, int user_id, ZENDAFENUserRightType RightType)
        {
            string error_message = string.Empty;

            DataSet dsRcvd = DataAccess.GetData(apiData, DataAccess.GetQuerySubType.GetUserMasterRights, out error_message
               , new QueryParamML(ParamTypeML.Int, user_id)
               , new QueryParamML(ParamTypeML.Int, (int)RightType)
               );

            // error_message is filled by GetData, and any non-blank text is treated as a failure.
            if (!string.IsNullOrWhiteSpace(error_message))
                return null;

            if (ABConvert.IsEmptyDataSet(dsRcvd))
                return null;

            List<int> my_list = new List<int>();

            foreach (DataRow dr in dsRcvd.Tables[0].Rows)
            {
                my_list.Add(ABConvert.ToInt32(dr["master_id"]));
            }


            return my_list;
        }

        /// <summary>
        /// Queues, but does not run, the statements that replace one right type for a user: a
        /// delete of all the user's rows of RightType, then one insert per listed id. The caller
        /// owns lstSetData and must pass it to DataAccess.SetData.
        /// </summary>
        internal static void SaveUpdate_UserMasterRights(APIExtendedData apiData, int user_id, ZENDAFENUserRightType RightType
                                                            , List<int> right_list
                                                            , List<SetDataInfo> lstSetData)
        {
            // None queues nothing, not even the delete, so stored rows are left untouched for that
            // type.
            if (RightType == ZENDAFENUserRightType.None)
                return;

            // The delete comes first so that the inserts after it leave the stored set equal to
            // right_list. A null or empty list therefore clears every right of this type.
            lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.Delete_UserMasterRights
                            , new QueryParamML(ParamTypeML.Int, user_id)
                            , new QueryParamML(ParamTypeML.Int, (int)RightType)
                        ));

            if (right_list != null && right_list.Count > 0)
            {
                foreach (var violation_type_id in right_list)
                {
                    // Zero ids are skipped, but duplicates are not filtered. A list of [4, 0, 4]
                    // queues two inserts for 4.
                    if (violation_type_id != 0)
                    {
                        // Each row stores the right type both as its number and as its enum name.
                        lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_UserMasterRights
                                , new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now)
                                , new QueryParamML(ParamTypeML.Int, user_id)
                                , new QueryParamML(ParamTypeML.Int, (int)RightType)
                                , new QueryParamML(ParamTypeML.String, RightType.ToString())
                                , new QueryParamML(ParamTypeML.Int, violation_type_id)
                            ));
                    }
                }
            }
        }

        /// <summary>
        /// Stores new_password in encrypted form for login_id through a single UpdatePassword
        /// statement. A fresh Guid is generated on every call, and the validity window runs from
        /// now until one year later. SetData is called with null in place of any APIExtendedData.
        /// </summary>
        internal static ABServiceRetObject UpdatePassword(string login_id, string new_password)
        {
            ABServiceRetObject retResult = new ABServiceRetObject(APIReturnCode.Error, "Error");
            try
            {
                //Using encrypt
                string EncryptedPassword = "";


                // Only the value returned by ABConvert.Encrypt reaches the query; the plain text
                // is not passed on.
                EncryptedPassword = ABConvert.Encrypt(new_password);


                List<SetDataInfo> lstSetData = new List<SetDataInfo>();


                #region Form Query
                // The positional order must match the UpdatePassword statement, and the fixed 0,
                // empty strings and null dates are sent the same on every call. DateTime.Now is
                // read separately for each parameter, so the timestamp and the start date can
                // differ by a few ticks.
                lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.UpdatePassword
                                , new QueryParamML(ParamTypeML.Guid, Guid.NewGuid())
                                , new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now)
                                , new QueryParamML(ParamTypeML.String, login_id)
                                , new QueryParamML(ParamTypeML.String, EncryptedPassword)
                                , new QueryParamML(ParamTypeML.Int, 0)
                                , new QueryParamML(ParamTypeML.String, "")
                                 , new QueryParamML(ParamTypeML.DateTime, DateTime.Now)
                                , new QueryParamML(ParamTypeML.DateTime, DateTime.Now.AddYears(1))
                                , new QueryParamML(ParamTypeML.String, "")
                                , new QueryParamML(ParamTypeML.String, "")
                                , new QueryParamML(ParamTypeML.String, "")
                                , new QueryParamML(ParamTypeML.DateTime, null)
                                , new QueryParamML(ParamTypeML.DateTime, null)
                                , new QueryParamML(ParamTypeML.String, "")
                            ));

                #endregion

                return DataAccess.SetData(null, lstSetData);
            }
            catch (Exception ex)
            {
                // Errors, including any from encryption, are logged and returned as an Error
                // result instead of being thrown.
                ZENDAFENLogger.LogException(null, System.Reflection.MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: UpdatePassword " + Environment.NewLine + ex.Message.ToString());
            }
        }
        #endregion

        #region SaveUpdate_ProjectMaster

        //Save_ProjectMaster
        internal static ABServiceRetObject SaveUpdate_ProjectMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENProjectMasterInfo info)
        {
            // Saves a project after the shared name-uniqueness check. Unlike the site, user and
            // asset saves, it reads no inserted id back, leaves IDValue unset and stores no UDF
            // values.
            ABServiceRetObject retResult = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                List<SetDataInfo> lstSetData = new List<SetDataInfo>();

                #region Validation and Default Values
                info.SetDefaultValuesAndCleanData();

                retResult = info.IsValid(master_type);
                if (retResult.ReturnCode != APIReturnCode.Ok)
                    return retResult;
                #endregion

                if (new_mode)
                    info.id = 0;

                // Runs after id is forced to 0. In new mode any existing project with this name is
                // a conflict, while on update the project's own row is ignored.
                if (IsNameNotUnique(apiData, master_type, info.id, info.Name))
                {
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique");
                }

                #region Form Query
                // Start and end dates are sent as Date parameters, and inactive and strict_wo_list
                // as 1 or 0. The order must match the SaveUpdate_ProjectMaster statement.
                lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_ProjectMaster
                                , new QueryParamML(ParamTypeML.Int, info.id)
                                , new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now)
                                , new QueryParamML(ParamTypeML.Int, info.Business_Category.id)
                                , new QueryParamML(ParamTypeML.Int, info.company.id)
                                , new QueryParamML(ParamTypeML.String, info.Name)
                                , new QueryParamML(ParamTypeML.Date, info.Project_Start_Date)
                                , new QueryParamML(ParamTypeML.Date, info.Project_End_Date)
                                , new QueryParamML(ParamTypeML.Int, info.inactive == true ? 1 : 0)
                                , new QueryParamML(ParamTypeML.Int, info.strict_wo_list == true ? 1 : 0)
                                , new QueryParamML(ParamTypeML.Int, info.owner.id)
                            ));
                #endregion

                retResult = DataAccess.SetData(apiData, lstSetData);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_ProjectMaster " + Environment.NewLine + ex.Message.ToString());
            }

            return retResult;
        }

        #endregion

        #region SaveUpdate_UserDocument

        /// <summary>
        /// Saves one document record for a user, with no uniqueness check and no inserted id read
        /// back. The attachment value is stored only as the text it holds; no file is written here.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_UserDocument(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENUserDocumentInfo info)
        {
            ABServiceRetObject retResult = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                List<SetDataInfo> lstSetData = new List<SetDataInfo>();

                #region Validation and Default Values
                info.SetDefaultValuesAndCleanData();

                retResult = info.IsValid(master_type);
                if (retResult.ReturnCode != APIReturnCode.Ok)
                    return retResult;
                #endregion

                if (new_mode)
                    info.id = 0;

                #region Form Query
                // The user and document type contribute only their ids; issue and expiry dates are
                // sent as Date parameters.
                lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_UserDocument
                                , new QueryParamML(ParamTypeML.Int, info.id)
                                , new QueryParamML(ParamTypeML.TimeStamp,DateTime.Now)
                                , new QueryParamML(ParamTypeML.Int, info.user.id)
                                , new QueryParamML(ParamTypeML.Int, info.document_type.id)
                                , new QueryParamML(ParamTypeML.Date, info.date_issued)
                                , new QueryParamML(ParamTypeML.Date, info.date_expiry)
                                , new QueryParamML(ParamTypeML.String, info.issuing_authority)
                                , new QueryParamML(ParamTypeML.String, info.attachment)
                            ));
                #endregion

                retResult = DataAccess.SetData(apiData, lstSetData);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_UserDocument " + Environment.NewLine + ex.Message.ToString());
            }

            return retResult;
        }

        
        #endregion

        #region SaveUpdate_DocumentAttachment

        /// <summary>
        /// Records an attachment for a document and writes the file under the configured attachment
        /// root. The configuration is checked first, then the target path is built and kept inside
        /// that root. Directories are prepared, the row is saved, and the file is written only if
        /// the save succeeded.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_DocumentAttachment(APIExtendedData apiData, ZENDAFENDocumentAttachmentInfo info)
        {
            ABServiceRetObject retResult = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                

                // A null configuration, or a blank root or base URL, stops the method before
                // anything is created or written, each case with its own message.
                var gen_config = Display_GeneralConfiguration(apiData);
                if (gen_config == null)
                {
                    return new ABServiceRetObject(APIReturnCode.Error, "General Config Missing");
                }

                if (string.IsNullOrWhiteSpace(gen_config.document_attachment_root))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, "General Config Missing: document_attachment_root");
                }

                if (string.IsNullOrWhiteSpace(gen_config.document_attachment_base_url))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, "General Config Missing: document_attachment_base_url");
                }


                List <SetDataInfo> lstSetData = new List<SetDataInfo>();

                #region path update to data layer
                // Both paths join their parts with backslashes, the URL included. For example,
                // root D:\docs, url_extention a and file_name b.pdf give D:\docs\a\b.pdf, and the
                // same a\b.pdf tail is appended to the base URL.
                string actual_path = gen_config.document_attachment_root + "\\" + info.url_extention + "\\" + info.file_name;
                string url_path = gen_config.document_attachment_base_url + "\\" + info.url_extention + "\\" + info.file_name;

                // The check works on the resolved path, so parts taken from info cannot lead
                // outside the root. With url_extention ..\x the example above resolves to
                // D:\x\b.pdf. That does not start with D:\docs\, so it is rejected before any
                // folder is created.
                if (!IsPathInsideFolder(gen_config.document_attachment_root, actual_path))
                {
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid attachment path");
                }

                // Runs only after the containment check has passed, and before the row is saved.
                checkAndCreatePath(actual_path);
                #endregion
                

                #region Form Query
                // document_type is sent as its hash code, which for an int-based enum is its
                // numeric value. Both the URL and the disk path are stored.
                lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_DocumentAttachment
                                , new QueryParamML(ParamTypeML.TimeStamp,DateTime.Now)
                                , new QueryParamML(ParamTypeML.Int, info.document_id)
                                , new QueryParamML(ParamTypeML.Int, info.document_type.GetHashCode())
                                , new QueryParamML(ParamTypeML.String, info.description)
                                , new QueryParamML(ParamTypeML.String, info.file_name)
                                , new QueryParamML(ParamTypeML.String, url_path)
                                , new QueryParamML(ParamTypeML.String, actual_path)
                                , new QueryParamML(ParamTypeML.String, info.type)                                
                            ));
                #endregion

                retResult = DataAccess.SetData(apiData, lstSetData);

                if(retResult.ReturnCode== APIReturnCode.Ok)
                {
                    // The file is written only after the row is saved. If writing throws, the
                    // catch below returns Error even though the row stays stored.
                    SaveAttachmentToURL(info.attachment, info.attachment_base64, actual_path);
                }
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_DocumentAttachment " + Environment.NewLine + ex.Message.ToString());
            }

            return retResult;
        }


        #endregion


        /// <summary>
        /// Returns true when another row in master_type's table has the same name. A master type
        /// with no table name returns false, so no uniqueness is enforced for it. The row with the
        /// given id is excluded, letting an update keep its own name. Only the name is escaped; the
        /// table name and id are written directly into the SQL.
        /// </summary>
        private static bool IsNameNotUnique(APIExtendedData apiData, ZENDAFENMenuMaster master_type, int id, string name)
        {
            string table_name = ABConvert.GetTableName(master_type);

            if (string.IsNullOrWhiteSpace(table_name))
                return false;

            if (!ZENDAFENValidateData.IsNotValidDataSet(GetMiscData(apiData, "Select id from " + table_name + " where name = '" + EscapeSqlText(name) + "' and id <> " + id)))
            {
                return true;
            }
            return false;
        }

        private static string EscapeSqlText(string value)
        {
            // MySqlHelper.EscapeString escapes quotes and backslashes so the value can sit between
            // single quotes. A null stays null, and concatenating null in C# adds nothing, so the
            // query then compares name with an empty string.
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Tells whether path, once resolved, lies under base_folder. Both go through
        /// Path.GetFullPath, which resolves relative segments and, for a relative input, the
        /// current directory. The base gets exactly one trailing separator, so D:\docs2 does not
        /// pass for root D:\docs, and the root itself without a following name does not pass
        /// either. The comparison ignores case.
        /// </summary>
        private static bool IsPathInsideFolder(string base_folder, string path)
        {
            string full_base = Path.GetFullPath(base_folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full_path = Path.GetFullPath(path);
            return full_path.StartsWith(full_base, StringComparison.OrdinalIgnoreCase);
        }

        #region SaveUpdate_AssetMaster

        
        //Save_AssetMaster
        internal static ABServiceRetObject SaveUpdate_AssetMaster(APIExtendedData apiData, ZENDAFENMenuMaster master_type, bool new_mode, ZENDAFENAssetMasterInfo info)
        {
            // Saves an asset after the shared name check. It then reads back a new id and stores
            // UDF values, in the same order as the physical site save.
            ABServiceRetObject retResult = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                List<SetDataInfo> lstSetData = new List<SetDataInfo>();

                #region Validation and Default Values
                info.SetDefaultValuesAndCleanData();

                retResult = info.IsValid(master_type);
                if (retResult.ReturnCode != APIReturnCode.Ok)
                    return retResult;
                #endregion

                if (new_mode)
                    info.id = 0;



                // Compares info.name after id has been forced to 0 for new mode, so a new asset
                // conflicts with any existing asset of that name.
                if (IsNameNotUnique(apiData, master_type, info.id, info.name))
                {
                    return new ABServiceRetObject(APIReturnCode.InvalidData, "Name should be unique");
                }


                #region Form Query
                // Group, sub-group and manufacturer are sent by name in the middle of the list and
                // by id at the end. Both positions must match the SaveUpdate_AssetMaster
                // statement.
                lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_AssetMaster
                                , new QueryParamML(ParamTypeML.Int, info.id)
                                , new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now)
                                , new QueryParamML(ParamTypeML.Int, info.Country.id)
                                , new QueryParamML(ParamTypeML.Int, info.Asset_Type.id)
                                , new QueryParamML(ParamTypeML.String, info.name)                                
                                , new QueryParamML(ParamTypeML.String, info.Asset_Group.name)
                                , new QueryParamML(ParamTypeML.String, info.Asset_SubGroup.name)
                                , new QueryParamML(ParamTypeML.String, info.Asset_Manufacturer.name)
                                , new QueryParamML(ParamTypeML.String, info.Asset_Supplier)
                                , new QueryParamML(ParamTypeML.String, info.Asset_Model_Number)
                                , new QueryParamML(ParamTypeML.String, info.Asset_Part_Number)
                                , new QueryParamML(ParamTypeML.Int, info.Asset_Group.id)
                                , new QueryParamML(ParamTypeML.Int, info.Asset_SubGroup.id)
                                , new QueryParamML(ParamTypeML.Int, info.Asset_Manufacturer.id)
                            ));
                #endregion

                retResult = DataAccess.SetData(apiData, lstSetData);


                #region UDF Section - Save UDF Values
                if (retResult.ReturnCode == APIReturnCode.Ok)
                {
                    // As in the other master saves, only an insert leaves id at 0, and the
                    // generated key comes from the first queued entry.
                    if (info.id == 0)
                        info.id = ABConvert.ToInt32( lstSetData[0].NewInsertedID);

                    retResult.IDValue = info.id.ToString();
                    SaveUDF(apiData, master_type, info.id, info.udf);
                }
                #endregion
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_AssetMaster " + Environment.NewLine + ex.Message.ToString());
            }

            return retResult;
        }

        #endregion

        #region SaveUpdate_UserGroupRights

        /// <summary>
        /// Replaces the full set of rights for a user group in one SetData call: a delete of all
        /// its rows, then one insert per listed right carrying its number and its name. An empty
        /// list leaves the group with no rights. A null list makes the foreach throw, which the
        /// catch turns into an Error result. Duplicates are inserted as given.
        /// </summary>
        internal static ABServiceRetObject SaveUpdate_UserGroupRights(APIExtendedData apiData, int user_group_id, List<ZENDAFENUserGroupRightType> right_list)
        {
            ABServiceRetObject retResult = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                List<SetDataInfo> lstSetData = new List<SetDataInfo>();

                #region Form Query

                // Queued first so that the inserts after it define the group's complete right set.
                lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.DeleteUserGroupRights
                            , new QueryParamML(ParamTypeML.Int, user_group_id))
                        );

                foreach (ZENDAFENUserGroupRightType right_type in right_list)
                {
                    lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.SaveUpdate_UserGroupRights
                                    , new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now)
                                    , new QueryParamML(ParamTypeML.Int, user_group_id)
                                    , new QueryParamML(ParamTypeML.Int, right_type.GetHashCode())
                                    , new QueryParamML(ParamTypeML.String, right_type.ToString())
                                ));
                }

                #endregion

                return DataAccess.SetData(apiData, lstSetData);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_UserGroupRights " + Environment.NewLine + ex.Message.ToString());
            }
        }

        #region Save_SurveyValues
        /// <summary>
        /// Stores one set of survey answers as json_data for a template, document and user, and
        /// writes any attached files. Every attachment path is validated before the row is saved,
        /// so one bad path rejects the whole request. Files are written only after a successful
        /// save.
        /// </summary>
        internal static ABServiceRetObject Save_SurveyValues(APIExtendedData apiData, ZENDAFENSurveyValues info)
        {
            ABServiceRetObject retResult = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                


                List<SetDataInfo> lstSetData = new List<SetDataInfo>();

                // Blank or whitespace json_data is refused with Error before the configuration is
                // read.
                if (string.IsNullOrWhiteSpace(info.json_data))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, "Invalid Input: json_data");
                }

                // An attachment is written where its url says, which must lie inside the
                // attachment root of the general configuration.
                if (info.lst_attachment != null && info.lst_attachment.Count > 0)
                {
                    // Read once for all attachments. A null result is handled per item by the
                    // check below rather than ending the method here.
                    var gen_config = Display_GeneralConfiguration(apiData);
                    foreach (var item in info.lst_attachment)
                    {
                        // An item with a blank url passes this check. For any other url, a missing
                        // configuration or blank root rejects the request, as does a url that
                        // resolves outside the root.
                        if (!string.IsNullOrWhiteSpace(item.url) && (gen_config == null || string.IsNullOrWhiteSpace(gen_config.document_attachment_root) || !IsPathInsideFolder(gen_config.document_attachment_root, item.url)))
                        {
                            return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid attachment path");
                        }
                    }
                }


                #region Form Query
                // Stored with its template, document and user ids. document_type is sent as its
                // hash code, as in the attachment save.
                lstSetData.Add(new SetDataInfo(DataAccess.SetQuerySubType.Save_SurveyValues
                                , new QueryParamML(ParamTypeML.TimeStamp, DateTime.Now)
                                , new QueryParamML(ParamTypeML.Int, info.survey_template_id)
                                , new QueryParamML(ParamTypeML.Int, info.document_id)
                                , new QueryParamML(ParamTypeML.Int, info.document_type.GetHashCode())
                                , new QueryParamML(ParamTypeML.Int, info.user_id)
                                , new QueryParamML(ParamTypeML.String, info.json_data)
                            ));
                #endregion

                retResult = DataAccess.SetData(apiData, lstSetData);

                
                if (retResult.ReturnCode == APIReturnCode.Ok)
                {
                    if (info.lst_attachment != null &&  info.lst_attachment.Count > 0)
                    {
                        foreach(var item in info.lst_attachment)
                        {
                            // Each file goes to its url exactly as the caller gave it, after its
                            // folder is prepared. Unlike the document attachment save, no path is
                            // built from the configuration here.
                            checkAndCreatePath(item.url);
                            SaveAttachmentToURL(item.attachment, item.attachment_base64, item.url);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception while writing one file stops the loop, leaving earlier files
                // written and the survey row stored, and the method returns Error.
                ZENDAFENLogger.LogException(null, System.Reflection.MethodInfo.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Save_SurveyValues " + Environment.NewLine + ex.Message.ToString());
            }

            return retResult;
        }

        #endregion
        #endregion
    }
}
