/*
 * Declares the report operations that ZENDAFENReportService serves under
 * ZENDAFENReportService.svc. Each parameter is filled by WrappedJsonRequestFormatter from the body
 * member with the same name. A member the client leaves out keeps its default, which is false, 0
 * or the zero enum value for value types and null for strings and lists.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace ZENDAFEN
{
    /// <summary>
    /// The REST contract of ZENDAFENReportService: every operation is a wrapped JSON POST named after itself.
    /// </summary>
    [ServiceContract]
    public interface ICMRIReportService
    {
        /// <summary>
        /// If the body leaves out structure_only, it is read as false, so the call behaves as a
        /// full data request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetReportData")]
        ABServiceRetObject GetReportData(ZENDAFENMenuMaster report_type, ZENDAFENReportFilter filter_data, bool structure_only);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetReportFilter")]
        ABServiceRetObject GetReportFilter(ZENDAFENMenuMaster report_type);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetReportViewList")]
        ABServiceRetObject GetReportViewList(ZENDAFENMenuMaster report_type);

        /// <summary>
        /// A body without view_id reaches the service with view_id 0.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "GetReportColumn")]
        ABServiceRetObject GetReportColumn(ZENDAFENMenuMaster report_type, int view_id);

        /// <summary>
        /// lstColumns is read as a JSON array of ZENDAFENReportColumn; if the body omits it, the
        /// service receives null.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SaveUpdate_ReportView")]
        ABServiceRetObject SaveUpdate_ReportView(ZENDAFENMenuMaster report_type, string view_name, List<ZENDAFENReportColumn> lstColumns);

        /// <summary>
        /// As with GetReportColumn, an omitted view_id arrives as 0, so a client must always send
        /// the view it means.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "Delete_ReportView")]
        ABServiceRetObject Delete_ReportView(ZENDAFENMenuMaster report_type, int view_id);

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "SetAsDefaultView")]
        ABServiceRetObject SetAsDefaultView(ZENDAFENMenuMaster report_type, int view_id);
    }
}
