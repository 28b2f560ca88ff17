
/*
 * Implements ICMRIImportService for the ZENDAFEN menu masters and vouchers. The two import methods
 * pass their arguments to FCMRIImportService.Import_Master and return its result unchanged, so any
 * parsing and saving happens there. DownloadExcelImportFormat works on its own. It maps the
 * requested type to a template workbook name, builds a path under the import-format directory,
 * reads the file within a size cap and returns its bytes serialized as JSON. Each failing step
 * returns early with InvalidData and its own message, so later steps run only once the earlier
 * checks pass.
 */
namespace ZENDAFEN
{
    public class ZENDAFENImportService : ICMRIImportService
    {
        /// <summary>
        /// Master imports carry no date range, so two empty strings fill the from-date and to-date
        /// slots of the shared call.
        /// </summary>
        public ABServiceRetObject Import_Master(ZENDAFENMenuMaster master_type, string format, string json_data)
        {
            return FCMRIImportService.Import_Master(master_type, format, json_data, "", "");
        }

        /// <summary>
        /// The date range is passed on exactly as given, with no check here on its format or on
        /// whether from_date comes before to_date; vtype goes into the same entity-type slot that
        /// Import_Master uses for master_type.
        /// </summary>
        public ABServiceRetObject Import_Transaction(ZENDAFENMenuMaster vtype, string format, string json_data, string from_date, string to_date)
        {
            return FCMRIImportService.Import_Master(vtype, format, json_data, from_date, to_date);
        }

        /// <summary>
        /// Returns the Excel template for a master or voucher type. The result starts as Error with
        /// message "Error", but every return path below overwrites both the code and the message,
        /// so callers never receive that default from this method.
        /// </summary>
        public ABServiceRetObject DownloadExcelImportFormat(ZENDAFENMenuMaster master_type, string format)
        {
            ABServiceRetObject retObj = new ABServiceRetObject(APIReturnCode.Error, "Error");
            if (format == null) { format = ""; }

            // Stays empty for any type without a template; the whitespace check after the switch
            // turns that into the InvalidData result.
            string fileName = string.Empty;

            // Enum values not listed here leave fileName empty, just like the listed cases that
            // only break. To add a template, add a case with the file name exactly as stored on
            // disk, spaces included, because the name is joined to the directory unchanged.
            switch (master_type)
            {
                case ZENDAFENMenuMaster.MstAssetDocumentType:
                    fileName = "Asset DocumentType.xlsx"; break;
                case ZENDAFENMenuMaster.MstAssetGroup:
                    fileName = "Asset Group.xlsx"; break;
                case ZENDAFENMenuMaster.MstAssetSubGroup:
                    fileName = "Asset Sub Group.xlsx"; break;
                case ZENDAFENMenuMaster.MstAssetType:
                    fileName = "Asset Type.xlsx"; break;
                case ZENDAFENMenuMaster.MstProjectBusinessCategory:
                    fileName = "Business Category.xlsx"; break;
                case ZENDAFENMenuMaster.MstUserGroup:
                    fileName = "User Group.xlsx"; break;
                case ZENDAFENMenuMaster.MstSiteCandidateStatus:
                    fileName = "Candidate Status.xlsx"; break;
                case ZENDAFENMenuMaster.MstUserCompany:
                    fileName = "Company.xlsx"; break;
                case ZENDAFENMenuMaster.MstUserCountry:
                    fileName = "Country.xlsx"; break;
                case ZENDAFENMenuMaster.MstCurrency:
                    fileName = "Currency.xlsx"; break;
                case ZENDAFENMenuMaster.MstUserDepartment:
                    fileName = "Department.xlsx"; break;
                case ZENDAFENMenuMaster.MstUserDesignation:
                    fileName = "Designation.xlsx"; break;

                case ZENDAFENMenuMaster.MstInventoryCategory:
                    fileName = "Inventory Category.xlsx"; break;
                case ZENDAFENMenuMaster.MstInventoryManufacturer:
                    fileName = "Inventory Manufacturer.xlsx"; break;
                case ZENDAFENMenuMaster.MstInventoryStatus:
                    fileName = "Inventory Status.xlsx"; break;
                case ZENDAFENMenuMaster.MstInventoryType:
                    fileName = "Inventory Type.xlsx"; break;
                case ZENDAFENMenuMaster.MstUserOrigins:
                    fileName = "Origins.xlsx"; break;
                case ZENDAFENMenuMaster.MstUserProficiency:
                    fileName = "Proficiency.xlsx"; break;
                case ZENDAFENMenuMaster.MstProjectDeliverables:
                    fileName = "Project Deliverable.xlsx"; break;
                case ZENDAFENMenuMaster.MstRequestCategory:
                    fileName = "Request Category.xlsx"; break;
                case ZENDAFENMenuMaster.MstRequestDescriptionType:
                    fileName = "Request Description Type.xlsx"; break;
                case ZENDAFENMenuMaster.MstRequestOrganization:
                    fileName = "Request Organization.xlsx"; break;
                case ZENDAFENMenuMaster.MstRequestPriority:
                    fileName = "Request Priority.xlsx"; break;
                case ZENDAFENMenuMaster.MstSnagPriority:
                    fileName = "Snag Priority.xlsx"; break;
                case ZENDAFENMenuMaster.MstRequestSeverity:
                    fileName = "Request Severity.xlsx"; break;
                case ZENDAFENMenuMaster.MstRequestStatus:
                    fileName = "Request Status.xlsx"; break;
                case ZENDAFENMenuMaster.MstRequestType:
                    fileName = "Request Type.xlsx"; break;
                case ZENDAFENMenuMaster.EtRequest:
                    fileName = "Request.xlsx"; break;
                case ZENDAFENMenuMaster.MstSiteCategory:
                    fileName = "Site Category.xlsx"; break;
                case ZENDAFENMenuMaster.MstSiteLogical:
                    fileName = "Site Logical.xlsx"; break;
                case ZENDAFENMenuMaster.MstSiteOwner:
                    fileName = "Site Owner.xlsx"; break;
                case ZENDAFENMenuMaster.MstSitePhysical:
                    fileName = "Site Physical.xlsx"; break;
                case ZENDAFENMenuMaster.MstUserSubDepartment:
                    fileName = "Sub Department.xlsx"; break;
                case ZENDAFENMenuMaster.MstProjectUnitDeliverable:
                    fileName = "Unit Deliverable.xlsx"; break;
                case ZENDAFENMenuMaster.MstUserStatus:
                    fileName = "User Status.xlsx"; break;
                case ZENDAFENMenuMaster.MstWorkOrderCategory:
                    fileName = "WorkOrder Category.xlsx"; break;
                case ZENDAFENMenuMaster.MstWorkOrderStatus:
                    fileName = "WorkOrder Status.xlsx"; break;
                case ZENDAFENMenuMaster.MstWorkOrderTaskAction:
                    fileName = "WorkOrder TaskAction.xlsx"; break;
                case ZENDAFENMenuMaster.EtWorkOrder:
                    fileName = "Work Order.xlsx"; break;
                case ZENDAFENMenuMaster.MstInventoryItem:
                    fileName = "Item.xlsx"; break;
                case ZENDAFENMenuMaster.EtMaterialInstance:
                    fileName = "Material Instance.xlsx"; break;
                case ZENDAFENMenuMaster.MstAsset:
                    fileName = "Asset Master.xlsx"; break;
                case ZENDAFENMenuMaster.EtAsset:
                    fileName = "Asset Transaction.xlsx"; break;
                case ZENDAFENMenuMaster.MstUser:
                    fileName = "User Master.xlsx"; break;

                case ZENDAFENMenuMaster.MstUserDocumentType:
                    fileName = "User Document Type.xlsx"; break;
                case ZENDAFENMenuMaster.MstUserDocumentRule:
                    fileName = "User Document Rule.xlsx"; break;
                case ZENDAFENMenuMaster.MstCancellationReason:
                    fileName = "Cancellation Reason.xlsx"; break;
                case ZENDAFENMenuMaster.MstCompletionCode:
                    fileName = "Completion Code.xlsx"; break;
                case ZENDAFENMenuMaster.MstRejectionReason:
                    fileName = "Rejection Reason.xlsx"; break;
                // These types are named in the switch but get no file name, so each of them ends
                // at the "No import format available" result rather than at a file lookup.
                case ZENDAFENMenuMaster.MstWorkOrderTask:
                    break;
                case ZENDAFENMenuMaster.MstSiteTimeRelated:
                    break;
                case ZENDAFENMenuMaster.MstInventoryWarehouses:
                    break;
                case ZENDAFENMenuMaster.MstInventoryActivity:
                    break;
                case ZENDAFENMenuMaster.MstProject:
                    break;
                case ZENDAFENMenuMaster.MstSurveyConfig:
                    break;
                case ZENDAFENMenuMaster.EtWorkOrderTemplate:
                    break;
            }

            if (string.IsNullOrWhiteSpace(fileName))
            {
                retObj.ReturnCode = APIReturnCode.InvalidData;
                retObj.Message = "No import format available for the master/voucher";
                return retObj;
            }

            // The directory and name are joined with a literal backslash, which is the Windows
            // separator. For MstUserGroup the path is the import-format directory followed by
            // \User Group.xlsx.
            string filePath = ZENDAFENUtility.GetServiceExecutionDirectory(ZENDAFENFilePath.ImportExcelFormat) + "\\" + fileName;
            // A missing file gets its own message that carries the full path, which tells a
            // template absent from disk apart from a type with no mapping.
            if (!System.IO.File.Exists(filePath))
            {
                retObj.ReturnCode = APIReturnCode.InvalidData;
                retObj.Message = "No import format available for the master/voucher on path " + filePath;
                return retObj;
            }

            // Set only through the out argument of the read below.
            bool sizeExceeded = false;

            // The read is capped at ABConvert.MaxArrayLength. The flag reports a file over the cap or an
            // out-of-memory condition through the out parameter instead of an exception.
            byte[] fileBytes = ABConvert.FileToByteArray(filePath, ABConvert.MaxArrayLength, out sizeExceeded);
            // The null check runs before the size flag is checked. If both conditions hold, the
            // caller sees the stream-conversion message, not "File size exceed".
            if (fileBytes == null)
            {
                retObj.ReturnCode = APIReturnCode.InvalidData;
                retObj.Message = "No import format available for the master/voucher (stream conversion fail)";
                return retObj;
            }

            // Reached only when bytes came back, so a flagged size discards data that was already
            // read rather than returning a partial file.
            if (sizeExceeded)
            {
                retObj.ReturnCode = APIReturnCode.InvalidData;
                retObj.Message = "File size exceed";
                return retObj;
            }

            // On success the message is cleared and the workbook bytes, serialized by
            // ABConvert.ClassToJson, go into JsonDataTable. No file name is set on the result, so
            // the caller has to know which type it requested.
            retObj.ReturnCode = APIReturnCode.Ok;
            retObj.Message = "";
            retObj.JsonDataTable = ABConvert.ClassToJson(fileBytes);
            return retObj;
        }
    }
}
