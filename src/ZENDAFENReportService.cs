/*
 * Answers a client's report requests, each as an ABServiceRetObject whose JsonDataTable carries
 * the JSON payload and whose ReturnCode and Message report the outcome. Report data and view
 * saving are handed to FCMRIReportService, and the filter layout is built in code from a fixed
 * list of controls for each report type. Saved views, their columns, deletion and the default flag
 * go through DataAccess queries keyed by the report type's integer value and a view id. Every
 * method except GetReportData and GetReportFilter first fetches APIExtendedData and stops with its
 * prepared result when that is null. Thrown exceptions are caught and returned as Error results
 * that name the method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Threading.Tasks;

namespace ZENDAFEN
{
    /// <summary>
    /// Holds no fields, so calls share no state and need no set order; each method builds its own
    /// result object.
    /// </summary>
    public class ZENDAFENReportService : ICMRIReportService
    {
        /// <summary>
        /// Passes all three arguments straight to FCMRIReportService.GetReportData and returns its
        /// result unchanged, with no None check and no try/catch of its own. GetReportColumn calls
        /// the same method with an empty filter and structure_only set to true to get the built-in
        /// column structure.
        /// </summary>
        public ABServiceRetObject GetReportData(ZENDAFENMenuMaster report_type, ZENDAFENReportFilter filter_data, bool structure_only)
        {
            return FCMRIReportService.GetReportData(report_type, filter_data, structure_only);
        }

        /// <summary>
        /// Builds the filter layout a client should show for one report. Each report type adds its
        /// controls to a list, and the list is then folded into a single ZENDAFENReportFilter, which
        /// is returned as JSON in JsonDataTable.
        /// </summary>
        public ABServiceRetObject GetReportFilter(ZENDAFENMenuMaster report_type)
        {
            // None is rejected with InvalidData before any work. Any other value the switch below
            // does not name falls through with an empty item list, and the call still returns Ok
            // with a filter in which no item set applicable.
            if (report_type == ZENDAFENMenuMaster.None) return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input : report_type");

            // Starting as an Error result means only the full success path below sets Ok; the
            // catch builds a fresh result instead of reusing this one.
            ABServiceRetObject obj_ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                // Collects one item for each control the chosen report shows; the first
                // constructor argument picks the control. The two string arguments are empty
                // except on the generic misc slots, which carry their own label text and, for
                // combos, a pipe-separated option list.
                List<ZENDAFENReportFilterItem> lstItems = new List<ZENDAFENReportFilterItem>();

                switch (report_type)
                {
                // These three controls are repeated in the Rpt_UserStatusLog case below; the two
                // lists are written separately, so editing one leaves the other unchanged.
                case ZENDAFENMenuMaster.Rpt_UserStatus:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtDepartment, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSubDepartment, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbUserStatus, true, "", ""));
                    break;

                // Puts the date range ahead of the same department, sub-department and user status
                // controls that Rpt_UserStatus uses.
                case ZENDAFENMenuMaster.Rpt_UserStatusLog:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtFrom, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtTo, true, "", ""));
                    
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtDepartment, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSubDepartment, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbUserStatus, true, "", ""));
                    break;

                // Task and Notes go into two different slots, txtMisc1 and txtMisc2, because each
                // control type fills one fixed property of the filter; putting Notes in txtMisc1
                // as well would overwrite the Task entry during the fold.
                case ZENDAFENMenuMaster.Rpt_WorkOrderRegister:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtWorkOrderCategory, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtDepartment, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSubDepartment, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtBusinessCategory, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtProject, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSiteOwner, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSitePhysical, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSiteLogical, true, "", ""));
                    
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbWorkOrderStatus, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtUser, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtInventory, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtAsset, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtParts, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtTools, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtConsumable, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtMisc1, false, "Task", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSurveyTemplate, true, "", ""));

                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtMisc2, false, "Notes", ""));
                    
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtFrom, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtTo, true, "", ""));

                    // The option list is one pipe-separated string with nine entries. The survey
                    // register uses the same nine in the same order, while the request and snag
                    // registers each use their own list.
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbMisc1, false, "Period Type", "Created|Scheduled|Started|Due|Closed|Assigned|Rejected|Arrived|Approved"));
                    break;
                
                // Rpt_UserDocumentSubmissionRegister further down builds the same four items,
                // including the 'All|Expired Only' Type combo.
                case ZENDAFENMenuMaster.Rpt_UserPendingDocument:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtDepartment, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSubDepartment, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtDesignation, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbMisc1, false, "Type", "All|Expired Only"));
                    break;

                // The physical, logical and time-related site registers all build the same two
                // items: site owner followed by site category.
                case ZENDAFENMenuMaster.Rpt_PhysicalSiteRegister:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSiteOwner, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSiteCategory, true, "", ""));
                    break;

                case ZENDAFENMenuMaster.Rpt_LogicalSiteRegister:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSiteOwner, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSiteCategory, true, "", ""));
                    break;

                case ZENDAFENMenuMaster.Rpt_SiteTimeRelatedRegister:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSiteOwner, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSiteCategory, true, "", ""));
                    break;

                // The request register needs three free-text slots at once. txtMisc1 already holds
                // 'Requested By' and txtMisc2 holds 'Notes', so Task goes in txtMisc3 here instead
                // of txtMisc1 as in the work order and snag registers. Putting it in txtMisc1
                // would overwrite Requested By.
                case ZENDAFENMenuMaster.Rpt_RequestRegister:
					lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtOrganization, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtMisc1, false, "Requested By", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtUser, true, "", ""));
                    
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSiteOwner, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSitePhysical, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSiteLogical, true, "", ""));

                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestPriority, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestSeverity, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestCategory, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestSubCategory, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtProject, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestType, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbRequestStatus, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRejectionCode, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSolutionCode, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbClosureType, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbSLA, true, "", ""));
					lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtMisc2, false, "Notes", ""));

                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtInventory, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtAsset, true, "", ""));
					lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtMisc3, false, "Task", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSurveyTemplate, true, "", ""));

                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtFrom, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtTo, true, "", ""));

                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbMisc1, false, "Period Type", "Requested|Logged|Confirmed|Due|Resolved|Closed|Assigned|Rejected|Arrived"));
                    break;

                // The snag register has only one free-text item, so Task uses txtMisc1 here as in
                // the work order register.
                case ZENDAFENMenuMaster.Rpt_SnagRegister:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestCategory, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestSubCategory, true, "", ""));

                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbDocumentType, true, "", ""));
                    
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestPriority, true, "", ""));
                    
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbSnagStatus, true, "", ""));
                    
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtInventory, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtAsset, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtMisc1, false, "Task", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSurveyTemplate, true, "", ""));

                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtFrom, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtTo, true, "", ""));

                    // Holds the same nine entries as the request register's Period Type list but
                    // in a different order, starting with Closed and Assigned; the string is kept
                    // exactly as written.
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbMisc1, false, "Period Type", "Closed|Assigned|Requested|Logged|Confirmed|Due|Resolved|Rejected|Arrived"));
                    break;

                // Reuses the work order register's nine-entry Period Type list and lists
                // txtSurveyTemplate first.
                case ZENDAFENMenuMaster.Rpt_SurveyRegister:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSurveyTemplate, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSiteOwner, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSitePhysical, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSiteLogical, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtAsset, true, "", ""));
                    
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbSurveyStatus, true, "", ""));

                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtFrom, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtTo, true, "", ""));

                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbMisc1, false, "Period Type", "Created|Scheduled|Started|Due|Closed|Assigned|Rejected|Arrived|Approved"));
                    break;

                // The inventory and asset transaction registers take only a date range. Both
                // period controls get fixed names in the fold below instead of the item's name.
                case ZENDAFENMenuMaster.Rpt_InventoryTransactionRegister:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtFrom, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtTo, true, "", ""));
                    break;

                case ZENDAFENMenuMaster.Rpt_AssetTransactionRegister:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtFrom, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtTo, true, "", ""));
                    break;

                case ZENDAFENMenuMaster.Rpt_UserDocumentSubmissionRegister:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtDepartment, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtSubDepartment, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtDesignation, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbMisc1, false, "Type", "All|Expired Only"));
                    break;
                    
                // Unlike the register reports, the dashboard widget cases pass false as the second
                // constructor argument even for the request type and priority controls.
                case ZENDAFENMenuMaster.Rpt_DashboardWidget_Request_PrioritySubCategoryBasedCount:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestType, false, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestPriority, false, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbMisc1, false, "Service Impact", "No|Yes"));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtFrom, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtTo, true, "", ""));
                    break;
                    
                case ZENDAFENMenuMaster.Rpt_DashboardWidget_Request_WeeklyCountWithSLA:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestType, false, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestPriority, false, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbMisc1, false, "Service Impact", "No|Yes"));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtFrom, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtTo, true, "", ""));
                    break;
                    
                // Of the four widget cases, this is the only one without the 'Service Impact'
                // combo; the other three build identical lists.
                case ZENDAFENMenuMaster.Rpt_DashboardWidget_Request_PriorityCategoryBasedSerNonSerCount:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestType, false, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestPriority, false, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtFrom, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtTo, true, "", ""));
                    break;
                    
                case ZENDAFENMenuMaster.Rpt_DashboardWidget_Request_PriorityCategoryBasedOpenCloseCount:
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestType, false, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.txtRequestPriority, false, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.cmbMisc1, false, "Service Impact", "No|Yes"));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtFrom, true, "", ""));
                    lstItems.Add(new ZENDAFENReportFilterItem(ZENDAFENReportControlType.dtTo, true, "", ""));
                    break;
                }

                // Each control type maps to one fixed property of ZENDAFENReportFilter. If a type
                // appears twice in lstItems, the later item overwrites the earlier one.
                ZENDAFENReportFilter obj = new ZENDAFENReportFilter();
                // Each item sets applicable to true on its property. Properties that no item names
                // keep whatever the new ZENDAFENReportFilter started with.
                foreach (var x in lstItems)
                {
                    // x.name must hold the exact member name of an ZENDAFENReportControlType.
                    // Otherwise Enum.Parse throws, and the catch below turns that into an Error
                    // result for the whole call.
                    var control_type = (ZENDAFENReportControlType)Enum.Parse(typeof(ZENDAFENReportControlType), x.name);

                    // These locals copy the item's shared fields once; each case below takes only
                    // the subset its property uses.
                    var name = x.name;
                    var caption = x.caption;
                    var multi_select = x.multi_select;
                    var sequence = x.sequence;

                    // The switch has no default, so a parsed control type that has no case here is
                    // skipped and leaves the filter unchanged.
                    switch (control_type)
                    {
                        // The two period entries store the literal names 'dtFrom' and 'dtTo'
                        // instead of the item's name, and they take no master_list_type or
                        // multi_select.
                        case ZENDAFENReportControlType.dtFrom:
                            obj.period_from.applicable = true;
                            obj.period_from.name = "dtFrom";
                            obj.period_from.caption = caption;
                            obj.period_from.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.dtTo:
                            obj.period_to.applicable = true;
                            obj.period_to.name = "dtTo";
                            obj.period_to.sequence = sequence;
                            obj.period_to.caption = caption;
                            break;
                        // The master-list text controls, from here through txtSurveyTemplate, each
                        // copy six values, including master_list_type and multi_select. The month,
                        // year, combo and misc entries after them copy only applicable, caption,
                        // name and sequence, and the two misc combos also copy combo_items.
                        case ZENDAFENReportControlType.txtCountry:
                            obj.country.applicable = true;
                            obj.country.caption = caption;
                            obj.country.master_list_type = x.master_list_type;
                            obj.country.multi_select = multi_select;
                            obj.country.name = name;
                            obj.country.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtDepartment:
                            obj.department.applicable = true;
                            obj.department.caption = caption;
                            obj.department.master_list_type = x.master_list_type;
                            obj.department.multi_select = multi_select;
                            obj.department.name = name;
                            obj.department.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtDesignation:
                            obj.designation.applicable = true;
                            obj.designation.caption = caption;
                            obj.designation.master_list_type = x.master_list_type;
                            obj.designation.multi_select = multi_select;
                            obj.designation.name = name;
                            obj.designation.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtSubDepartment:
                            obj.sub_department.applicable = true;
                            obj.sub_department.caption = caption;
                            obj.sub_department.master_list_type = x.master_list_type;
                            obj.sub_department.multi_select = multi_select;
                            obj.sub_department.name = name;
                            obj.sub_department.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtSiteOwner:
                            obj.site_owner.applicable = true;
                            obj.site_owner.caption = caption;
                            obj.site_owner.master_list_type = x.master_list_type;
                            obj.site_owner.multi_select = multi_select;
                            obj.site_owner.name = name;
                            obj.site_owner.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtOrganization:
                            obj.organization.applicable = true;
                            obj.organization.caption = caption;
                            obj.organization.master_list_type = x.master_list_type;
                            obj.organization.multi_select = multi_select;
                            obj.organization.name = name;
                            obj.organization.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtSitePhysical:
                            obj.site_physical.applicable = true;
                            obj.site_physical.caption = caption;
                            obj.site_physical.master_list_type = x.master_list_type;
                            obj.site_physical.multi_select = multi_select;
                            obj.site_physical.name = name;
                            obj.site_physical.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtSiteLogical:
                            obj.site_logical.applicable = true;
                            obj.site_logical.caption = caption;
                            obj.site_logical.master_list_type = x.master_list_type;
                            obj.site_logical.multi_select = multi_select;
                            obj.site_logical.name = name;
                            obj.site_logical.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtRejectionCode:
                            obj.rejection_code.applicable = true;
                            obj.rejection_code.caption = caption;
                            obj.rejection_code.master_list_type = x.master_list_type;
                            obj.rejection_code.multi_select = multi_select;
                            obj.rejection_code.name = name;
                            obj.rejection_code.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtSolutionCode:
                            obj.solution_code.applicable = true;
                            obj.solution_code.caption = caption;
                            obj.solution_code.master_list_type = x.master_list_type;
                            obj.solution_code.multi_select = multi_select;
                            obj.solution_code.name = name;
                            obj.solution_code.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtInventory:
                            obj.inventory.applicable = true;
                            obj.inventory.caption = caption;
                            obj.inventory.master_list_type = x.master_list_type;
                            obj.inventory.multi_select = multi_select;
                            obj.inventory.name = name;
                            obj.inventory.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtAsset:
                            obj.asset.applicable = true;
                            obj.asset.caption = caption;
                            obj.asset.master_list_type = x.master_list_type;
                            obj.asset.multi_select = multi_select;
                            obj.asset.name = name;
                            obj.asset.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtUser:
                            obj.user.applicable = true;
                            obj.user.caption = caption;
                            obj.user.master_list_type = x.master_list_type;
                            obj.user.multi_select = multi_select;
                            obj.user.name = name;
                            obj.user.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtWorkOrderCategory:
                            obj.workorder_category.applicable = true;
                            obj.workorder_category.caption = caption;
                            obj.workorder_category.master_list_type = x.master_list_type;
                            obj.workorder_category.multi_select = multi_select;
                            obj.workorder_category.name = name;
                            obj.workorder_category.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtBusinessCategory:
                            obj.business_category.applicable = true;
                            obj.business_category.caption = caption;
                            obj.business_category.master_list_type = x.master_list_type;
                            obj.business_category.multi_select = multi_select;
                            obj.business_category.name = name;
                            obj.business_category.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtParts:
                            obj.parts.applicable = true;
                            obj.parts.caption = caption;
                            obj.parts.master_list_type = x.master_list_type;
                            obj.parts.multi_select = multi_select;
                            obj.parts.name = name;
                            obj.parts.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtTools:
                            obj.tools.applicable = true;
                            obj.tools.caption = caption;
                            obj.tools.master_list_type = x.master_list_type;
                            obj.tools.multi_select = multi_select;
                            obj.tools.name = name;
                            obj.tools.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtConsumable:
                            obj.consumable.applicable = true;
                            obj.consumable.caption = caption;
                            obj.consumable.master_list_type = x.master_list_type;
                            obj.consumable.multi_select = multi_select;
                            obj.consumable.name = name;
                            obj.consumable.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtSiteCategory:
                            obj.site_category.applicable = true;
                            obj.site_category.caption = caption;
                            obj.site_category.master_list_type = x.master_list_type;
                            obj.site_category.multi_select = multi_select;
                            obj.site_category.name = name;
                            obj.site_category.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtRequestCategory:
                            obj.request_category.applicable = true;
                            obj.request_category.caption = caption;
                            obj.request_category.master_list_type = x.master_list_type;
                            obj.request_category.multi_select = multi_select;
                            obj.request_category.name = name;
                            obj.request_category.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtRequestSubCategory:
                            obj.request_sub_category.applicable = true;
                            obj.request_sub_category.caption = caption;
                            obj.request_sub_category.master_list_type = x.master_list_type;
                            obj.request_sub_category.multi_select = multi_select;
                            obj.request_sub_category.name = name;
                            obj.request_sub_category.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtProject:
                            obj.project.applicable = true;
                            obj.project.caption = caption;
                            obj.project.master_list_type = x.master_list_type;
                            obj.project.multi_select = multi_select;
                            obj.project.name = name;
                            obj.project.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtRequestType:
                            obj.request_type.applicable = true;
                            obj.request_type.caption = caption;
                            obj.request_type.master_list_type = x.master_list_type;
                            obj.request_type.multi_select = multi_select;
                            obj.request_type.name = name;
                            obj.request_type.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtRequestPriority:
                            obj.request_priority.applicable = true;
                            obj.request_priority.caption = caption;
                            obj.request_priority.master_list_type = x.master_list_type;
                            obj.request_priority.multi_select = multi_select;
                            obj.request_priority.name = name;
                            obj.request_priority.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtRequestSeverity:
                            obj.request_severity.applicable = true;
                            obj.request_severity.caption = caption;
                            obj.request_severity.master_list_type = x.master_list_type;
                            obj.request_severity.multi_select = multi_select;
                            obj.request_severity.name = name;
                            obj.request_severity.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtSurveyTemplate:
                            obj.survey_template.applicable = true;
                            obj.survey_template.caption = caption;
                            obj.survey_template.master_list_type = x.master_list_type;
                            obj.survey_template.multi_select = multi_select;
                            obj.survey_template.name = name;
                            obj.survey_template.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.Month:
                            obj.month.applicable = true;
                            obj.month.caption = caption;
                            obj.month.name = name;
                            obj.month.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.Year:
                            obj.year.applicable = true;
                            obj.year.caption = caption;
                            obj.year.name = name;
                            obj.year.sequence = sequence;
                            break;
                        // The status combos take only the label fields; no option list is copied
                        // for them, unlike cmbMisc1 and cmbMisc2.
                        case ZENDAFENReportControlType.cmbUserStatus:
                            obj.user_status.applicable = true;
                            obj.user_status.caption = caption;
                            obj.user_status.name = name;
                            obj.user_status.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.cmbWorkOrderStatus:
                            obj.workorder_status.applicable = true;
                            obj.workorder_status.caption = caption;
                            obj.workorder_status.name = name;
                            obj.workorder_status.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.cmbSurveyStatus:
                            obj.survey_status.applicable = true;
                            obj.survey_status.caption = caption;
                            obj.survey_status.name = name;
                            obj.survey_status.sequence = sequence;
                            break;
                        // The misc combos are the only entries that copy combo_items from the
                        // item. If a report listed cmbMisc1 twice, the later item's options would
                        // replace the earlier ones.
                        case ZENDAFENReportControlType.cmbMisc1:
                            obj.cmb_misc1.applicable = true;
                            obj.cmb_misc1.caption = caption;
                            obj.cmb_misc1.name = name;
                            obj.cmb_misc1.sequence = sequence;
                            obj.cmb_misc1.combo_items = x.combo_items;
                            break;
                        case ZENDAFENReportControlType.cmbMisc2:
                            obj.cmb_misc2.applicable = true;
                            obj.cmb_misc2.caption = caption;
                            obj.cmb_misc2.name = name;
                            obj.cmb_misc2.sequence = sequence;
                            obj.cmb_misc2.combo_items = x.combo_items;
                            break;
                        // The three free-text misc slots are separate properties, so a report can
                        // show up to three of them at once, as the request register does.
                        case ZENDAFENReportControlType.txtMisc1:
                            obj.txt_misc1.applicable = true;
                            obj.txt_misc1.caption = caption;
                            obj.txt_misc1.name = name;
                            obj.txt_misc1.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtMisc2:
                            obj.txt_misc2.applicable = true;
                            obj.txt_misc2.caption = caption;
                            obj.txt_misc2.name = name;
                            obj.txt_misc2.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.txtMisc3:
                            obj.txt_misc3.applicable = true;
                            obj.txt_misc3.caption = caption;
                            obj.txt_misc3.name = name;
                            obj.txt_misc3.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.cmbRequestStatus:
                            obj.request_status.applicable = true;
                            obj.request_status.caption = caption;
                            obj.request_status.name = name;
                            obj.request_status.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.cmbClosureType:
                            obj.closure_type.applicable = true;
                            obj.closure_type.caption = caption;
                            obj.closure_type.name = name;
                            obj.closure_type.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.cmbSLA:
                            obj.sla.applicable = true;
                            obj.sla.caption = caption;
                            obj.sla.name = name;
                            obj.sla.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.cmbDocumentType:
                            obj.document_type.applicable = true;
                            obj.document_type.caption = caption;
                            obj.document_type.name = name;
                            obj.document_type.sequence = sequence;
                            break;
                        case ZENDAFENReportControlType.cmbSnagStatus:
                            obj.snag_status.applicable = true;
                            obj.snag_status.caption = caption;
                            obj.snag_status.name = name;
                            obj.snag_status.sequence = sequence;
                            break;
                    }
                }

                // ClassToJson serialises the whole filter, so properties that no item named are
                // still in the JSON, with applicable left as the new filter set it.
                obj_ret.JsonDataTable = ABConvert.ClassToJson(obj);
                // Clears the placeholder "Error" text so an Ok result carries an empty message.
                obj_ret.Message = "";
                obj_ret.ReturnCode = APIReturnCode.Ok;
                return obj_ret;
            }
            catch (Exception ex)
            {  
                // Joins the report type and the exception text into Message. Nothing is logged
                // here, unlike the save, delete and default-view methods.
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetReportFilter " + report_type.ToString() + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Lists the saved views of one report as JSON rows from the first table of the
        /// GetReportViewList query. An invalid or empty result set is still Ok, and JsonDataTable
        /// is left unset.
        /// </summary>
        public ABServiceRetObject GetReportViewList(ZENDAFENMenuMaster report_type)
        {
            if (report_type == ZENDAFENMenuMaster.None) return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input : report_type");

            ABServiceRetObject obj_ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                // Every method here passes false as the second argument. When the result is null,
                // the method returns obj_ret as it stands, which was built as an Error result just
                // above.
                APIExtendedData extnData = APIExtendedData.GetExtendedData(obj_ret, false);
                if (extnData == null) return obj_ret;

                string message = string.Empty;
                // The report type is sent as its integer enum value. Renumbering ZENDAFENMenuMaster
                // would change which views are found.
                DataSet ds_TableList = DataAccess.GetData(extnData, DataAccess.GetQuerySubType.GetReportViewList, out message,
                    new QueryParamML[] {
                        new QueryParamML(ParamTypeML.Int, (int)report_type)
                    });

                // Any non-blank message from DataAccess counts as failure, even if a DataSet also
                // came back.
                if (!string.IsNullOrWhiteSpace(message))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, message);
                }

                // Checked before Tables[0] is indexed below. A missing or empty set is reported as
                // Ok with an empty message, not as an error.
                if (ZENDAFENValidateData.IsNotValidDataSet(ds_TableList))
                {
                    return new ABServiceRetObject(APIReturnCode.Ok, "");
                }
                
                // Only the first table is sent; any further tables in the set are ignored.
                obj_ret.JsonDataTable = ABConvert.DataTableToJSon(ds_TableList.Tables[0]);
                obj_ret.Message = "";
                obj_ret.ReturnCode = APIReturnCode.Ok;
                return obj_ret;
            }
            catch (Exception ex)
            {
                // Uses the same message format as GetReportFilter: the API prefix, the method
                // name, the report type, a newline, then the exception text.
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetReportViewList " + report_type.ToString() + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the column layout for one report. A view_id of 0 gives the built-in structure,
        /// and a non-zero view_id whose query finds rows gives that view's saved columns. A
        /// non-zero view_id with no rows falls back to the built-in structure.
        /// </summary>
        public ABServiceRetObject GetReportColumn(ZENDAFENMenuMaster report_type, int view_id)
        {
            // Same None check as GetReportFilter; the save, delete and default-view methods below
            // have none.
            if (report_type == ZENDAFENMenuMaster.None) return new ABServiceRetObject(APIReturnCode.InvalidData, "Invalid Input : report_type");

            ABServiceRetObject obj_ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData extnData = APIExtendedData.GetExtendedData(obj_ret, false);
                if (extnData == null) return obj_ret;

                // An empty filter with structure_only set to true requests the column structure,
                // and its result replaces the Error object built above.
                obj_ret = FCMRIReportService.GetReportData(report_type, new ZENDAFENReportFilter(), true);

                // A non-Ok result from GetReportData is returned as it is, and a null one as an
                // error.
                if (obj_ret == null || obj_ret.ReturnCode != APIReturnCode.Ok)
                {
                    return obj_ret ?? new ABServiceRetObject(APIReturnCode.Error, "Error");
                }

                // The structure arrives in JsonDataTableExtn and is moved to JsonDataTable, then
                // cleared, so every Ok result from this method carries its columns in
                // JsonDataTable.
                obj_ret.JsonDataTable = obj_ret.JsonDataTableExtn;
                obj_ret.JsonDataTableExtn = "";

                // 0 selects no saved view, so the built-in structure is returned without a
                // database call.
                if (view_id == 0)
                {
                    obj_ret.Message = "";
                    obj_ret.ReturnCode = APIReturnCode.Ok;
                    return obj_ret;
                }

                string message = string.Empty;
                DataSet ds = DataAccess.GetData(extnData, DataAccess.GetQuerySubType.GetReportColumn, out message,
                    new QueryParamML[] {
                        new QueryParamML(ParamTypeML.Int, (int)report_type),
                        new QueryParamML(ParamTypeML.Int, view_id)
                    });

                // A query message discards the structure already fetched and returns only the
                // error.
                if (!string.IsNullOrWhiteSpace(message))
                {
                    return new ABServiceRetObject(APIReturnCode.Error, message);
                }

                // When no rows exist for this view id, the built-in structure from above is still
                // in JsonDataTable and is returned as Ok.
                if (ZENDAFENValidateData.IsNotValidDataSet(ds))
                {
                    obj_ret.Message = "";
                    obj_ret.ReturnCode = APIReturnCode.Ok;
                    return obj_ret;
                }
                // Each row becomes one column, in row order. col_type is cast straight to
                // ZENDAFENReportGridColumnType, and col_total_required counts as true only when it
                // converts to exactly 1: a stored 1 gives true, while 0 or 2 give false.
                List<ZENDAFENReportColumn> lstColumns = new List<ZENDAFENReportColumn>();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lstColumns.Add(new ZENDAFENReportColumn((ZENDAFENReportGridColumnType)ABConvert.ToInt32(dr["col_type"]), ABConvert.ToString(dr["col_name"]), ABConvert.ToString(dr["col_caption"]), ABConvert.ToInt32(dr["col_width"]), (ABConvert.ToInt32(dr["col_total_required"]) == 1), ABConvert.ToInt32(dr["col_group_index"])));
                }

                // The saved column list overwrites the built-in structure in JsonDataTable, so a
                // saved view replaces it rather than merging with it.
                obj_ret.JsonDataTable = ABConvert.ClassToJson(lstColumns);
                obj_ret.Message = "";
                obj_ret.ReturnCode = APIReturnCode.Ok;
                return obj_ret;
            }
            catch (Exception ex)
            {
                return new ABServiceRetObject(APIReturnCode.Error, "API: GetReportColumn " + report_type.ToString() + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Has no None check on report_type. Once extended data is found, the whole save is
        /// delegated to FCMRIReportService and its result is returned unchanged.
        /// </summary>
        public ABServiceRetObject SaveUpdate_ReportView(ZENDAFENMenuMaster report_type, string view_name, List<ZENDAFENReportColumn> lstColumns)
        {
            ABServiceRetObject obj_ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData extnData = APIExtendedData.GetExtendedData(obj_ret, false);
                if (extnData == null) return obj_ret;

                return FCMRIReportService.SaveUpdate_ReportView(extnData, report_type, view_name, lstColumns);
            }
            catch (Exception ex)
            {
                // Save, delete and default-view failures are logged with the current method before
                // the result is returned, unlike the failures in GetReportFilter,
                // GetReportViewList and GetReportColumn.
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: SaveUpdate_ReportView " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Deletes a saved view with a single DeleteReportView command that holds the report type's
        /// integer value and then the view id; SetData's result is returned as it is.
        /// </summary>
        public ABServiceRetObject Delete_ReportView(ZENDAFENMenuMaster report_type, int view_id)
        {
            ABServiceRetObject obj_ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData extnData = APIExtendedData.GetExtendedData(obj_ret, false);
                if (extnData == null) return obj_ret;

                // SetData takes a list of commands; this one holds a single entry.
                List <SetDataInfo> lstData = new List<SetDataInfo>();
                lstData.Add(new SetDataInfo(DataAccess.SetQuerySubType.DeleteReportView, new QueryParamML[] { 
                new QueryParamML(ParamTypeML.Int, (int)report_type), new QueryParamML(ParamTypeML.Int, view_id)}));
                return DataAccess.SetData(extnData, lstData);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                return new ABServiceRetObject(APIReturnCode.Error, "API: Delete_ReportView " + Environment.NewLine + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Built the same way as Delete_ReportView, with the same two integer parameters in the
        /// same order, report type first and then view id, but with the SetAsDefaultView command.
        /// </summary>
        public ABServiceRetObject SetAsDefaultView(ZENDAFENMenuMaster report_type, int view_id)
        {
            ABServiceRetObject obj_ret = new ABServiceRetObject(APIReturnCode.Error, "Error");

            try
            {
                APIExtendedData extnData = APIExtendedData.GetExtendedData(obj_ret, false);
                if (extnData == null) return obj_ret;

                List<SetDataInfo> lstData = new List<SetDataInfo>();
                lstData.Add(new SetDataInfo(DataAccess.SetQuerySubType.SetAsDefaultView, new QueryParamML[] { 
                new QueryParamML(ParamTypeML.Int, (int)report_type), new QueryParamML(ParamTypeML.Int, view_id)}));
                return DataAccess.SetData(extnData, lstData);
            }
            catch (Exception ex)
            {
                ZENDAFENLogger.LogException(null, MethodBase.GetCurrentMethod(), ex, ex.Message);
                // The message names the method but not the report type, unlike the messages from
                // the Get methods.
                return new ABServiceRetObject(APIReturnCode.Error, "API: SetAsDefaultView " + Environment.NewLine + ex.Message.ToString());
            }
        }
    }
}
