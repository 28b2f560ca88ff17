/*
 * Serves configuration, site search, free-form reads, survey transactions and values, attachment
 * downloads and snag lists, each returned as an ABServiceRetObject. Every method follows one
 * pattern: start from an Error result, get the request's extended data from
 * APIExtendedData.GetExtendedData and return early if it is null, then run DataAccess.GetData
 * queries or FCMRIDataService calls with that data, and finally fill JsonDataTable (or
 * DocumentFile) and set Ok. Filters are built as SQL text fragments and passed with
 * ParamTypeML.ReplaceInQuery, while single numbers go as ParamTypeML.Int. A non-empty query error
 * string becomes an Error result, an empty data set usually becomes Ok with no data, and any
 * exception is logged and turned into an Error that names the method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Web;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace ZENDAFEN
{
    public partial class ZENDAFENDataService : ICMRIDataService
    {
        /// <summary>
        /// Reads the general configuration through FCMRIDataService using the request's extended
        /// data and returns it serialised as JSON.
        /// </summary>
        public ABServiceRetObject Display_GeneralConfiguration()
        {
            // The result starts as Error, so any path that returns it without setting Ok reports
            // failure.
            ABServiceRetObject serRet = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                // serRet is handed to GetExtendedData, and when no extended data comes back this
                // method returns that same object instead of a new one.
                APIExtendedData exd = APIExtendedData.GetExtendedData(serRet, false);
                if (exd == null)
                {
                    return serRet;
                }

                ZENDAFENGeneralConfigInfo general_config = FCMRIDataService.Display_GeneralConfiguration(exd);
                if (general_config == null)
                {
                    // A missing configuration is not treated as an error: the caller gets Ok with
                    // an empty message and no JsonDataTable.
                    return new ABServiceRetObject(APIReturnCode.Ok, "");
                }

                // The message is cleared because the object was created with the text "Error",
                // which would otherwise travel with the Ok code.
                serRet.JsonDataTable = ABConvert.ClassToJson(general_config);
                serRet.ReturnCode = APIReturnCode.Ok;
                serRet.Message = "";

                return serRet;
            }
            catch (Exception er)
            {
                // The current method is found by reflection for the log entry, and the response
                // message is "API: Display_GeneralConfiguration", a newline, then the exception
                // text.
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), er, er.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_GeneralConfiguration" + Environment.NewLine + er.Message.ToString());
            }
        }

        /// <summary>
        /// Strips everything except digits, commas and whitespace, and maps null to an empty
        /// string. For example "12, 7x;3" becomes "12, 73". Download_Attachment uses it so that
        /// only such characters reach the query text.
        /// </summary>
        private static string KeepIdList(string ids)
        {
            return new string((ids ?? "").Where(c => char.IsDigit(c) || c == ',' || char.IsWhiteSpace(c)).ToArray());
        }

        /// <summary>
        /// Builds a LIKE filter from whichever search fields are filled in and returns the first
        /// table of the SearchSiteDetail query as JSON.
        /// </summary>
        public ABServiceRetObject SearchSiteDetail(ZENDAFENSearchSiteInput input)
        {
            ABServiceRetObject serRet = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData exd = APIExtendedData.GetExtendedData(serRet, false);
                if (exd == null)
                {
                    return serRet;
                }

                string err = string.Empty;
                // Each clause begins with " And ", so any number of clauses can be appended one
                // after another.
                string where = "";
                
                // Only non-blank fields add a clause. Each value goes through EscapeSqlText before
                // it is wrapped in % wildcards, so a site matches when the column contains the
                // text anywhere. ifnull maps a NULL column to '' so that the LIKE test gives a
                // plain result.
                if (!string.IsNullOrWhiteSpace(input.address))
                {
                    where += " And ifnull(site_p.Address,'') like '%" + EscapeSqlText(input.address) + "%'";
                }

                // When several fields are filled in, for example address and building, the clauses
                // are joined by And, so a site must match all of them.
                if (!string.IsNullOrWhiteSpace(input.building))
                {
                    where += " And ifnull(site_l.Building_Name,'') like '%" + EscapeSqlText(input.building) + "%'";
                }

                // The physical site clause tests site_p.name, the same site_p source the address
                // clause uses.
                if (!string.IsNullOrWhiteSpace(input.physical_site))
                {
                    where += " And ifnull(site_p.name,'') like '%" + EscapeSqlText(input.physical_site) + "%'";
                }

                // The owner is matched on mst_site_owners.name.
                if (!string.IsNullOrWhiteSpace(input.site_owner))
                {
                    where += " And ifnull(mst_site_owners.name,'') like '%" + EscapeSqlText(input.site_owner) + "%'";
                }

                // The sub area is matched on site_l, the same source as the building clause.
                if (!string.IsNullOrWhiteSpace(input.sub_area))
                {
                    where += " And ifnull(site_l.Sub_Area,'') like '%" + EscapeSqlText(input.sub_area) + "%'";
                }


                // When every field is blank the query is never run, so a search with no criteria
                // returns an error instead of every site.
                if (string.IsNullOrWhiteSpace(where))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, "No Search Criterion Selected");
                }
                
                // The where fragment is handed over as ReplaceInQuery text rather than as a bound
                // parameter.
                DataSet ds = DataAccess.GetData(exd, DataAccess.GetQuerySubType.SearchSiteDetail, out err,
                    new QueryParamML(ParamTypeML.ReplaceInQuery, where));
                // A non-empty err is returned as the Error message before the data set is
                // examined.
                if (!string.IsNullOrWhiteSpace(err))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, err);
                }
                // No matching sites is a success with no data, not NoRecordFound.
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    return new ABServiceRetObject(APIReturnCode.Ok, ""); 
                }

                // Only the first table of the data set is serialised.
                serRet.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);
                serRet.ReturnCode = APIReturnCode.Ok;
                serRet.Message = "";

                return serRet;
            }
            catch (Exception er)
            {
                // A null input throws at the first field access and lands here as an Error result.
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), er, er.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SearchSiteDetail" + Environment.NewLine + er.Message.ToString());
            }
        }
        
        /// <summary>
        /// Runs caller-supplied query text through the GetMisc query slot and returns its first
        /// table as JSON.
        /// </summary>
        public ABServiceRetObject Get_Data(string query)
        {
            ABServiceRetObject serRet = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData exd = APIExtendedData.GetExtendedData(serRet, false);
                if (exd == null)
                {
                    return serRet;
                }

                string err = string.Empty;
                // GetData runs on the read connection, whose account may only read, so the
                // caller's query can read but not change data.
                DataSet ds = DataAccess.GetData(exd, DataAccess.GetQuerySubType.GetMisc, out err,
                    new QueryParamML(ParamTypeML.ReplaceInQuery, query));

                // Errors from the database come back as err text rather than as exceptions, so
                // they are checked before the data.
                if (!string.IsNullOrWhiteSpace(err))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, err);
                }
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    // An empty result is returned as Ok with no JsonDataTable.
                    return new ABServiceRetObject(APIReturnCode.Ok, "");
                }

                serRet.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);
                serRet.ReturnCode = APIReturnCode.Ok;
                serRet.Message = "";

                return serRet;

            }
            catch (Exception er)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), er, er.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Get_Data" + Environment.NewLine + er.Message.ToString());
            }
        }

        /// <summary>
        /// Passes the survey list for document vid of type master_type to FCMRIDataService and
        /// returns its result object unchanged.
        /// </summary>
        public ABServiceRetObject SaveUpdate_SurveyTransaction(ZENDAFENMenuMaster master_type, int vid, List<ZENDAFENSurveyTransactionInfo> info_list)
        {
            ABServiceRetObject serRet = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData exd = APIExtendedData.GetExtendedData(serRet, false);
                if (exd == null)
                {
                    return serRet;
                }

                // The result code and message come entirely from
                // FCMRIDataService.SaveUpdate_SurveyTransaction.
                return FCMRIDataService.SaveUpdate_SurveyTransaction(exd, master_type, vid, info_list);
            }
            catch (Exception er)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), er, er.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_SurveyTransaction " + Environment.NewLine + er.Message.ToString());
            }
        }

        /// <summary>
        /// Returns every survey that GetDocumentSurvey finds for the given document type and id,
        /// serialised as one JSON list.
        /// </summary>
        public ABServiceRetObject Display_SurveyTransaction(ZENDAFENMenuMaster master_type, int id)
        {
            ABServiceRetObject serRet = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENSurveyTransactionInfo info = new ZENDAFENSurveyTransactionInfo();

            try
            {
                APIExtendedData exd = APIExtendedData.GetExtendedData(serRet, false);
                if (exd == null)
                {
                    return serRet;
                }

                List<ZENDAFENSurveyTransactionInfo> dSurvey = FCMRIDataService.GetDocumentSurvey(exd, master_type, id);
                // A null list and an empty list are both answered with Ok and no data.
                if (dSurvey == null || dSurvey.Count <= 0)
                {
                    return new ABServiceRetObject(APIReturnCode.Ok, "");
                }

                serRet.JsonDataTable = ABConvert.ClassToJson(dSurvey);
                serRet.ReturnCode = APIReturnCode.Ok;
                serRet.Message = "";

                return serRet;
            }
            catch (Exception er)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), er, er.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_SurveyTransaction" + Environment.NewLine + er.Message.ToString());
            }
        }

        /// <summary>
        /// Lists survey transactions filtered by status code: 0 gives surveys not Closed, 1 gives
        /// only Closed ones, and any other value adds no status filter. Site and user coordinates
        /// for the same filter are attached.
        /// </summary>
        public ABServiceRetObject List_SurveyTransaction(int status)
        {
            ABServiceRetObject serRet = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData exd = APIExtendedData.GetExtendedData(serRet, false);
                if (exd == null)
                {
                    return serRet;
                }

                string err = string.Empty;
                string where = "";

                // With status 1 the fragment is " And ifnull(s.status, 0) = " followed by Closed's
                // number, taken from GetHashCode as the enum's numeric value. ifnull makes a NULL
                // status count as 0.
                if (status == 0)
                {
                    where += " And ifnull(s.status, 0) <> " + ZENDAFENSurveyStatus.Closed.GetHashCode();
                }
                else if (status == 1)
                {
                    where += " And ifnull(s.status, 0) = " + ZENDAFENSurveyStatus.Closed.GetHashCode();
                }

                // The Int parameter fixes the document type to EtSurvey, and the status fragment
                // is spliced into the Display_SurveyTransaction query.
                DataSet ds = DataAccess.GetData(exd, DataAccess.GetQuerySubType.Display_SurveyTransaction, out err,
                    new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtSurvey.GetHashCode()),
                    new QueryParamML(ParamTypeML.ReplaceInQuery, where));

                if (!string.IsNullOrWhiteSpace(err))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, err);
                }
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    return new ABServiceRetObject(APIReturnCode.Ok, "");
                }

                // Each row is mapped into a ZENDAFENSurveyTransactionInfo by column name, so every
                // column read below must exist in the query's result.
                List<ZENDAFENSurveyTransactionInfo> infoList = new List<ZENDAFENSurveyTransactionInfo>();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    ZENDAFENSurveyTransactionInfo info = new ZENDAFENSurveyTransactionInfo();

                    info.id = ABConvert.ToInt32(dr["id"]);
                    // site_l_pk is used twice: as the id of the logical_site pair and, as text, as
                    // the single entry in logical_site_ids.
                    info.logical_site.SetValue(ABConvert.ToInt32(dr["site_l_pk"]), ABConvert.ToString(dr["site_l_name"]));
                    info.logical_site_ids = ABConvert.ToInt32(dr["site_l_pk"]).ToString();
                    info.user.SetValue(ABConvert.ToInt32(dr["user_id"]), ABConvert.ToString(dr["user_name"]));
                    info.survey_template.SetValue(ABConvert.ToInt32(dr["survey_template_id"]), ABConvert.ToString(dr["survey_template_name"]));
                    info.date_created = ABConvert.ToDateTimeString(dr["date_created"]);
                    info.date_scheduled = ABConvert.ToDateTimeString(dr["date_Scheduled"]);
                    info.date_due = ABConvert.ToDateTimeString(dr["date_due"]);
                    info.date_started = ABConvert.ToDateTimeString(dr["date_started"]);
                    info.date_closed = ABConvert.ToDateTimeString(dr["date_closed"]);
                    // Status and closure_type are stored as integers and cast straight to their
                    // enums.
                    info.status = (ZENDAFENSurveyStatus)ABConvert.ToInt32(dr["status"]);
                    info.date_assigned = ABConvert.ToDateTimeString(dr["date_assigned"]);
                    info.date_rejected = ABConvert.ToDateTimeString(dr["date_rejected"]);
                    info.date_arrived = ABConvert.ToDateTimeString(dr["date_arrived"]);
                    info.cancellation_reason.SetValue(ABConvert.ToInt32(dr["cancellation_reason_id"]), ABConvert.ToString(dr["cancellation_reason_name"]));
                    info.cancellation_remark = ABConvert.ToString(dr["cancellation_remark"]);
                    info.rejection_reason.SetValue(ABConvert.ToInt32(dr["rejection_reason_id"]), ABConvert.ToString(dr["rejection_reason_name"]));
                    info.rejection_remark = ABConvert.ToString(dr["rejection_remark"]);
                    info.pending_remark = ABConvert.ToString(dr["pending_remark"]);
                    info.completion_code.SetValue(ABConvert.ToInt32(dr["completion_code_id"]), ABConvert.ToString(dr["completion_code_name"]));
                    info.completion_remark = ABConvert.ToString(dr["completion_remark"]);
                    info.closure_type = (ZENDAFENClosureType)ABConvert.ToInt32(dr["closure_type"]);

                    // One extra FCMRIDataService call per survey loads its snag descriptions, so
                    // the cost grows with the number of rows.
                    info.snag_description_list = FCMRIDataService.Display_SnagDescription(exd, ZENDAFENMenuMaster.EtSurvey, info.id);

                    infoList.Add(info);
                }

                serRet.JsonDataTable = ABConvert.ClassToJson(infoList);
                // The same where fragment goes to the coordinate lookups, so the map data covers
                // the same status filter as the list.
                serRet.JsonDataTableExtn = FCMRIDataService.GetSiteCoordinate(exd, ZENDAFENMenuMaster.EtSurvey, where);
                serRet.JsonDataTableExtn2 = FCMRIDataService.GetUserCoordinate(exd, ZENDAFENMenuMaster.EtSurvey, where);
                serRet.ReturnCode = APIReturnCode.Ok;
                serRet.Message = "";

                return serRet;
            }
            catch (Exception er)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), er, er.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: List_SurveyTransaction" + Environment.NewLine + er.Message.ToString());
            }
        }

        /// <summary>
        /// Lists every survey assigned to user_id with no status filter, adding snag descriptions,
        /// notes and assets to each survey.
        /// </summary>
        public ABServiceRetObject List_SurveyTransactionForUser(int user_id)
        {
            ABServiceRetObject serRet = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData exd = APIExtendedData.GetExtendedData(serRet, false);
                if (exd == null)
                {
                    return serRet;
                }

                // user_id is an int, so the fragment holds only a number; for example 42 gives "
                // and s.user_id = 42".
                string where = " and s.user_id = " + user_id;
                string err = string.Empty;

                DataSet ds = DataAccess.GetData(exd, DataAccess.GetQuerySubType.Display_SurveyTransaction, out err,
                    new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtSurvey.GetHashCode()),
                    new QueryParamML(ParamTypeML.ReplaceInQuery, where));

                if (!string.IsNullOrWhiteSpace(err))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, err);
                }
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    // Unlike List_SurveyTransaction, an empty result is reported as NoRecordFound.
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");
                }

                List<ZENDAFENSurveyTransactionInfo> infoList = new List<ZENDAFENSurveyTransactionInfo>();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    ZENDAFENSurveyTransactionInfo info = new ZENDAFENSurveyTransactionInfo();

                    info.id = ABConvert.ToInt32(dr["id"]);
                    info.logical_site.SetValue(ABConvert.ToInt32(dr["site_l_pk"]), ABConvert.ToString(dr["site_l_name"]));
                    info.logical_site_ids = ABConvert.ToInt32(dr["site_l_pk"]).ToString();
                    info.user.SetValue(ABConvert.ToInt32(dr["user_id"]), ABConvert.ToString(dr["user_name"]));
                    info.survey_template.SetValue(ABConvert.ToInt32(dr["survey_template_id"]), ABConvert.ToString(dr["survey_template_name"]));
                    info.date_created = ABConvert.ToDateTimeString(dr["date_created"]);
                    info.date_scheduled = ABConvert.ToDateTimeString(dr["date_Scheduled"]);
                    info.date_due = ABConvert.ToDateTimeString(dr["date_due"]);
                    info.date_started = ABConvert.ToDateTimeString(dr["date_started"]);
                    info.date_closed = ABConvert.ToDateTimeString(dr["date_closed"]);
                    info.status = (ZENDAFENSurveyStatus)ABConvert.ToInt32(dr["status"]);
                    info.date_assigned = ABConvert.ToDateTimeString(dr["date_assigned"]);
                    info.date_rejected = ABConvert.ToDateTimeString(dr["date_rejected"]);
                    info.date_arrived = ABConvert.ToDateTimeString(dr["date_arrived"]);
                    info.cancellation_reason.SetValue(ABConvert.ToInt32(dr["cancellation_reason_id"]), ABConvert.ToString(dr["cancellation_reason_name"]));
                    info.cancellation_remark = ABConvert.ToString(dr["cancellation_remark"]);
                    info.rejection_reason.SetValue(ABConvert.ToInt32(dr["rejection_reason_id"]), ABConvert.ToString(dr["rejection_reason_name"]));
                    info.rejection_remark = ABConvert.ToString(dr["rejection_remark"]);
                    info.pending_remark = ABConvert.ToString(dr["pending_remark"]);
                    info.completion_code.SetValue(ABConvert.ToInt32(dr["completion_code_id"]), ABConvert.ToString(dr["completion_code_name"]));
                    info.completion_remark = ABConvert.ToString(dr["completion_remark"]);
                    info.closure_type = (ZENDAFENClosureType)ABConvert.ToInt32(dr["closure_type"]);

                    // Three FCMRIDataService calls per survey load its snag descriptions, notes
                    // and assets one document at a time.
                    info.snag_description_list = FCMRIDataService.Display_SnagDescription(exd, ZENDAFENMenuMaster.EtSurvey, info.id);
                    info.NoteList = FCMRIDataService.GetDocumentNotes(exd, ZENDAFENMenuMaster.EtSurvey, info.id);
                    info.Assetist = FCMRIDataService.GetDocumentAsset(exd, ZENDAFENMenuMaster.EtSurvey, info.id);

                    infoList.Add(info);
                }

                serRet.JsonDataTable = ABConvert.ClassToJson(infoList);
                serRet.ReturnCode = APIReturnCode.Ok;
                serRet.Message = "";

                return serRet;
            }
            catch (Exception er)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), er, er.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: List_SurveyTransactionForUser" + Environment.NewLine + er.Message.ToString());
            }
        }

        /// <summary>
        /// Hands the survey values to FCMRIDataService.Save_SurveyValues and returns its result
        /// unchanged.
        /// </summary>
        public ABServiceRetObject SaveUpdate_SurveyValues(ZENDAFENSurveyValues info)
        {
            ABServiceRetObject serRet = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData exd = APIExtendedData.GetExtendedData(serRet, false);
                if (exd == null)
                {
                    return serRet;
                }

                return FCMRIDataService.Save_SurveyValues(exd, info);
            }
            catch (Exception er)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), er, er.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_SurveyTransaction " + Environment.NewLine + er.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the stored answers for one survey template on one document and returns them as a
        /// ZENDAFENSurveyValues object.
        /// </summary>
        public ABServiceRetObject Display_SurveyValues(ZENDAFENMenuMaster document_type, int document_id, int survey_template_id)
        {
            ABServiceRetObject serRet = new ABServiceRetObject(APIReturnCode.Error, "Error");
            ZENDAFENSurveyValues info = new ZENDAFENSurveyValues();

            try
            {
                APIExtendedData exd = APIExtendedData.GetExtendedData(serRet, false);
                if (exd == null)
                {
                    return serRet;
                }

                string err = string.Empty;
                // The three Int parameters are passed in the order document type, document id,
                // template id.
                DataSet ds = DataAccess.GetData(exd, DataAccess.GetQuerySubType.Display_SurveyValues, out err,
                    new QueryParamML(ParamTypeML.Int, document_type.GetHashCode()),
                    new QueryParamML(ParamTypeML.Int, document_id),
                    new QueryParamML(ParamTypeML.Int, survey_template_id));

                if (!string.IsNullOrWhiteSpace(err))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, err);
                }
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    return new ABServiceRetObject(APIReturnCode.Ok, "");
                }

                // Only the first row is used; any further rows are ignored.
                DataRow dr = ds.Tables[0].Rows[0];

                info.id = ABConvert.ToInt32(dr["id"]);
                // Template id, document id and document type are echoed from the arguments, not
                // read from the row.
                info.survey_template_id = survey_template_id;
                info.document_id = document_id;
                info.document_type = document_type;
                info.user_id = ABConvert.ToInt32(dr["user_id"]);
                // survey_values is copied into json_data as a string, without being parsed.
                info.json_data = ABConvert.ToString(dr["survey_values"]);

                serRet.JsonDataTable = ABConvert.ClassToJson(info);
                serRet.ReturnCode = APIReturnCode.Ok;
                serRet.Message = "";

                return serRet;
            }
            catch (Exception er)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), er, er.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Display_SurveyValues" + Environment.NewLine + er.Message.ToString());
            }
        }

        /// <summary>
        /// Copies the files behind the given attachment ids into a new temporary folder, zips that
        /// folder, and returns the zip bytes in DocumentFile.
        /// </summary>
        public ABServiceRetObject Download_Attachment(string attachment_ids, bool with_water_mark)
        {
            ABServiceRetObject serRet = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData exd = APIExtendedData.GetExtendedData(serRet, false);
                if (exd == null)
                {
                    return serRet;
                }

                string err = string.Empty;
                // KeepIdList leaves only digits, commas and whitespace of attachment_ids in the
                // text that goes into the GetDocumentAttachment query.
                DataSet ds = DataAccess.GetData(exd, DataAccess.GetQuerySubType.GetDocumentAttachment, out err,
                    new QueryParamML(ParamTypeML.ReplaceInQuery, KeepIdList(attachment_ids)));

                if (!string.IsNullOrWhiteSpace(err))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, err);
                }
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    // No matching attachments gives NoRecordFound rather than an empty zip.
                    return new ABServiceRetObject(APIReturnCode.NoRecordFound, "NoRecordFound");
                }

                DateTime dt0 = DateTime.Now;
                // The folder name is "ZENDAFEN_ZIP_", then the year, then two-digit month, day,
                // hour, minute and second, an underscore and a 32-character GUID. The GUID keeps
                // two requests in the same second from sharing a folder.
                string dir_name = "ZENDAFEN_ZIP_" + dt0.Year + dt0.Month.ToString("D2") + dt0.Day.ToString("D2") + dt0.Hour.ToString("D2") + dt0.Minute.ToString("D2") + dt0.Second.ToString("D2") + "_" + Guid.NewGuid().ToString("N");
                // The folder sits under the service's Temp directory, joined with backslashes.
                string dir_path = ZENDAFENUtility.GetServiceExecutionDirectory(ZENDAFENFilePath.Temp) + "\\" + dir_name;

                Directory.CreateDirectory(dir_path);

                // Each row supplies a source path in dir_path and a target name in file_name.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // A second file of the same name goes in with its row number in front.
                    string file_path = dir_path + "\\" + ABConvert.ToString(dr["file_name"]);
                    // IndexOf is zero-based, hence the +1: if the third row is named a.pdf and
                    // a.pdf is already there, it is saved as 3_a.pdf.
                    if (File.Exists(file_path)) { file_path = dir_path + "\\" + (ds.Tables[0].Rows.IndexOf(dr) + 1) + "_" + ABConvert.ToString(dr["file_name"]); }
                    // File.Copy without the overwrite flag throws when the target exists, which is
                    // why the name is changed above first.
                    File.Copy((ABConvert.ToString(dr["dir_path"])), file_path);
                }

                // The zip is written beside the folder rather than inside it, so the archive does
                // not try to include itself.
                ZipFile.CreateFromDirectory(dir_path, dir_path + ".zip");

                bool flag;
                // The zip is read into memory, subject to ABConvert.MaxArrayLength, before the
                // files are deleted.
                serRet.DocumentFile = ABConvert.FileToByteArray(dir_path + ".zip", ABConvert.MaxArrayLength, out flag);
                // The folder and the zip are removed only after their bytes are held in
                // DocumentFile.
                Directory.Delete(dir_path, true);
                File.Delete(dir_path + ".zip");
                serRet.ReturnCode = APIReturnCode.Ok;
                serRet.Message = "";

                return serRet;
            }
            catch (Exception er)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), er, er.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Download_Attachment" + Environment.NewLine + er.Message.ToString());
            }
        }

        /// <summary>
        /// Lists snags by status code: 0 gives snags not Closed, 1 Closed only, 2 Assigned only,
        /// and any other value adds no filter. Site and user coordinates for the same filter are
        /// attached.
        /// </summary>
        public ABServiceRetObject List_Snag(int status)
        {
            ABServiceRetObject serRet = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData exd = APIExtendedData.GetExtendedData(serRet, false);
                if (exd == null)
                {
                    return serRet;
                }

                string err = string.Empty;
                string where = "";

                // Each branch compares ifnull(s.status, 0), so a snag with a NULL status counts as
                // status 0.
                if (status == 0)
                {
                    where += " And ifnull(s.status, 0) <> " + ZENDAFENSnagStatus.Closed.GetHashCode();
                }
                else if (status == 1)
                {
                    where += " And ifnull(s.status, 0) = " + ZENDAFENSnagStatus.Closed.GetHashCode();
                }
                else if (status == 2)
                {
                    where += " And ifnull(s.status, 0) = " + ZENDAFENSnagStatus.Assigned.GetHashCode();
                }

                // The status fragment is the only parameter of the List_Snag query.
                DataSet ds = DataAccess.GetData(exd, DataAccess.GetQuerySubType.List_Snag, out err,
                    new QueryParamML(ParamTypeML.ReplaceInQuery, where));

                if (!string.IsNullOrWhiteSpace(err))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, err);
                }
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    return new ABServiceRetObject(APIReturnCode.Ok, "");
                }

                // Rows are serialised directly from the table, not mapped into ZENDAFENSnagInfo
                // objects as in GetSnagListForUser.
                serRet.JsonDataTable = ABConvert.DataTableToJSon(ds.Tables[0]);
                // Coordinate lookups get the same fragment with EtSnag as the document type.
                serRet.JsonDataTableExtn = FCMRIDataService.GetSiteCoordinate(exd, ZENDAFENMenuMaster.EtSnag, where);
                serRet.JsonDataTableExtn2 = FCMRIDataService.GetUserCoordinate(exd, ZENDAFENMenuMaster.EtSnag, where);
                serRet.ReturnCode = APIReturnCode.Ok;
                serRet.Message = "";

                return serRet;
            }
            catch (Exception er)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), er, er.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: List_Snag" + Environment.NewLine + er.Message.ToString());
            }
        }

        /// <summary>
        /// Builds the snag list for the calling user: the GetSnagListForUser query gives the snags,
        /// six bulk queries load their attachments, STC, assets, tasks, surveys and notes, and each
        /// snag is then given its own share of each set.
        /// </summary>
        public ABServiceRetObject GetSnagListForUser()
        {
            ABServiceRetObject serRet = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData exd = APIExtendedData.GetExtendedData(serRet, false);
                if (exd == null)
                {
                    return serRet;
                }

                string err = string.Empty;

                // The user comes from the request's extended data, not from an argument.
                DataSet ds = DataAccess.GetData(exd, DataAccess.GetQuerySubType.GetSnagListForUser, out err,
                    new QueryParamML(ParamTypeML.Int, exd.user_id));

                if (!string.IsNullOrWhiteSpace(err))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, err);
                }
                if (ABConvert.IsEmptyDataSet(ds))
                {
                    // With no snags the method returns before any of the six bulk queries run.
                    return new ABServiceRetObject(APIReturnCode.Ok, "");
                }

                // get all incomplete snag id's assigned to this user
                string snagIdsIn = " select snag.id " +
                                    " from et_snag snag " +
                                    " left outer join et_document_users on et_document_users.vid = snag.id " +
                                    " where ifnull(snag.status,0) not in (" + ZENDAFENSnagStatus.Closed.GetHashCode() + ", " + ZENDAFENSnagStatus.Rejected.GetHashCode() + ") "
                                        + " And et_document_users.vtype = " + ZENDAFENMenuMaster.EtSnag.GetHashCode()
                                        + " and et_document_users.user_id = " + exd.user_id;
          
                // snagIdsIn is a subquery selecting snags that are neither Closed nor Rejected and
                // are linked to this user through et_document_users with vtype EtSnag. Its where
                // clause tests et_document_users columns, so only snags with such a link are
                // selected. The subquery is embedded in all six fragments, each using its own
                // query's column or alias for the document id.
                DataSet dAttachment = DataAccess.GetData(exd, DataAccess.GetQuerySubType.List_DocumentAttachment, out err,
                    new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtSnag.GetHashCode()),
                    new QueryParamML(ParamTypeML.ReplaceInQuery, " And document_id In (" + snagIdsIn + ") "));
                // Each bulk query is checked right away, and the first error ends the call, so
                // partial details are never returned.
                if (!string.IsNullOrWhiteSpace(err))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, err);
                }

                // STC rows are matched on stc.vid.
                DataSet dSTC = DataAccess.GetData(exd, DataAccess.GetQuerySubType.Display_DocumentSTC, out err,
                    new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtSnag.GetHashCode()),
                    new QueryParamML(ParamTypeML.ReplaceInQuery, " And stc.vid In (" + snagIdsIn + ") "));
                if (!string.IsNullOrWhiteSpace(err))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, err);
                }

                // Asset rows are matched on ast.vid.
                DataSet dAsset = DataAccess.GetData(exd, DataAccess.GetQuerySubType.Display_DocumentAsset, out err,
                     new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtSnag.GetHashCode()),
                     new QueryParamML(ParamTypeML.ReplaceInQuery, " And ast.vid In (" + snagIdsIn + ") "));
                if (!string.IsNullOrWhiteSpace(err))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, err);
                }

                // Task rows are matched on t.vid.
                DataSet dTask = DataAccess.GetData(exd, DataAccess.GetQuerySubType.Display_DocumentTask, out err,
                     new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtSnag.GetHashCode()),
                     new QueryParamML(ParamTypeML.ReplaceInQuery, " And t.vid In (" + snagIdsIn + ") "));
                if (!string.IsNullOrWhiteSpace(err))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, err);
                }

                // The survey transaction query is reused here with document type EtSnag, so it
                // returns surveys attached to snags.
                DataSet dSurvey = DataAccess.GetData(exd, DataAccess.GetQuerySubType.Display_SurveyTransaction, out err,
                     new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtSnag.GetHashCode()),
                     new QueryParamML(ParamTypeML.ReplaceInQuery, " And s.vid In (" + snagIdsIn + ") "));
                if (!string.IsNullOrWhiteSpace(err))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, err);
                }

                // Notes are matched on vid, without an alias.
                DataSet dNotes = DataAccess.GetData(exd, DataAccess.GetQuerySubType.Display_DocumentNotes, out err,
                     new QueryParamML(ParamTypeML.Int, ZENDAFENMenuMaster.EtSnag.GetHashCode()),
                     new QueryParamML(ParamTypeML.ReplaceInQuery, " And vid In (" + snagIdsIn + ") "));
                if (!string.IsNullOrWhiteSpace(err))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, err);
                }

                // The bulk data sets are fetched once and filtered per snag in memory by id;
                // GetDocumentUser is the only call that runs once per snag.
                List<ZENDAFENSnagInfo> infoList = new List<ZENDAFENSnagInfo>();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    ZENDAFENSnagInfo info = new ZENDAFENSnagInfo();

                    info.id = ABConvert.ToInt32(dr["id"]);
                    info.user.SetValue(ABConvert.ToInt32(dr["user_id"]), ABConvert.ToString(dr["user_name"]));
                    info.logical_site.SetValue(ABConvert.ToInt32(dr["site_l_id"]), ABConvert.ToString(dr["site_l_name"]));
                    info.description = ABConvert.ToString(dr["description"]);
                    // Status is stored as an id and name pair from status and status_name.
                    info.status.SetValue(ABConvert.ToInt32(dr["status"]), ABConvert.ToString(dr["status_name"]));
                    info.vno = ABConvert.ToInt32(dr["vno"]);
                    info.document_type = (ZENDAFENMenuMaster)ABConvert.ToInt32(dr["document_type"]);
                    info.assigned_date = ABConvert.ToDateTimeString(dr["assigned_date"]);
                    info.closed_date = ABConvert.ToDateTimeString(dr["closed_date"]);
                    // snag_date is taken from updated_at.
                    info.snag_date = ABConvert.ToDateTimeString(dr["updated_at"]);

                    // The assigned users are flattened into two comma lists, kept in the same
                    // order so the ids and names line up.
                    List<ZENDAFENDocumentUser> userList = FCMRIDataService.GetDocumentUser(exd, ZENDAFENMenuMaster.EtSnag, info.id);
                    if (userList != null && userList.Count > 0)
                    {
                        string ids = "";
                        string names = "";

                        foreach (ZENDAFENDocumentUser user in userList)
                        {
                            ids += user.user.id + ",";
                            names += user.user.name + ",";
                        }

                        // The list is non-empty, so each string ends with a comma to remove; for
                        // example ids "4,9," becomes "4,9".
                        ids = ids.Remove(ids.Length - 1);
                        names = names.Remove(names.Length - 1);

                        // When no users are linked, these two fields keep their default values.
                        info.assigned_to_user_ids = ids;
                        info.assigned_to_user_names = names;
                    }

                    // Each helper picks the rows for info.id out of the data set loaded before the
                    // loop.
                    info.AttachmentList = FCMRIDataService.List_DocumentAttachment(dAttachment, info.id);
                    info.STCList = FCMRIDataService.GetRequestSTC(dSTC, info.id);
                    info.AssetList = FCMRIDataService.GetDocumentAsset(dAsset, info.id);
                    info.TaskList = FCMRIDataService.GetDocumentTask(dTask, info.id);
                    info.NoteList = FCMRIDataService.GetDocumentNotes(dNotes, info.id);
                    info.SurveyList = FCMRIDataService.GetDocumentSurvey(dSurvey, info.id);
                    infoList.Add(info);
                }

                // The whole list, with the nested detail lists, is serialised into one JSON
                // payload.
                serRet.JsonDataTable = ABConvert.ClassToJson(infoList);
                serRet.ReturnCode = APIReturnCode.Ok;
                serRet.Message = "";

                return serRet;
            }
            catch (Exception er)
            {
                ZENDAFENLogger.LogException(null, System.Reflection.MethodBase.GetCurrentMethod(), er, er.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetSnagListForUser" + Environment.NewLine + er.Message.ToString());
            }
        }
    }
}
