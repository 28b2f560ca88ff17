/*
 * Defines the program's shared enumerations: menu screens, lookup list kinds, user and group
 * rights, statuses for work orders, requests, snags and surveys, file locations, configuration
 * keys, and report controls and column types. The file holds only type declarations, with no
 * methods or state, so no order of calls applies. Several enums use explicit numbers with gaps, or
 * parallel numbering schemes that only partly line up. Any value that is stored or cast as a
 * number depends on those numbers staying fixed.
 */
using System;
using System.Threading.Tasks;

namespace ZENDAFEN
{
    /// <summary>
    /// Members are grouped by numeric range: masters from 1 to 60, entries from 101 and reports
    /// from 201, so a value's hundreds digit gives its group. Master numbers skip 8, 9, 20, 26 to
    /// 29, 37 and 38, so stepping or adding from one member does not always land on a defined
    /// value.
    /// </summary>
    public enum ZENDAFENMenuMaster
    {
        /// <summary>
        /// Zero is the enum default, so an unset field of this type reads as None.
        /// </summary>
        None = 0,
        //masters
        MstRequestCategory = 1,
        MstRequestOrganization = 2,
        MstRequestSeverity = 3,
        MstRequestStatus = 4,
        MstRequestType = 5,
        MstRequestPriority = 6,
        MstRequestDescriptionType = 7,
        MstWorkOrderCategory = 10,
        MstWorkOrderStatus = 11,
        MstWorkOrderTaskAction = 12,
        MstWorkOrderTask = 13,
        MstSiteOwner = 14,
        MstSitePhysical = 15,
        MstSiteLogical = 16,
        MstSiteTimeRelated = 17,
        MstSiteCategory = 18,
        MstSiteCandidateStatus = 19,
        MstAssetDocumentType = 21,
        MstAssetType = 22,
        MstAssetSubGroup = 23,
        MstAssetGroup = 24,
        MstAsset = 25,
        MstInventoryCategory = 30,
        MstInventoryManufacturer = 31,
        MstInventoryStatus = 32,
        MstInventoryType = 33,
        MstInventoryWarehouses = 34,
        MstInventoryItem = 35,
        MstInventoryActivity = 36,
        MstUserDocumentRule = 39,
        MstUser = 40,
        MstUserCountry = 41,
        MstUserDepartment = 42,
        MstUserSubDepartment = 43,
        MstUserCompany = 44,
        MstUserProficiency = 45,
        MstUserDesignation = 46,
        MstUserOrigins = 47,
        MstUserStatus = 48,
        MstUserDocumentType = 49,
        MstProject = 50,
        MstProjectBusinessCategory = 51,
        MstProjectUnitDeliverable = 52,
        MstProjectDeliverables = 53,
        MstCurrency = 54,
        MstSurveyConfig = 55,
        MstUserGroup = 56,
        MstCancellationReason = 57,
        MstCompletionCode = 58,
        MstRejectionReason = 59,
        MstSnagPriority = 60,

        //entries
        EtWorkOrder = 101,
        EtWorkOrderTemplate = 102,
        EtRequest = 103,
        EtAsset = 104,
        EtMaterialInstance = 105,
        EtUserDocument = 106,
        EtSurvey = 107,
        EtSnag = 108,

        //reports
        Rpt_UserStatus = 201,
        Rpt_UserStatusLog = 202,
        Rpt_WorkOrderRegister = 203,
        Rpt_UserPendingDocument = 204,
        Rpt_PhysicalSiteRegister = 205,
        Rpt_LogicalSiteRegister = 206,
        Rpt_SiteTimeRelatedRegister = 207,
        Rpt_RequestRegister = 208,
        Rpt_SnagRegister = 209,
        Rpt_SurveyRegister = 210,
        Rpt_InventoryTransactionRegister = 211,
        Rpt_AssetTransactionRegister = 212,
        Rpt_UserDocumentSubmissionRegister = 213,
        /// <summary>
        /// The dashboard widget reports share the 200 range with the registers and take 214 to 217.
        /// </summary>
        Rpt_DashboardWidget_Request_PrioritySubCategoryBasedCount = 214,
        Rpt_DashboardWidget_Request_WeeklyCountWithSLA = 215,
        Rpt_DashboardWidget_Request_PriorityCategoryBasedSerNonSerCount = 216,
        Rpt_DashboardWidget_Request_PriorityCategoryBasedOpenCloseCount = 217,
    }

    /// <summary>
    /// No explicit values, so members are 0, 1 and 2 in declaration order, and reordering them
    /// changes the numbers.
    /// </summary>
    public enum ZENDAFENRequestDashboardType
    {
        BasedOnPriority,
        BasedOnSatus,
        BasedOnServity
    }

    /// <summary>
    /// Values 1 to 31 are the fixed configuration lists and 32 to 60 the dynamic ones, with no gaps
    /// from 0 to 60. From 56 to 60 the numbers match the ZENDAFENMenuMaster members with the same
    /// subject, such as 56 for user group in both enums. Lower values do not line up: 1 is asset
    /// document type here but request category there.
    /// </summary>
    public enum ZENDAFENMasterListType
    {
        /// <summary>
        /// Zero is the enum default, so an unset list type reads as fltNone.
        /// </summary>
        fltNone = 0,

        //>> configuration levels
        fltAssetDocumentType = 1,
        fltAssetType = 2,
        fltDesignation = 3,
        fltInventoryCategory = 4,
        fltInventoryManufacturer = 5,
        fltInventoryStatus = 6,
        fltInventoryType = 7,
        fltProficiency = 8,
        fltRequestCategory = 9,
        fltRequestOrganization = 10,
        fltRequestSeverity = 11,
        fltRequestStatus = 12,
        fltRequestType = 13,
        fltSiteOwner = 14,
        fltWorkOrderCategory = 15,
        fltWorkOrderStatus = 16,
        fltWorkOrderTaskAction = 17,
        fltBusinessCategory = 18,
        fltCurrency = 19,
        fltCandidateStatus = 20,
        fltOrigins = 21,
        fltSiteCategory = 22,
        fltUserStatus = 23,
        fltRequestPriority = 24,
        fltAssetSubGroup = 25,
        fltAssetGroup = 26,
        fltCountry = 27,
        fltDepartment = 28,
        fltSubDepartment = 29,
        fltCompany = 30,
        fltUnitDeliverable = 31,
        // >> dynamic configuration levels
        fltProjectDeliverables = 32,
        fltSitePhysical = 33,
        fltSiteLogical = 34,
        fltUser = 35,
        fltWorkOrderNo = 36,
        fltProject = 37,
        fltAsset = 38,
        fltWarehouses = 39,
        fltInventoryItem = 40,
        fltWorkOrderMasterTask = 41,
        fltUserDocumentType = 42,
        fltSiteTimeRelated = 43,
        fltUserDocumentRule = 44,
        fltWorkOrderTemplate = 45,
        fltWorkOrderInstruction = 46,
        /// <summary>
        /// These four filters follow the order of ZENDAFENItemType (Consumable, Part, Tool, Item)
        /// at an offset of 46. For example, fltInventoryItemPart is 48 and ZENDAFENItemType.Part is
        /// 2.
        /// </summary>
        fltInventoryItemConsumable = 47,
        fltInventoryItemPart = 48,
        fltInventoryItemTool = 49,
        fltInventoryItemItem = 50,
        fltWarehousesVehicle = 51,
        fltFLMTemplate = 52,
        fltSurveyTemplate = 53,
        fltRequestDescriptionType = 54,
        fltInventoryActivity = 55,
        fltUserGroup = 56,
        fltCancellationReason = 57,
        fltCompletionCode = 58,
        fltRejectionReason = 59,
        fltSnagPriority = 60
    }

    /// <summary>
    /// None is zero and so the default value; the two restrictions are 1 and 2.
    /// </summary>
    public enum ZENDAFENUserRightType
    {
        None = 0,
        DisallowProjects = 1,
        DisallowSiteOwner = 2
    }

    /// <summary>
    /// None is zero, so an unset print type reads as None.
    /// </summary>
    public enum ZENDAFENPrintType
    {
        None = 0,
        WorkOrder = 1,
        Request = 2,
    }
   
    #region User Related
    /// <summary>
    /// Numbered 0 to 21 with no gaps. Because AdminModule is 0, it is also
    /// default(ZENDAFENUserGroupRightType), so an uninitialised field reads as AdminModule.
    /// </summary>
    public enum ZENDAFENUserGroupRightType
    {
        AdminModule = 0,
        WorkOrderRead = 1,
        WorkOrderWrite = 2,
        WorkOrderBulkUpdate = 3,
        WorkOrderFLM = 4,
        UserDocumentRead = 5,
        UserDocumentWrite = 6,
        InventoryRead = 7,
        InventoryWrite = 8,
        AssetRead = 9,
        AssetWrite = 10,
        RequestRead = 11,
        RequestNOCWrite = 12,
        SnagWorkFlow = 13,
        SurveyRead = 14,
        SurveyWrite = 15,
        SitesRead = 16,
        SitesWrite = 17,
        MobileApp = 18,
        WebApp = 19,
        RequestDispatcherWrite = 20,
        RequestFieldExecutiveWrite = 21
    };

    /// <summary>
    /// No member is zero, so default(ZENDAFENUserStatus) matches no named status.
    /// </summary>
    public enum ZENDAFENUserStatus
    {
        AtBase = 1,
        TravellingToSite = 2,
        ArrivedAtSite = 3,
        WorkingInSite = 4,
        TravellingToWarehouse = 5,
        ReturningToBase = 6,
        WaitingForDriver = 7,
        LunchBreak = 8,
        Update = 9,
        CollectingMaterialFromwarehouse = 10,
        CollectingKeysForSite = 11,
        WaitingForPeople = 12
    }
    #endregion

    #region User Related
    /// <summary>
    /// Text is 0, so an unset data type reads as Text.
    /// </summary>
    public enum CMRIUDFDataType
    {
        Text = 0,
        Numeric = 1,
        Date = 2,
        Selection = 3
    }
    /// <summary>
    /// Starts at 1, so default(ZENDAFENItemType) is 0 and matches no member.
    /// </summary>
    public enum ZENDAFENItemType
    {
        Consumable = 1,
        Part = 2,
        Tool = 3,
        Item = 4,
    }

    /// <summary>
    /// The kind of a site's item as the site detail lists it.
    /// </summary>
    public enum ZENDAFENRequestItemType
    {
        /// <summary>
        /// Asset is the only member; 0, the default, is unnamed.
        /// </summary>
        Asset = 1
    }

    /// <summary>
    /// Members are numbered like ZENDAFENWorkorderTaskType but in a different order. Here 1 is a
    /// reading, while there 1 is a selection. Casting between the two enums mixes them up.
    /// </summary>
    public enum ZENDAFENWorkOrderTaskType
    {
        response_selection = 0,
        response_reading = 1,
        response_text = 2
    };
    #endregion

    #region Work Flow Related
    /// <summary>
    /// Values run from 0 to 19 with no gaps, and Application at 0 is the default.
    /// </summary>
    public enum ZENDAFENFilePath
    {
        Application     = 0,
        Reports         = 1,
        Resource        = 2,
        Configuration   = 3,
        Users           = 4,
        Temp            = 5,
        Synchronization = 6,
        Backup          = 7,
        Help            = 8,
        XMLSchema       = 9,
        ImportLog       = 10,
        ImportExcelFormat = 11,
        WindowsTemp     = 12,
        MDBData         = 13,
        UpdateStructure = 14,
        GridConfig      = 15,
        ServiceLog      = 16,
        HtmlMails       = 17,
        docLink         = 18,
        docBlankFormat  = 19
    };

    /// <summary>
    /// Values run from 0 to 3; an unset field reads as DocumentAttachmentRoot.
    /// </summary>
    public enum ZENDAFENGeneralConfigType
    {
        DocumentAttachmentRoot = 0,
        EmailConfig = 1,
        SMSUrl = 2,
        DocumentAttachmentBaseURL = 3
    };

    /// <summary>
    /// Implicitly numbered 0, 1 and 2, so None is the default.
    /// </summary>
    public enum ZENDAFENApprovalType
    {
        None,
        Task,
        Survey
    }

    /// <summary>
    /// Starts at 1, so an unset value of 0 matches neither Approved nor Reject.
    /// </summary>
    public enum ZENDAFENApprovalStatus
    {
        Approved = 1,
        Reject = 2
    }
    #endregion

    #region Work Order
    /// <summary>
    /// Only Created has an explicit value, and the rest count up from it: Scheduled is 2, Closed 8,
    /// Cancelled 9, Rejected 11, Arrived 12 and Approved 13. Since no member is 0,
    /// default(ZENDAFENWorkOrderStatus) matches nothing. Inserting a member before Approved shifts
    /// every later number.
    /// </summary>
    public enum ZENDAFENWorkOrderStatus
    {
        Created = 1,
        Scheduled,
        Assigned,
        Confirmed,
        Pending,
        InProgress,
        Completed,
        Closed,
        Cancelled,
        /// <summary>
        /// None is 10 here, not 0, so it is not the default value of this enum.
        /// </summary>
        None,
        Rejected,
        Arrived,
        Approved
    }
    #endregion

    #region Request
    /// <summary>
    /// Explicit values 1 to 11. They do not follow ZENDAFENWorkOrderStatus: Assigned is 8 here and
    /// 3 there, and Closed is 7 here and 8 there. Casting between the two enums therefore gives a
    /// different status.
    /// </summary>
    public enum ZENDAFENRequestStatus
    {
        Logged          = 1,
        Acknowledged    = 2,
        Canceled        = 3,
        Pending         = 4,
        In_Progress     = 5,
        Resolved        = 6,
        Closed          = 7,
        Assigned        = 8,
        Rejected        = 9,
        Arrived         = 10,
        Requested       = 11
    }
    #endregion

    #region Snag
    /// <summary>
    /// Values 1 to 10 match ZENDAFENRequestStatus. Snag has no Requested member.
    /// </summary>
    public enum ZENDAFENSnagStatus
    {
        Logged = 1,
        Acknowledged = 2,
        Canceled = 3,
        Pending = 4,
        In_Progress = 5,
        Resolved = 6,
        Closed = 7,
        Assigned = 8,
        Rejected = 9,
        Arrived = 10
    }
    #endregion

    /// <summary>
    /// NotApplicable at 0 is the default; each of the other three pairs closure with an outcome.
    /// </summary>
    public enum ZENDAFENClosureType
    {
        NotApplicable = 0,
        ClosedAndResolved = 1,
        ClosedAndCancelled = 2,
        ClosedAndSnag = 3
    }

    #region Report
    /// <summary>
    /// Only dtFrom has an explicit value, so the rest are numbered by position: dtTo is 1,
    /// cmbWorkOrderStatus 9 and cmbSurveyStatus 42. Inserting or moving a member renumbers every
    /// member after it.
    /// </summary>
    public enum ZENDAFENReportControlType
    {
        dtFrom = 0,
        dtTo,
        txtCountry,
        Month,
        Year,
        cmbUserStatus,
        txtDepartment,
        txtDesignation,
        txtSubDepartment,
        cmbWorkOrderStatus,
        cmbMisc1,
        txtSiteOwner,
        txtSiteCategory,
        txtRequestCategory,
        txtRequestSubCategory,
        txtProject,
        txtRequestType,
        txtRequestPriority,
        txtRequestSeverity,
        txtSurveyTemplate,
        cmbRequestStatus,
        cmbDocumentType,
        cmbSnagStatus,
        txtOrganization,
        txtSitePhysical,
        txtSiteLogical,
        txtRejectionCode,
        txtSolutionCode,
        txtInventory,
        txtAsset,
        txtUser,
        txtWorkOrderCategory,
        txtBusinessCategory,
        txtParts,
        txtTools,
        txtConsumable,
        txtMisc1,
        txtMisc2,
        txtMisc3,
        cmbClosureType,
        cmbSLA,
        cmbMisc2,
        cmbSurveyStatus
    };
    /// <summary>
    /// Values are sparse (0, 3, 5, 6 and 11 to 14). Numbers in between, such as 1 or 4, name no
    /// column type, and casting them gives an unnamed value.
    /// </summary>
    public enum ZENDAFENReportGridColumnType
    {
        String          = 0,
        Numeric         = 3,
        Date            = 5,
        Time            = 6,
        Image           = 11,
        BaseCurrency    = 12,
        DocumentCurrency = 13,
        DateTime        = 14
    };

    #endregion

    #region Survey
    /// <summary>
    /// Values match ZENDAFENSnagStatus except that 1 is Created instead of Logged.
    /// </summary>
    public enum ZENDAFENSurveyStatus
    {
        Created         = 1,
        Acknowledged    = 2,
        Canceled        = 3,
        Pending         = 4,
        In_Progress     = 5,
        Resolved        = 6,
        Closed          = 7,
        Assigned        = 8,
        Rejected        = 9,
        Arrived         = 10
    }

    /// <summary>
    /// Text is 0, Selection 1 and Reading 2. This differs from ZENDAFENWorkOrderTaskType.
    /// </summary>
    public enum ZENDAFENWorkorderTaskType
    {
        Text = 0,
        Selection = 1,
        Reading = 2
    };

    /// <summary>
    /// None at 0 is the default; the two named notifications are 1 and 2.
    /// </summary>
    public enum ZENDAFENNotificationType
    {
        None = 0,
        RequestRejected = 1,
        UserDepartmentAssistanceRequired = 2
    }
    #endregion
}
