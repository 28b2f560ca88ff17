/*
 * Declares the import operations that ZENDAFENImportService serves. Program hosts it under
 * ZENDAFENImportService.svc. WrappedJsonRequestFormatter fills each parameter from the body member
 * of the same name, so renaming a parameter here changes the JSON key that clients must send.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace ZENDAFEN
{
    /// <summary>
    /// The REST contract of ZENDAFENImportService: every operation is a wrapped JSON POST named after itself.
    /// </summary>
    [ServiceContract]
    public interface ICMRIImportService
    {
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Import_Master")]
        ABServiceRetObject Import_Master(ZENDAFENMenuMaster master_type, string format, string json_data);

        /// <summary>
        /// from_date and to_date arrive as plain strings; the contract itself does not check their
        /// form.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Import_Transaction")]
        ABServiceRetObject Import_Transaction(ZENDAFENMenuMaster vtype, string format, string json_data, string from_date, string to_date);

        /// <summary>
        /// Takes no json_data, only the master type and the format name.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "DownloadExcelImportFormat")]
        ABServiceRetObject DownloadExcelImportFormat(ZENDAFENMenuMaster master_type, string format);
    }
}
