/*
 * Declares two enums: the result codes that API calls report, and a list of user or record
 * actions. APIReturnCode is marked as a data contract and every member carries EnumMember, so the
 * data contract serializer writes each code by its member name. Codes below 5000 report success or
 * non-error outcomes, and codes from 5000 up report failures. ZENDAFENActionType has no
 * serialization attributes and pins every value explicitly.
 */
using System.Runtime.Serialization;

namespace ZENDAFEN
{
    //------------------------------------------------------------------------------------------------------------------------
    [DataContractAttribute(Name = "APIReturnCode")]
    public enum APIReturnCode
    {
        /// <summary>
        /// Ok, UserAlreadyRegistered and DefaultData have fixed values 0, 1 and 2, below the error
        /// block that starts at 5000.
        /// </summary>
        [EnumMember]
        Ok = 0,

        [EnumMember]
        UserAlreadyRegistered = 1,

        [EnumMember]
        DefaultData =2,

        /// <summary>
        /// Error is pinned at 5000, and each following member without an explicit value is one more
        /// than the one before. So DuplicateUserName is 5001, InvalidData is 5002, and so on up to
        /// CityDataDoesNotExist at 5046. Inserting or removing a member in this run shifts the
        /// number of every member after it.
        /// </summary>
        [EnumMember]
        Error = 5000,

        [EnumMember]
        DuplicateUserName,

        [EnumMember]
        InvalidData,

        [EnumMember]
        InvalidEmail,

        [EnumMember]
        InvalidPassword,

        [EnumMember]
        TokenExpired,

        [EnumMember]
        UnauthorizedAccess,

        [EnumMember]
        SubscriptionExpired,

        [EnumMember]
        SubscriptionAllowedValueExceeded,

        [EnumMember]
        UserNameCannotBeLeftBlank,

        [EnumMember]
        NoRecordFound,

        [EnumMember]
        DefaultCompanyNotSetForTheUser,

        [EnumMember]
        InvalidUserNameOrPassword,

        [EnumMember]
        CompnayOrUserNotSavedInDatabase,

        [EnumMember]
        NoCompanyAllocatedtoUser,

        [EnumMember]
        EnterpriseMismatch,

        [EnumMember]
        UserMismatch,

        [EnumMember]
        InvalidHeader,

        [EnumMember]
        UserInformationNotExist,

        [EnumMember]
        CompanyInformationNotExist,

        [EnumMember]
        SubscriptionInformationNotExist,

        [EnumMember]
        UserPermissionNotExist,

        [EnumMember]
        MenuObjectNotExist,

        [EnumMember]
        FavouriteMenuNotExist,

        [EnumMember]
        ShortcutKeysNotExist,

        [EnumMember]
        UserListofEnterpriseNotExist,

        [EnumMember]
        InventorySetupNotExist,

        [EnumMember]
        ServiceSetupNotExist,

        [EnumMember]
        FinanceSetupNotExist,

        [EnumMember]
        HRPayrollSetupNotExist,

        [EnumMember]
        CompaniesListofEnterpriseNotExist,

        [EnumMember]
        CompanyAccountingPeriodNotExist,

        [EnumMember]
        CompanyGeneralSetUpNotExist,

        [EnumMember]
        SalesSetupNotExist,

        [EnumMember]
        PurchaseSetupNotExist,

        [EnumMember]
        ItemSetupNotExist,

        [EnumMember]
        BookPeriodStartFromNotExist,

        [EnumMember]
        HRPayrollSalaryNotExist,

        [EnumMember]
        HRPayrollStatutoryNotExist,

        [EnumMember]
        HRPayrollOvertimeNotExist,

        [EnumMember]
        HRPayrollOthersNotExist,

        [EnumMember]
        HRPayrollITRulesNotExistForTheYear,

        [EnumMember]
        EmailIdAlreadyExists,

        [EnumMember]
        EditListDataNotExist,

        [EnumMember]
        CompanyAlreadySubscribed,

        [EnumMember]
        StateDataDoesNotExist,

        [EnumMember]
        CityDataDoesNotExist,

        /// <summary>
        /// The explicit 5057 skips 5047 to 5056, and the members after it continue from here.
        /// FileSizeExceeded is 5058, ReferenceExist is 5059, InsufficientBalance is 5060 and
        /// EnterpriseRegistrationNotVerified is 5061.
        /// </summary>
        [EnumMember]
        DataNotExist = 5057,

        [EnumMember]
        FileSizeExceeded,

        [EnumMember]
        ReferenceExist,

        [EnumMember]
        InsufficientBalance,

        [EnumMember]
        EnterpriseRegistrationNotVerified,
    }
    //------------------------------------------------------------------------------------------------------------------------

    public enum ZENDAFENActionType
    {
        /// <summary>
        /// None is 0, the default value of an unset ZENDAFENActionType field.
        /// </summary>
        None = 0,

        /// <summary>
        /// Every action has an explicit value from 0 to 14 with no gaps, so reordering these lines
        /// leaves the numbers unchanged.
        /// </summary>
        SaveWorkOrder = 1,
        WorkOrderUserChanged = 2,
        WorkOrderNotesAdded = 3,

        InventoryItemChanged = 4,
        AssetItemChanged = 5,
        ToolsItemChanged = 6,
        ConsumableItemChanged = 7,

        Login = 8,
        Logout = 9,

        RequestNotesAdded = 10,
        SaveRequest = 11,

        SiteNotesAdded = 12,
        SurveyNotesAdded = 13,

        UpdateSnag = 14,
    }
    //------------------------------------------------------------------------------------------------------------------------
}
