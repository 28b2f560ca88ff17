/*
 * Holds the SQL text behind every DataAccess read and write, stored under an enum key so that
 * callers look a statement up instead of building it. PopulateAllGetSubQueries fills
 * m_ListGetSubQuery, keyed by GetQuerySubType, with selects for grids, pick lists, detail views,
 * printouts, reports, dashboard widgets and reference checks. PopulateAllSetSubQueries fills
 * m_ListSetSubQuery, keyed by SetQuerySubType, with deletes, inserts, updates and insert-or-update
 * pairs. Numbered markers such as @0 and @1 are filled when a statement runs; some take values,
 * and others take table names, column names or whole clause fragments. Enum members are cast to
 * int and concatenated while these methods run, so each stored string carries fixed numbers, and a
 * few entries copy an earlier entry, so the order of the Add calls matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;

namespace ZENDAFEN
{
    internal partial class DataAccess
    {
        /// <summary>
        /// Adds one SELECT string per GetQuerySubType key to m_ListGetSubQuery. Every statement is
        /// assembled once, here, including the enum numbers and the text GetEnumCaseQuery returns,
        /// so a change to those enums reaches the SQL only when this method runs again. Entries are
        /// plain strings. The markers inside them are resolved by whoever reads an entry, in the
        /// positions their numbers give, and the same number may appear several times in one
        /// statement.
        /// </summary>
        private static void PopulateAllGetSubQueries()
        {
            // Returns the mst_users id when Userid equals @0 and the joined websecurityusers row
            // has Password equal to @1, skipping users whose inactive flag is set; ifnull turns a
            // null flag into 0, so a null counts as active. The join is an outer join, but the
            // filter on websecurityusers.Password drops users with no security row, because NULL
            // never equals @1. No match gives an empty result, and more than one match returns one
            // id per row.
            m_ListGetSubQuery.Add(GetQuerySubType.LoginUser, " Select mst_users.id " +
                                                                " from mst_users " +
                                                                " left outer join websecurityusers on websecurityusers.userid = mst_users.Userid " +
                                                                " where ifnull(mst_users.inactive, 0) = 0 " +
                                                                " and mst_users.Userid = @0 and websecurityusers.Password = @1 ");

            // Reads the profile fields of one user by primary key @0, the id that LoginUser
            // returns, so the two run in that order: first resolve the login to an id, then read
            // the details. An unknown id returns no rows. The department, subdepartment and
            // designation come back as keys, not as names.
            m_ListGetSubQuery.Add(GetQuerySubType.LoginUserInfo, "Select company, department_id, subdepartment_id, designation_id, name, mobile_no_1, fenlavio_email, user_group_id " +
                                                                " from mst_users " +
                                                                " where id = @0 ");

            // The whole statement is the @0 marker, so the caller supplies the complete SQL text
            // and this entry adds nothing around it; whatever text is passed is what runs.
            m_ListGetSubQuery.Add(GetQuerySubType.GetMisc, "@0");

            // Reads the saved column layout of one report view. @0 is the report type and @1 the
            // view id, the same pair that DeleteReportColumns uses. Rows come back in sequence
            // order, the field that SaveUpdate_ReportView writes as @9.
            m_ListGetSubQuery.Add(GetQuerySubType.GetReportColumn, "Select * from con_report_columns where report_type = @0 and view_id = @1 order by sequence ");

            // Lists the saved views of report type @0 with their is_default flag, ordered by name.
            // SetAsDefaultView sets the flag to 1 on one id and to 0 on the other views of that
            // report type, and SaveNewReportView always inserts 0.
            m_ListGetSubQuery.Add(GetQuerySubType.GetReportViewList, "select id, name, is_default from con_report_views where report_type = @0 order by name ");

            // Returns the master_id values granted to user @0 for right type @1.
            // SaveUpdate_UserMasterRights inserts these rows and Delete_UserMasterRights removes
            // them by the same user and right type pair. A user with no rights of that type gets
            // an empty set.
            m_ListGetSubQuery.Add(GetQuerySubType.GetUserMasterRights, "select master_id from mst_user_rights where user_id = @0 and right_type = @1");

    #region ShortList

            // @0 sits where a table name goes and @1 follows the active filter inside the where
            // clause; a bound parameter can only stand for a value, so both have to be written
            // into the SQL text. @1 must be empty or begin with a connector such as ' and', for
            // example ' and id <> 5'. Each row is an id and name pair of a record whose inactive
            // is 0 or null, so the table needs id, name and inactive columns.
            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_Master, "select id, name from @0 where ifnull(inactive, 0) = 0 @1 order by name");

            // Templates are rows of et_work_order whose vtype equals the EtWorkOrderTemplate
            // number, concatenated here as a literal. template_name is aliased to name, so the
            // result has the same id and name shape as the other short lists. No marker is
            // present, so every template is returned, discarded ones included.
            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_WorkOrderTemplate, "select id, template_name as name from et_work_order " +
                                                                               "where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrderTemplate +
                                                                               " order by name");

            // Sub-categories come from mst_req_description_type with their parent category name.
            // The outer join keeps a sub-category whose category_id matches no category, giving a
            // null category_name. 'where 1=1' lets @0 be empty or any run of ' and ...'
            // conditions. Inactive rows are returned together with their flag instead of being
            // filtered out.
            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_RequestSubCategory, "select sc.id, sc.name, sc.category_id, mst_req_category.name as category_name, sc.inactive " +
                                                                                " from mst_req_description_type sc " +
                                                                                " left outer join mst_req_category on mst_req_category.id = sc.category_id " +
                                                                                " where 1=1 @0 " +
                                                                                " order by sc.name ");

            // Two statements in one string. 'set @rn=0' resets a MySQL session variable, then each
            // distinct non-empty instruction text gets @rn incremented as its id, so three
            // distinct instructions produce ids 1, 2 and 3. These ids exist only in this result
            // and are not keys in any table. @rn is a session variable, not one of the numbered
            // markers.
            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_WorkOrderInstruction, "set @rn=0; " +
                                                                                  " select @rn:= @rn + 1 as id, name " +
                                                                                  " from( select distinct instructions as name from et_work_order where ifnull(instructions, '') <> '' " +
                                                                                  " ) as A " +
                                                                                  " order by name");

            // Active request priorities with SLA_Hours and SLA_TransitHours, so the SLA figures
            // arrive together with the choice. A row whose inactive is null counts as active, and
            // the list is ordered by name.
            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_RequestPriority, "select id, name, SLA_Hours, SLA_TransitHours from mst_req_priority " +
                                                                            " where ifnull(inactive,0) = 0 " +
                                                                            " order by name ");


            // Inventory items as id and name pairs. @0 is an optional ' and ...' fragment after
            // 'where 1=1'. Inactive items are not excluded here, unlike ShortList_Master, so any
            // filtering on inactive has to come through @0.
            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_InventoryItem, " select id, name from mst_inv_item where 1=1 @0 order by name");

            // Warehouses whose Inv_WH_Type equals 'Vehicle' form the vehicle pick list; the
            // comparison follows the column's collation in MySQL. @0 may add further ' and ...'
            // conditions and the list is ordered by name.
            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_WarehousesVehicle, " select id, name from mst_inv_warehouses where Inv_WH_Type = 'Vehicle' @0 order by name");
        #endregion

        #region List Common Master

            // Generic grid for simple masters. @0 is the table name and @1 an optional ' and ...'
            // fragment, both written into the text. Active reads 'Yes' when inactive is 0 or null
            // and 'No' otherwise, so a row with inactive 1 shows 'No'. The table must have id,
            // name and inactive columns for this to run.
            m_ListGetSubQuery.Add(GetQuerySubType.List_CommonMaster, "select id, name, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active from @0 where 1=1 @1 order by name");
            // Request priority grid with the two SLA columns. Unlike ShortList_RequestPriority it
            // keeps inactive rows and shows their state in the Active column. @0 adds conditions
            // after 'where 1=1', and rows are ordered by name.
            m_ListGetSubQuery.Add(GetQuerySubType.List_RequestPriority, "Select id,name,SLA_Hours, SLA_TransitHours, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                        " from mst_req_priority " +
                                                                        " where 1=1 @0 " +
                                                                        " order by name ");

            // Snag priorities carry one SLA_minutes figure instead of the hour pair used by
            // request priorities. Active follows the same rule as the other lists: 'Yes' when
            // inactive is 0 or null.
            m_ListGetSubQuery.Add(GetQuerySubType.List_SnagPriority, "Select id, name, SLA_minutes, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                    " from mst_snag_priority " +
                                                                    " where 1=1 @0 " +
                                                                    " order by name ");

            // Task master grid listing every configuration column of mst_wo_task plus the Active
            // label. @0 narrows the rows after 'where 1=1', and the result is ordered by task
            // name.
            m_ListGetSubQuery.Add(GetQuerySubType.List_WorkOrderTaskMaster, "Select id,name,type,type_value,response_text,response_selection,code,version,meter_reading,asset_name,PD_Description, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                           " from mst_wo_task " +
                                                                           " where 1=1 @0 " +
                                                                           " order by name ");


            // Physical sites with owner and country names resolved through outer joins, so a site
            // with no owner or an unknown country id still appears, with nulls in those two
            // columns. The Country column holds the mst_country key. @0 narrows after 'where 1=1',
            // and updated_at is returned with each row.
            m_ListGetSubQuery.Add(GetQuerySubType.List_SitePhysical, "Select s.id, mst_site_owners.name as Owner_name, s.Site_Category, s.Site_Type, s.name, s.Latitude, s.Longitude, mst_country.name as country_name, s.Region, " +
                                                                     " s.Area, s.Address, s.Road_access, s.Access_Procedure, s.Notes, s.site_p_created_by_user, (case when ifnull(s.inactive,0) = 0 then 'Yes' else 'No' end) as Active, s.updated_at " +
                                                                     " from mst_site_physical s " +
                                                                     " left outer join mst_site_owners on mst_site_owners.id = s.Owner_PK " +
                                                                     " left outer join mst_country on mst_country.id = s.Country " +
                                                                     " where 1=1 @0 " +
                                                                     " order by s.name ");

            // Logical sites with every descriptive column, the physical site name, candidate
            // status and owner. The owner is reached through the physical site, not directly, so a
            // logical site whose Site_P_PK matches no physical site has a null owner_name as well
            // as a null Site_P_name. @0 narrows after 'where 1=1'.
            m_ListGetSubQuery.Add(GetQuerySubType.List_SiteLogical, "Select s.id, mst_site_physical.name as Site_P_name, s.Site_P_PK, s.Gen2,s.Gen3,s.LTE, s.name, s.L_latitude,s.L_longitude,s.GID,s.DPAS_Code,s.Sub_Area,s.L_Address,s.L_Road_Access,s.PAT_Date,s.Building_Name,s.Floor_Number,s.Room_Type,s.Site_Boundary,s.Shared,s.ETC_Site_ID,s.L_Access_Procedure,s.Site_Priority,s.Entry_Key,s.EKMS,s.HONEYWELL,s.MANUAL_KEY,s.ACCESS_CARD,s.PRIORITY,s.Cabinet_Location,s.Power_Source,s.Account_Number,s.Meter_Number,s.Counter,s.Room_Maintenance_Scope,s.RFS_Date,s.GPON_Migration_Date,s.GPON_Migration_Planned,s.PERMIT,s.SECURITY,s.ROOM_DIMENSION,s.RAISED_FLOOR,s.STANDBY_OULET,s.CONTACT_DETAILS,s.PROJECT_TYPE,s.REMARKS_CANCELLED_SITES,s.Store_Manager,s.Mobile_Number,s.Email,s.Store_Timing,s.FM_Company_Name,s.FM_Company_Contact,s.Security_Number_Email,s.Remarks,s.ring_number,s.moc_id,s.owner_access_ring_id,s.candidate_code, " +
                                                                     " mst_candidate_status.name as candidate_status_name,s.L_Site_Type,s.site_l_created_by_user, (case when ifnull(s.inactive,0) = 0 then 'Yes' else 'No' end) as Active, mst_site_owners.name as owner_name " +
                                                                     " from mst_site_logical s " +
                                                                     " left outer join mst_site_physical on mst_site_physical.id = s.Site_P_PK " +
                                                                     " left outer join mst_candidate_status on mst_candidate_status.id = s.candidate_status_pk " +
                                                                     " left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK " +
                                                                     " where 1=1 @0 " +
                                                                     " order by s.name ");

            // Time-related site records from mst_site_info with their expiry date and attachment
            // name. They join the physical site through Site_PK, which is also returned as
            // physical_site_id. A record whose Site_PK matches nothing keeps a null Site_p_name.
            m_ListGetSubQuery.Add(GetQuerySubType.List_SiteTimeRelated, "Select s.id, mst_site_physical.name as Site_p_name, s.name, s.Site_PK as physical_site_id, s.expirydate, s.fileattachment, (case when ifnull(s.inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                     " from mst_site_info s " +
                                                                     " left outer join mst_site_physical on mst_site_physical.id = s.Site_PK " +
                                                                     " where 1=1 @0 " +
                                                                     " order by s.name ");

            // Asset sub-groups with the parent group name. A sub-group whose group_id is missing
            // from mst_ast_group still appears, with group_name null, and @0 narrows after 'where
            // 1=1'.
            m_ListGetSubQuery.Add(GetQuerySubType.List_AssetSubGroup, "Select sg.id,sg.name,mst_ast_group.name as group_name, (case when ifnull(sg.inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                      " from mst_ast_sub_group sg " +
                                                                      " left outer join mst_ast_group on mst_ast_group.id = sg.group_id " +
                                                                      " where 1=1 @0 " +
                                                                      " order by sg.name ");


            // Asset masters with country and type names; the type is joined on Asset__Type_FK.
            // Asset_Group, Asset_SubGroup, Asset_Manufacturer and Asset_Supplier are returned as
            // the text stored on the asset row, not looked up from their master tables.
            m_ListGetSubQuery.Add(GetQuerySubType.List_Asset, "Select a.id, mst_country.name as Country_name, mst_ast_types.name as Asset_Type_name, a.Name, a.Asset_Group, a.Asset_SubGroup, a.Asset_Manufacturer, " +
                                                              " a.Asset_Supplier, a.Asset_Model_Number, a.Asset_Part_Number, (case when ifnull(a.inactive,0) = 0 then 'Yes' else 'No' end) as Active, a.updated_at " +
                                                              " from mst_ast_asset a " +
                                                              " left outer join mst_country on mst_country.id = a.Country_FK " +
                                                              " left outer join mst_ast_types on mst_ast_types.id = a.Asset__Type_FK " +
                                                              " where 1=1 @0 " +
                                                              " order by a.name ");


            // Warehouse grid on a single line covering address, coordinates, type, vendor, booking
            // and vehicle details. Active is computed from inactive with the usual rule, and @0
            // narrows after 'where 1=1'.
            m_ListGetSubQuery.Add(GetQuerySubType.List_InventoryWarehouses, "Select id,name,Inv_Warehouse_Address,Inv_WH_Latitude,Inv_WH_Longitude,Inv_WH_Type,Vendor_Name,Booking_Type,Fleet_no,Customer,Project,Area,Department,Vehicle_Make,Vehicle_Model,Vehicle_Colour,Vehicle_Description,Vehicle_Type,Contract_Start_Date, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active from mst_inv_warehouses where 1=1 @0 order by name ");

            // Inventory items with country, type, category and manufacturer names resolved by four
            // independent outer joins, so a missing reference blanks only its own name column.
            // IMM_Minimum_Stock_Level is returned as stored, and the rows are ordered by item
            // name.
            m_ListGetSubQuery.Add(GetQuerySubType.List_InventoryItem, "Select i.id,i.IMM_ERP_Code,mst_country.name as country_name,mst_inv_type.name as type_name,mst_inv_category.name as category_name,i.IMM_Scope,i.name, " +
                                                                      " mst_inv_manufacturers.name as Manufacturer_name,i.IMM_Model_Number,i.IMM_Part_Number,i.IMM_Applicability,i.IMM_Minimum_Stock_Level, (case when ifnull(i.inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                      " from mst_inv_item i " +
                                                                      " left outer join mst_country on mst_country.id = i.IMM_Country_FK " +
                                                                      " left outer join mst_inv_type on mst_inv_type.id = i.IMM_Type_FK " +
                                                                      " left outer join mst_inv_category on mst_inv_category.id = i.IMM_Category_FK " +
                                                                      " left outer join mst_inv_manufacturers on mst_inv_manufacturers.id = i.IMM_Manufacturer_FK " +
                                                                      " where 1=1 @0 " +
                                                                      " order by i.name ");


            // Document rules with department, sub-department, designation, proficiency and
            // document type names. Each name comes from its own outer join, so a rule that leaves
            // a key null is still listed, with that name empty.
            m_ListGetSubQuery.Add(GetQuerySubType.List_UserDocumentRule, "Select d.id,d.name,mst_departments.name as department_name,mst_sub_departments.name as sub_department_name,mst_designations.name as designation_name, d.function,mst_proficiency.name as proficiency_name,mst_user_document_types.name as user_document_type_name, (case when ifnull(d.inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                            " from mst_user_document_rules d " +
                                                                            " left outer join mst_departments on mst_departments.id = d.department_pk " +
                                                                            " left outer join mst_sub_departments on mst_sub_departments.id = d.sub_department_pk " +
                                                                            " left outer join mst_designations on mst_designations.id = d.designation_pk " +
                                                                            " left outer join mst_proficiency on mst_proficiency.id = d.proficiency_pk " +
                                                                            " left outer join mst_user_document_types on mst_user_document_types.id = d.user_document_type_pk " +
                                                                            " where 1=1 @0 " +
                                                                            " order by d.name ");

            // User grid. work_order_current is a comma list of vno values of work orders the user
            // is assigned to through et_document_users with vtype EtWorkOrder, excluding the
            // Closed and Rejected statuses. The outer join inside that subquery acts as an inner
            // one, since its where clause needs et_document_users.user_id. A user with no open
            // assignment gets null, because group_concat over no rows is null. active_on_shift
            // shows 'Yes' only for the value 1, while Active shows 'Yes' for inactive 0 or null.
            m_ListGetSubQuery.Add(GetQuerySubType.List_User, "Select u.id, u.Userid, u.company, mst_departments.name as department_name, mst_sub_departments.name as subdepartment_name, mst_designations.name as designation_name, " +
                                                              " u.name, u.fenlavio_email, u.origin, u.passport_no, u.function, u.cc_mobile_no_1, u.mobile_no_1, u.cc_mobile_no_2, u.mobile_no_2, u.visa__no, u.id_no, u.car_license_plate_import, " +
                                                              " u.car_license_plate, u.country_fk, u.location, (case when ifnull(u.active_on_shift,0) = 1 then 'Yes' else 'No' end) as active_on_shift, u.assistance_required, u.team, " +
                                                              " (Select group_concat(et_work_order.vno) from et_work_order left outer join et_document_users on (et_document_users.vid = et_work_order.id and et_document_users.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder +
                                                              ") where et_document_users.user_id = u.id and et_work_order.wo_status_pk not in (" + (int)ZENDAFENWorkOrderStatus.Closed + "," + (int)ZENDAFENWorkOrderStatus.Rejected + ")) as work_order_current, " +
                                                              " u.apk_version, u.gcm_registration_id, u.notification_settings, u.use_tracking, " +
                                                              " u.tracking_timeout, u.uuid, u.project_pk, (case when ifnull(u.inactive,0) = 0 then 'Yes' else 'No' end) as Active, u.updated_at, mst_user_group.name as user_group_name " +
                                                              " from mst_users u " +
                                                              " left outer join mst_user_group on mst_user_group.id = u.user_group_id " +
                                                              " left outer join mst_departments on mst_departments.id = u.department_id " +
                                                              " left outer join mst_sub_departments on mst_sub_departments.id = u.subdepartment_id " +
                                                              " left outer join mst_designations on mst_designations.id = u.designation_id " +
                                                              " where 1=1 @0 " +
                                                              " order by u.name ");

            // Countries with short name and the two information fields. Active follows inactive
            // with the usual rule, and @0 filters after 'where 1=1'.
            m_ListGetSubQuery.Add(GetQuerySubType.List_UserCountry, "Select id,Short_Name,name,Location_Inf,Contact_Inf, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active from mst_country where 1=1 @0 order by name ");

            // Departments with their strict_wo_list flag returned as the raw stored value, unlike
            // List_Project, which renders its flag as 'Yes' or 'No'.
            m_ListGetSubQuery.Add(GetQuerySubType.List_UserDepartment, "Select id,name,strict_wo_list, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active from mst_departments where 1=1 @0 order by name ");

            // Same columns as List_UserDepartment, read from mst_sub_departments, so both lists
            // have identical column names and shapes.
            m_ListGetSubQuery.Add(GetQuerySubType.List_UserSubDepartment, "Select id,name,strict_wo_list, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active from mst_sub_departments where 1=1 @0 order by name ");

            // Companies with the country name resolved through Country_PK and the three free-text
            // information fields. A company whose Country_PK matches nothing keeps a null
            // Country_name. The rows are ordered by company name.
            m_ListGetSubQuery.Add(GetQuerySubType.List_UserCompany, "Select c.id,mst_country.name as Country_name,c.name,c.Company_Contact_Inf1,c.Company_Location_Inf1,c.Company_Property1, (case when ifnull(c.inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                    " from  mst_company c " +
                                                                    " left outer join mst_country on mst_country.id = c.Country_PK " +
                                                                    " where 1=1 @0 " +
                                                                    " order by name ");

            // Document types with warning_period returned as stored. @0 narrows after 'where 1=1',
            // and the list is ordered by name.
            m_ListGetSubQuery.Add(GetQuerySubType.List_UserDocumentType, "Select id, name, warning_period, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                        " from mst_user_document_types " +
                                                                        " where 1=1 @0 " +
                                                                        " order by name ");

            // Projects with business category, company and site owner names. strict_wo_list shows
            // 'Yes' only when it equals 1, while Active shows 'Yes' when inactive is 0 or null, so
            // the two flags use opposite tests: a project with strict_wo_list 0 and inactive 0
            // shows 'No' and 'Yes'.
            m_ListGetSubQuery.Add(GetQuerySubType.List_Project, "Select p.id,mst_business_categories.name as Business_Category_name,mst_company.name as Company_name " +
                                                                " ,p.name,p.Project_Start_Date,p.Project_End_Date,(case when ifnull(p.strict_wo_list,0) = 1 then 'Yes' else 'No' end) as strict_wo_list, mst_site_owners.name as site_owner_name, (case when ifnull(p.inactive,0) = 0 then 'Yes' else 'No' end) as Active from " +
                                                                " mst_projects p " +
                                                                " left outer join mst_business_categories on mst_business_categories.id = p.Business_Category_FK " +
                                                                " left outer join mst_company on mst_company.id = p.Company_FK " +
                                                                " left outer join mst_site_owners on mst_site_owners.id = p.owner_pk " +
                                                                " where 1=1 @0 " +
                                                                " order by name ");

            // Units of deliverable with their default rate. Active follows inactive, and @0
            // narrows after 'where 1=1'.
            m_ListGetSubQuery.Add(GetQuerySubType.List_ProjectUnitDeliverable, "Select id,name,UOD_Default_Rate, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active from mst_unit_deliverable where 1=1 @0 order by name ");


            // Project deliverables with project, unit and currency names. Site_FK is returned as
            // the raw key, not a name. The final order by name sorts on pd.name, the only output
            // column called name.
            m_ListGetSubQuery.Add(GetQuerySubType.List_ProjectDeliverables, "Select pd.id,mst_projects.name as Projects_name,mst_unit_deliverable.name as Unit_Of_Deliverable_name,pd.name,pd.Rate,pd.Site_FK,pd.Deliverable_Quantity,pd.Due_Date,mst_currencies.name as currencies_name, (case when ifnull(pd.inactive,0) = 0 then 'Yes' else 'No' end) as Active from " +
                                                                            "  mst_project_deliverables pd " +
                                                                            " left outer join mst_projects on mst_projects.id = pd.Projects_FK " +
                                                                            " left outer join mst_unit_deliverable on mst_unit_deliverable.id = pd.Unit_Of_Deliverable_FK " +
                                                                            " left outer join mst_currencies on mst_currencies.id = pd.currencies_FK " +
                                                                            " where 1=1 @0  " +
                                                                            " order by name ");


            // Work order grid. The status label is a CASE on ifnull(wo_status_pk, 0); the text
            // GetEnumCaseQuery returns is spliced between that operand and 'end', so it has to
            // supply the WHEN ... THEN branches, and a null status is matched as 0. Correlated
            // subqueries count users, tasks, attachments, notes and stock lines and list assigned
            // user and item names, each filtered on the EtWorkOrder number. No vtype condition is
            // applied, so template rows are left out only if @0 excludes them. Newest id first.
            m_ListGetSubQuery.Add(GetQuerySubType.List_WorkOrder, "select wo.id, wo.vno, wo.tag, mst_site_owners.name as owner_name, mst_site_physical.name as Site_Name, (Case IFNULL(wo.wo_status_pk,0) " +
                                                                        GetEnumCaseQuery(typeof(ZENDAFENWorkOrderStatus)) + " end) as status, mst_wo_category.name as WO_Category, mst_departments.name as Department_Name, mst_sub_departments.name as Sub_Department_Name, " +
                                                                        " mst_projects.name as Project_Name, wo.description, wo.Date_Created, wo.Date_Scheduled, wo.Date_Due, wo.Date_Started, (select count(*) from et_document_users where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id) as assigned, (select group_concat(mst_users.name) from et_document_users wouser left outer join mst_users on mst_users.id = wouser.user_id where wouser.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and wouser.vid = wo.id) as assigned_users, " +
                                                                        " mst_users.name as created_by_user, (select group_concat(mst_inv_item.name) from et_document_stc woinv left outer join mst_inv_item on mst_inv_item.id = woinv.IMM_PK where woinv.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and woinv.vid = wo.id) as inventory_description, " +
                                                                        " (select count(*) from et_document_tasks where vid = wo.id and vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + ") as tasks, (select count(*) from et_document_attachment where document_id = wo.id and document_type = " + (int)ZENDAFENMenuMaster.EtWorkOrder + ") as attachments, (select count(*) from et_document_notes where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id) as notes, (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id) as inventory " +
                                                                        " from et_work_order wo " +
                                                                        " left outer join mst_departments on mst_departments.id = wo.Department_PK " +
                                                                        " left outer join mst_sub_departments on mst_sub_departments.id = wo.Sub_Department_PK " +
                                                                        " left outer join mst_site_physical on mst_site_physical.id = wo.Site_PK " +
                                                                        " left outer join mst_projects on mst_projects.id = wo.Project_PK " +
                                                                        " left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK " +
                                                                        " left outer join mst_users on mst_users.id = wo.created_by_user_pk " +
                                                                        " left outer join mst_wo_category on mst_wo_category.id = wo.wo_category_pk " +
                                                                        " Where 1=1 @0 " +
                                                                        " order by wo.ID desc ");


            // Template grid: rows of et_work_order whose vtype is the EtWorkOrderTemplate number,
            // with names resolved for business category, work order category, department and
            // sub-department. No marker is present, so every template is returned, newest
            // Date_Created first, with its Discarded_Template value.
            m_ListGetSubQuery.Add(GetQuerySubType.List_WorkOrderTemplate, " select t.id, t.template_name as name, mst_business_categories.name as Business_Category_Name, mst_wo_category.name as workorder_category_name, t.description, " +
                                                                        " mst_departments.name as Department_Name, mst_sub_departments.name as Sub_Department_Name, t.Discarded_Template " +
                                                                        " from et_work_order t " +
                                                                        " left outer join mst_business_categories on mst_business_categories.id = t.Business_Category_PK " +
                                                                        " left outer join mst_wo_category on mst_wo_category.id = t.wo_category_pk " +
                                                                        " left outer join mst_departments on mst_departments.id = t.Department_PK " +
                                                                        " left outer join mst_sub_departments on mst_sub_departments.id = t.Sub_Department_PK " +
                                                                        " where t.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrderTemplate + " order by t.Date_Created desc ");


            // Work orders raised from one request: @0 is the Request_PK and @1 the user whose
            // DisallowProjects rights are excluded. Project_PK NOT IN a non-empty list is unknown
            // when Project_PK is null, so a work order without a project drops out whenever the
            // user has any disallowed project; with none, the subquery is empty and every project
            // passes. WO_Category is read from the work order's own text column, not from the
            // mst_wo_category join used by List_WorkOrder.
            m_ListGetSubQuery.Add(GetQuerySubType.List_WorkOrderForRequest, "select wo.id, wo.vno, wo.tag, mst_site_owners.name as owner_name, mst_site_physical.name as Site_Name, (Case IFNULL(wo.wo_status_pk,0) " +
                                                                            GetEnumCaseQuery(typeof(ZENDAFENWorkOrderStatus)) + " end) as status, wo.WO_Category, mst_departments.name as Department_Name, mst_sub_departments.name as Sub_Department_Name, " +
                                                                            " mst_projects.name as Project_Name, wo.description, wo.Date_Created, wo.Date_Scheduled, wo.Date_Due, wo.Date_Started, (select count(*) from et_document_users where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id) as assigned, (select group_concat(mst_users.name) from et_document_users wouser left outer join mst_users on mst_users.id = wouser.user_id where wouser.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and wouser.vid = wo.id) as assigned_users, " +
                                                                            " mst_users.name as created_by_user, (select group_concat(mst_inv_item.name) from et_document_stc woinv left outer join mst_inv_item on mst_inv_item.id = woinv.IMM_PK where woinv.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and woinv.vid = wo.id) as inventory_description, " +
                                                                            " (select count(*) from et_document_tasks where vid = wo.id and vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + ") as tasks, (select count(*) from et_document_attachment where document_id = wo.id and document_type = " + (int)ZENDAFENMenuMaster.EtWorkOrder + ") as attachments, (select count(*) from et_document_notes where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id) as notes, (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id) as inventory " +
                                                                            " from et_work_order wo " +
                                                                            " left outer join mst_departments on mst_departments.id = wo.Department_PK " +
                                                                            " left outer join mst_sub_departments on mst_sub_departments.id = wo.Sub_Department_PK " +
                                                                            " left outer join mst_site_physical on mst_site_physical.id = wo.Site_PK " +
                                                                            " left outer join mst_projects on mst_projects.id = wo.Project_PK " +
                                                                            " left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK " +
                                                                            " left outer join mst_users on mst_users.id = wo.created_by_user_pk " +
                                                                            " where wo.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and wo.Project_PK not in (select master_id from mst_user_rights where right_type = " + (int)ZENDAFENUserRightType.DisallowProjects + " and user_id = @1) " +
                                                                            " And wo.Request_PK = @0 " +
                                                                            " order by wo.Date_Created desc ");


            // FLM short list: templates with a positive frequency. The name is built as
            // department-subdepartment-template, so 'Ops', 'North' and 'Weekly' give
            // 'Ops-North-Weekly'. MySQL concat returns null if any part is null, so a template
            // missing a department or a sub-department gets a null name. @0 is appended at the end
            // with no order by after it.
            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_FLMTemplate, " select T.ID, concat(mst_departments.name, '-', mst_sub_departments.name, '-', T.template_name) as name " +
                                                                        " from et_work_order T " +
                                                                        " left outer join mst_departments on mst_departments.id = T.Department_PK " +
                                                                        " left outer join mst_sub_departments on mst_sub_departments.id = T.sub_Department_PK " +
                                                                        " where T.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrderTemplate + " And ifnull(T.frequency, 0) > 0 @0 ");

            // Survey templates from mst_survey, exposing description as name so the pick list has
            // the usual id and name pair. @0 narrows after 'where 1=1', and the order by name
            // sorts on that description.
            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_SurveyTemplate, "Select id, description as name " +
                                                                          " from mst_survey S " +
                                                                          " where 1=1 @0 " +
                                                                          " order by name");

            // Sub-groups with group_id beside the name, which lets the result be narrowed by group
            // without another query. Inactive rows are not removed here, and @0 narrows after
            // 'where 1=1'.
            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_AssetSubGroup, "Select id, name, group_id " +
                                                                          " from mst_ast_sub_group sg " +
                                                                          " where 1=1 @0 " +
                                                                          " order by name ");

            // Snag priorities with SLA_minutes returned next to the name. @0 narrows after 'where
            // 1=1', and inactive rows are kept.
            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_SnagPriority, " select id, name, SLA_minutes " +
                                                                        " from mst_snag_priority s " +
                                                                        " where 1=1 @0 " +
                                                                        " order by name ");


            // Request grid: every et_request column plus names from fourteen outer joins;
            // candidate status is reached through the logical site. TimeRemaining is the constant
            // 0 here, while Rpt_RequestRegister computes the real figure. assigned_to_user_names
            // is a comma list of users linked through et_document_users with the EtRequest number,
            // or null when nobody is assigned. Newest id first.
            m_ListGetSubQuery.Add(GetQuerySubType.List_Request, " select r.*, mst_site_physical.name as site_p_name, mst_site_logical.name as site_l_name, mst_req_types.name as request_type_name, mst_req_category.name as category_name, mst_req_organization.name as organization_name, " +
                                                              " mst_req_priority.name as priority_name, mst_req_severity.name as severity_name, mst_site_owners.name as owner_name, (Case IFNULL(r.status_pk,0) " +
                                                              GetEnumCaseQuery(typeof(ZENDAFENRequestStatus)) + " end) as status_name, mst_projects.name as project_name, mst_candidate_status.name as candidate_status_name, mst_req_description_type.name as request_description_type_name, " +
                                                              " 0 as TimeRemaining, mst_cancellation_reason.name as cancellation_reason_name, mst_completion_code.name as completion_code_name, mst_rejection_reason.name as rejection_reason_name, " +
                                                              " (select group_concat(mst_users.name) from et_document_users left outer join mst_users on mst_users.id = et_document_users.user_id where et_document_users.vtype = " + (int)ZENDAFENMenuMaster.EtRequest + " and et_document_users.vid = r.id) as assigned_to_user_names " +
                                                              " from et_request r " +
                                                              " left outer join mst_site_physical on mst_site_physical.id = r.site_p_pk " +
                                                              " left outer join mst_site_logical on mst_site_logical.id = r.site_l_pk " +
                                                              " left outer join mst_req_types on mst_req_types.id = r.request_type_pk " +
                                                              " left outer join mst_req_category on mst_req_category.id = r.category_pk " +
                                                              " left outer join mst_req_organization on mst_req_organization.id = r.organization_pk " +
                                                              " left outer join mst_req_priority on mst_req_priority.id = r.priority_pk " +
                                                              " left outer join mst_req_severity on mst_req_severity.id = r.severity_pk " +
                                                              " left outer join mst_site_owners on mst_site_owners.id = r.owner_pk " +
                                                              " left outer join mst_projects on mst_projects.id = r.project_pk " +
                                                              " left outer join mst_candidate_status on mst_candidate_status.id = mst_site_logical.candidate_status_pk " +
                                                              " left outer join mst_req_description_type on mst_req_description_type.id = r.request_description_type_id " +
                                                              " left outer join mst_cancellation_reason on mst_cancellation_reason.id = r.cancellation_reason_id " +
                                                              " left outer join mst_completion_code on mst_completion_code.id = r.completion_code_id " +
                                                              " left outer join mst_rejection_reason on mst_rejection_reason.id = r.rejection_reason_id " +
                                                              " where 1=1 @0 " +
                                                              " order by r.id desc ");


            // Snag grid. The literal 7 maps to 'Closed' and every other status, including null, to
            // 'Open'. assigned_to lists users linked through et_document_users with the EtSnag
            // number. The logical site comes from site_l_id on the snag itself, and @0 narrows
            // after 'where 1 = 1'.
            m_ListGetSubQuery.Add(GetQuerySubType.List_Snag, "select s.id, s.document_type, s.document_id, s.document_type_name, s.vno, s.description, (case when s.status = 7 then 'Closed' else 'Open' end) as status, mst_users.name as user_name, " +
                                                            " (select group_concat(mst_users.name) from et_document_users left outer join mst_users on mst_users.id = et_document_users.user_id where et_document_users.vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and et_document_users.vid = s.id) as assigned_to, " +
                                                            " s.assigned_date, s.closed_date, mst_site_logical.name as site_l_name, s.site_l_id " +
                                                            " from et_snag s " +
                                                            " left outer join mst_users on mst_users.id = s.user_id " +
                                                            " left outer join mst_site_logical on mst_site_logical.id = s.site_l_id " +
                                                            " where 1 = 1 @0 " +
                                                            " order by s.id desc ");

            // Counts requests created by user @0, through user_id, that are in the Rejected
            // status. A user with none gets cnt 0, since count(*) without group by returns one row
            // even when nothing matches.
            m_ListGetSubQuery.Add(GetQuerySubType.GetNotification_RequestRejected, " select count(*) as cnt " +
                                                                                   " from et_request " +
                                                                                   " where user_id = @0 " +
                                                                                   " and status_pk = " + (int)ZENDAFENRequestStatus.Rejected);

            // Counts users flagged assistance_required = 1 in the same department as user @0, that
            // user included if flagged. If @0 has a null department or does not exist, the
            // subquery yields null, the equality is never true and cnt is 0.
            m_ListGetSubQuery.Add(GetQuerySubType.GetNotification_UserDepartmentAssistanceRequired, " select count(*) as cnt " +
                                                                                                     " from mst_users u " +
                                                                                                     " where u.department_id = (select department_id from mst_users where id = @0) " +
                                                                                                     " and ifnull(assistance_required, 0) = 1 ");

            // Asset register: each et_assets row with its logical and physical site, owner, asset
            // master details and up to ten user-defined values. et_udf is matched on the asset id
            // with master_type equal to the EtAsset number, so an asset with no UDF row has nulls
            // in udf_value_1 to udf_value_10; the ten columns line up with those SaveUDF writes.
            // No order by is applied.
            m_ListGetSubQuery.Add(GetQuerySubType.List_AssetTransaction, " select a.id, a.Site_L_PK, mst_site_logical.name as Site_L_code, mst_site_owners.name as owner_name, mst_site_physical.id as site_p_pk, mst_site_physical.name as site_p_code, " +
                                                                       " a.Asset_Master_FK, mst_ast_asset.name as asset_name, mst_ast_types.name as asset_type, mst_ast_asset.Asset_Manufacturer, mst_ast_asset.Asset_Supplier, mst_ast_asset.Asset_Model_Number, " +
                                                                       " mst_ast_asset.Asset_Part_Number, mst_ast_asset.Asset_Group, mst_ast_asset.Asset_SubGroup, a.Serial_Number, a.Label, a.Assets_Quantity, et_udf.udf_value_1, et_udf.udf_value_2, " +
                                                                       " et_udf.udf_value_3, et_udf.udf_value_4, et_udf.udf_value_5, et_udf.udf_value_6, et_udf.udf_value_7, et_udf.udf_value_8, et_udf.udf_value_9, et_udf.udf_value_10 " +
                                                                       " from et_assets a " +
                                                                       " left outer join mst_site_logical on mst_site_logical.id = a.Site_L_PK " +
                                                                       " left outer join mst_site_physical on mst_site_physical.id = mst_site_logical.Site_P_PK " +
                                                                       " left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK " +
                                                                       " left outer join mst_ast_asset on mst_ast_asset.id = a.Asset_Master_FK " +
                                                                       " left outer join mst_ast_types on mst_ast_types.id = mst_ast_asset.Asset__Type_FK " +
                                                                       " left outer join et_udf on(et_udf.master_id = a.id and et_udf.master_type = " + (int)ZENDAFENMenuMaster.EtAsset + ") " +
                                                                       " where 1 = 1 @0 ");


            // Material instances with item, manufacturer, type, status, warehouse and the vno of
            // the work order they are tied to through IMI_WO_FK. Manufacturer and type come from
            // the item master, not the instance. @0 narrows after 'where 1 = 1', and no order is
            // set.
            m_ListGetSubQuery.Add(GetQuerySubType.List_MaterialInstance, " select i.id, mst_inv_item.name as description, mst_inv_manufacturers.name as manufacturer, mst_inv_item.IMM_Model_Number, mst_inv_item.IMM_Part_Number, " +
                                                                       " mst_inv_type.name as inv_type_name, mst_inv_status.name as inv_status_name, i.IMI__Supplier, mst_inv_warehouses.name as warehouse_name, i.IMI_Pick_Location, " +
                                                                       " i.IMI_Serial_No, i.IMI_Measure_Quantity, et_work_order.vno as workorder_no " +
                                                                       " from et_inv_material_instance i " +
                                                                       " left outer join mst_inv_item on mst_inv_item.id = i.IMM_FK " +
                                                                       " left outer join mst_inv_manufacturers on mst_inv_manufacturers.id = mst_inv_item.IMM_Manufacturer_FK " +
                                                                       " left outer join mst_inv_type on mst_inv_type.id = mst_inv_item.IMM_Type_FK " +
                                                                       " left outer join mst_inv_status on mst_inv_status.id = i.IMI_Status_FK " +
                                                                       " left outer join mst_inv_warehouses on mst_inv_warehouses.id = i.IMI_Warehouse_FK " +
                                                                       " left outer join et_work_order on et_work_order.id = i.IMI_WO_FK " +
                                                                       " where 1 = 1 @0 ");


            // FLM schedule for template @0. The inner query returns one row per logical site
            // linked in et_work_order_scheduled; a template with no linked site yields one row
            // with null site columns. Per site it counts open generated work orders and finds the
            // newest Date_Closed and Date_Created. days_to_next is a date: now() when nothing has
            // been generated yet, else last_created_date plus frequency days, so a last creation
            // ten days ago with frequency 30 gives a date twenty days ahead.
            m_ListGetSubQuery.Add(GetQuerySubType.List_FLMTemplate, " select A.*, (case when last_created_date is null then now() else date_add(last_created_date, interval A.frequency day) end) as days_to_next " +
                                                            " from (select mst_site_owners.name as owner_name, mst_site_physical.id as physical_site_id, mst_site_logical.id as logical_site_id, mst_site_physical.name as site_code, mst_departments.name as department_name, mst_sub_departments.name as sub_department_name, " +
                                                            " mst_projects.name as project_name, T.WO_Category, T.description, T.tag, T.frequency, mst_site_physical.Site_Category, mst_site_physical.Site_Type, mst_site_physical.region, " +
                                                            " mst_site_physical.area, mst_site_physical.address, mst_site_logical.Building_Name, mst_site_logical.Floor_Number, mst_site_logical.Room_Type, mst_site_logical.GID, " +
                                                            " mst_users.name as closed_by_user, " +
                                                            " (case when(select count(*) from et_work_order where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and work_order_pk_template = T.id and Site_L_PK = mst_site_logical.id and wo_status_pk not in (" + (int)ZENDAFENWorkOrderStatus.Closed + ", " + (int)ZENDAFENWorkOrderStatus.Rejected + ")) > 0 then 'Yes' else 'No' end) as has_open_work_order, " +
                                                            " (select max(Date_Closed) from et_work_order where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and work_order_pk_template = T.id and Site_L_PK = mst_site_logical.id and Date_Closed is not null) as last_closed_date, " +
                                                            " (Select Max(Date_Created) from et_work_order where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and work_order_pk_template = T.id and Site_L_PK = mst_site_logical.id) as last_created_date " +
                                                            " From et_work_order T " +
                                                            " left outer join et_work_order_scheduled on et_work_order_scheduled.work_order_pk_template = T.id " +
                                                            " left outer join mst_site_logical on mst_site_logical.id = et_work_order_scheduled.Site_L_PK " +
                                                            " left outer join mst_site_physical on mst_site_physical.id = mst_site_logical.Site_P_PK " +
                                                            " left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK " +
                                                            " left outer join mst_departments on mst_departments.id = T.Department_PK " +
                                                            " left outer join mst_sub_departments on mst_sub_departments.id = T.Sub_Department_PK " +
                                                            " left outer join mst_projects on mst_projects.id = T.Project_PK " +
                                                            " left outer join mst_users on mst_users.id = et_work_order_scheduled.closed_by_user_pk " +
                                                            " where T.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrderTemplate + " And ifnull(T.frequency , 0) > 0 " +
                                                            " And T.id = @0 ) as A ");


            // User documents with owner name and document type name. @0 is appended after 'where
            // 1=1', and no order is applied.
            m_ListGetSubQuery.Add(GetQuerySubType.List_UserDocument, "select ud.*, mst_users.name as user_name, mst_user_document_types.name as document_type_name " +
                                                                    " from et_user_documents ud " +
                                                                    " left outer join mst_users on mst_users.id = ud.user_pk " +
                                                                    " left outer join mst_user_document_types on mst_user_document_types.id = ud.document_type_pk " +
                                                                    " where 1=1 @0 ");


            // Attachments of one document type @0; @1 is a fragment such as ' and document_id =
            // 12' that narrows to a single document. dir_path is not part of this list, while
            // GetDocumentAttachment returns it. Newest id first.
            m_ListGetSubQuery.Add(GetQuerySubType.List_DocumentAttachment, " Select document_id, id, description, file_name, url, updated_at, type " +
                                                                        " from et_document_attachment " +
                                                                        " where document_type = @0 @1 " +
                                                                        " order by id desc ");

            // Reads the List_DocumentAttachment entry already stored above and registers the same
            // text under a second key, so this line has to stay after that Add; both keys then run
            // identical SQL.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_Attachment, m_ListGetSubQuery[GetQuerySubType.List_DocumentAttachment]);

            // @0 sits inside in (...), where a single bound value matches one id only, so a list
            // such as '3,8,15' has to be written into the text to fetch several rows. Returns
            // file_name with dir_path, newest id first; ids with no row are simply absent.
            m_ListGetSubQuery.Add(GetQuerySubType.GetDocumentAttachment, " Select file_name, dir_path from et_document_attachment where id in (@0) order by id desc ");

            // Full work order detail for id @0: every et_work_order column, names from thirteen
            // joins and per-document counts. Stock lines are counted four times, once per
            // ZENDAFENItemType member, so a work order with two consumables and one tool shows
            // consumable_count 2 and tools_count 1; lines of any other type fall in none of the
            // four. Every subquery filters on the EtWorkOrder number through vtype or
            // document_type.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_WorkOrder, "select wo.*, et_request.description as Request_Name, mst_company.name as Company_Name, mst_departments.name as Department_Name, mst_sub_departments.name as Sub_Department_Name, " +
                                                                    " mst_site_physical.name as Site_Name, mst_site_physical.Region, mst_site_physical.Area, mst_site_physical.Address, mst_site_logical.name as Site_L_Name, mst_projects.name as Project_Name, mst_project_deliverables.name as PD_Name, mst_business_categories.name as Business_Category_Name, (Case IFNULL(wo.wo_status_pk,0) " + GetEnumCaseQuery(typeof(ZENDAFENWorkOrderStatus)) + " end) as workorder_status_name, " +
                                                                    " mst_site_logical.ETC_Site_ID, mst_site_logical.Floor_Number, mst_site_logical.Room_Type, mst_site_logical.Building_Name, mst_wo_category.name as wo_category_name, mst_cancellation_reason.name as cancellation_reason_name, mst_rejection_reason.name as rejection_reason_name, mst_completion_code.name as completion_code_name, " +
                                                                    " (select count(*) from et_document_notes where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id) as notes_count, " +
                                                                    " (select count(*) from et_document_attachment where document_type = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and document_id = wo.id) as attachment_count, " +
                                                                    " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Consumable + ") as consumable_count, " +
                                                                    " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Part + ") as part_count, " +
                                                                    " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Tool + ") as tools_count, " +
                                                                    " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Item + ") as item_count, " +
                                                                    " (select count(*) from et_document_asset where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id) as asset_count, " +
                                                                    " (select count(*) from et_document_tasks where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id) as task_count, " +
                                                                    " (select count(*) from et_survey where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id) as survey_count, " +
                                                                    " (select count(*) from et_document_users where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = wo.id) as user_count " +
                                                                    " from et_work_order wo " +
                                                                    " left outer join et_request on et_request.id = wo.Request_PK " +
                                                                    " left outer join mst_company on mst_company.id = wo.Company_PK "+
                                                                    " left outer join mst_departments on mst_departments.id = wo.Department_PK " +
                                                                    " left outer join mst_sub_departments on mst_sub_departments.id = wo.Sub_Department_PK " +
                                                                    " left outer join mst_site_physical on mst_site_physical.id = wo.Site_PK " +
                                                                    " left outer join mst_site_logical on mst_site_logical.id = wo.Site_L_PK "+
                                                                    " left outer join mst_projects on mst_projects.id = wo.Project_PK " +
                                                                    " left outer join mst_project_deliverables on mst_project_deliverables.id = wo.PD_PK " +
                                                                    " left outer join mst_business_categories on mst_business_categories.id = wo.Business_Category_PK " +
                                                                    " left outer join mst_wo_category on mst_wo_category.id = wo.wo_category_pk " +
                                                                    " left outer join mst_cancellation_reason on mst_cancellation_reason.id = wo.cancellation_reason_id " +
                                                                    " left outer join mst_rejection_reason on mst_rejection_reason.id = wo.rejection_reason_id " +
                                                                    " left outer join mst_completion_code on mst_completion_code.id = wo.completion_code_id " +
                                                                    " where wo.id = @0 ");

            // Open work orders: vtype must be the EtWorkOrder number and the status, with null
            // read as 0, neither Closed nor Rejected. et_document_users and mst_users are joined
            // without selecting their columns, which makes them available to @0. The join repeats
            // a work order once per assigned user, so three assignees give three rows unless @0
            // narrows to one user. limit 20 applies after ordering, keeping the 20 highest ids.
            m_ListGetSubQuery.Add(GetQuerySubType.Get_WorkOrderForUser, "select wo.*, et_request.description as Request_Name, mst_company.name as Company_Name, mst_departments.name as Department_Name, mst_sub_departments.name as Sub_Department_Name, " +
                                                                        " mst_site_physical.name as Site_Name, mst_site_logical.name as Site_L_Name, mst_projects.name as Project_Name, mst_project_deliverables.name as PD_Name, mst_business_categories.name as Business_Category_Name, (Case IFNULL(wo.wo_status_pk,0) " + GetEnumCaseQuery(typeof(ZENDAFENWorkOrderStatus)) + " end) as workorder_status_name, " +
                                                                        " mst_wo_category.name as wo_category_name, mst_cancellation_reason.name as cancellation_reason_name, mst_rejection_reason.name as rejection_reason_name, mst_completion_code.name as completion_code_name " +
                                                                        " from et_work_order wo " +
                                                                        " left outer join et_request on et_request.id = wo.Request_PK " +
                                                                        " left outer join mst_company on mst_company.id = wo.Company_PK " +
                                                                        " left outer join mst_departments on mst_departments.id = wo.Department_PK " +
                                                                        " left outer join mst_sub_departments on mst_sub_departments.id = wo.Sub_Department_PK " +
                                                                        " left outer join mst_site_physical on mst_site_physical.id = wo.Site_PK " +
                                                                        " left outer join mst_site_logical on mst_site_logical.id = wo.Site_L_PK " +
                                                                        " left outer join mst_projects on mst_projects.id = wo.Project_PK " +
                                                                        " left outer join mst_project_deliverables on mst_project_deliverables.id = wo.PD_PK " +
                                                                        " left outer join mst_business_categories on mst_business_categories.id = wo.Business_Category_PK " +
                                                                        " left outer join mst_wo_category on mst_wo_category.id = wo.wo_category_pk " +
                                                                        " left outer join et_document_users on (et_document_users.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and et_document_users.vid = wo.id) " +
                                                                        " left outer join mst_users on mst_users.id = et_document_users.User_id " +
                                                                        " left outer join mst_cancellation_reason on mst_cancellation_reason.id = wo.cancellation_reason_id " +
                                                                        " left outer join mst_rejection_reason on mst_rejection_reason.id = wo.rejection_reason_id " +
                                                                        " left outer join mst_completion_code on mst_completion_code.id = wo.completion_code_id " +
                                                                        " where wo.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and ifnull(wo.wo_status_pk,0) not in (" + (int)ZENDAFENWorkOrderStatus.Closed + ", " + (int)ZENDAFENWorkOrderStatus.Rejected + ") " +
                                                                        " @0 " +
                                                                        " order by wo.ID desc " +
                                                                        " limit 20 ");

            // User picker with location. The newest et_users_status row per user is chosen by a
            // subquery ordered on Status_date and limited to 1, so a user with no status row has
            // null coordinates and status. @0 and @1 are the first two arguments of
            // fn_calc_distance, in the same order as st.Longitude and st.Latitude in the last two.
            // Four subqueries list the user's open work orders, surveys, requests and snags, each
            // excluding its own Closed and Rejected members. No marker follows 'where 1=1'.
            m_ListGetSubQuery.Add(GetQuerySubType.GetUserSelectionList, "Select u.id,u.Userid,u.company,u.department_id,u.department_name,u.subdepartment_id,u.subdepartment_name, u.designation_id, u.designation_name, u.name, u.fenlavio_email, u.origin, u.passport_no, u.main_proficiency_id, u.alt_proficiency_id, " +
                                                                      " u.cc_mobile_no_1, u.mobile_no_1, u.cc_mobile_no_2, u.mobile_no_2, u.visa__no, u.id_no, u.car_license_plate_import, u.car_license_plate, u.country_fk, u.location, u.assistance_required, " +
                                                                      " (select group_concat(et_work_order.vno) from et_work_order left outer join et_document_users on (et_document_users.vid = et_work_order.id and et_document_users.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + ") where et_document_users.user_id = u.id and et_work_order.wo_status_pk not in (" + (int)ZENDAFENWorkOrderStatus.Closed + "," + (int)ZENDAFENWorkOrderStatus.Rejected + ")) as work_order_current, " +
                                                                      " (select group_concat(et_survey.id) from et_survey left outer join et_document_users on (et_document_users.vid = et_survey.id and et_document_users.vtype = " + (int)ZENDAFENMenuMaster.EtSurvey + ") where et_document_users.user_id = u.id and et_survey.status not in (" + (int)ZENDAFENSurveyStatus.Closed + "," + (int)ZENDAFENSurveyStatus.Rejected + ")) as survey_current, " +
                                                                      " (select group_concat(et_request.id) from et_request left outer join et_document_users on (et_document_users.vid = et_request.id and et_document_users.vtype = " + (int)ZENDAFENMenuMaster.EtRequest + ") where et_document_users.user_id = u.id and et_request.status_pk not in (" + (int)ZENDAFENRequestStatus.Closed + "," + (int)ZENDAFENRequestStatus.Rejected + ")) as request_current, " +
                                                                      " (select group_concat(et_snag.id) from et_snag left outer join et_document_users on (et_document_users.vid = et_snag.id and et_document_users.vtype = " + (int)ZENDAFENMenuMaster.EtSnag + ") where et_document_users.user_id = u.id and et_snag.status not in (" + (int)ZENDAFENSnagStatus.Closed + "," + (int)ZENDAFENSnagStatus.Rejected + ")) as snag_current, " +
                                                                      " u.apk_version, u.gcm_registration_id, u.notification_settings, " +
                                                                      " u.use_tracking, u.tracking_timeout, u.uuid, u.project_pk, (case when ifnull(u.inactive,0) = 0 then 'Yes' else 'No' end) as Active, st.Latitude, st.Longitude, st.Status, fn_calc_distance(@0, @1, st.Longitude, st.Latitude) as distance, GetUserDocument(u.id) as user_documents, " +
                                                                      " u.function, u.team, (case when ifnull(u.active_on_shift, 0) = 1 then 'Yes' else 'No' end) as active_on_shift " +
                                                                      " from mst_users u " +
                                                                     " left outer join et_users_status st on st.id = (select id from et_users_status where PK_User = u.id order by Status_date desc limit 1) " +
                                                                      " where 1=1 " +
                                                                      " order by u.name ");


            // Site detail for logical site @0 with one row per asset at that site. A site with no
            // assets returns one row whose asset columns are null, and an unknown id returns
            // nothing. Manufacturer_name is read from the Asset_Manufacturer text on
            // mst_ast_asset.
            m_ListGetSubQuery.Add(GetQuerySubType.Get_SiteDetail, " select l.id as logical_site_id, p.name as physical_site_code, p.Region, p.area, p.address, l.Building_Name, l.Floor_Number, l.Room_Type, l.L_latitude, " +
                                                                " l.L_longitude, p.Latitude as p_Latitude, p.Longitude as p_Longitude, p.Access_Procedure, " +
                                                                " asset.id as asset_id, asset.Asset_Master_FK, mst_ast_types.name as asset_type,mst_ast_asset.name as description, mst_ast_asset.Asset_Model_Number, mst_ast_asset.Asset_Part_Number, mst_ast_asset.Asset_Manufacturer as Manufacturer_name, asset.Assets_Quantity " +
                                                                " from mst_site_logical l " +
                                                                " left outer join mst_site_physical p on p.id = l.site_p_pk " +
                                                                " left outer join et_assets asset on asset.Site_L_PK = l.id " +
                                                                " left outer join mst_ast_asset on mst_ast_asset.id = asset.Asset_Master_FK " +
                                                                " left outer join mst_ast_types on mst_ast_types.id = mst_ast_asset.Asset__Type_FK " +
                                                                " left outer join mst_inv_manufacturers on mst_inv_manufacturers.id = asset.manufacturer_id " +
                                                                " where l.id = @0 ");


            // Every physical site paired with each of its logical sites. A physical site with no
            // logical site still gives one row, with null logical columns. No marker is present,
            // so the full list comes back ordered by owner name.
            m_ListGetSubQuery.Add(GetQuerySubType.GetSiteSelectionList, " select p_site.id as physical_site_id, mst_site_owners.name as owner_name, p_site.name as site_code, p_site.Site_Category, p_site.Site_Type, l_site.Gen2, " +
                                                                        " l_site.id as logical_site_id, l_site.Gen3, l_site.LTE, p_site.Region, p_site.Area, l_site.Sub_Area, p_site.Address, l_site.Building_Name, l_site.Floor_Number, l_site.Room_Type " +
                                                                        " from mst_site_physical p_site " +
                                                                        " left outer join mst_site_owners on mst_site_owners.id = p_site.Owner_PK " +
                                                                        " left outer join mst_site_logical l_site on l_site.Site_P_PK = p_site.id " +
                                                                        " order by owner_name ");

            // Dashboard tiles as seven rows of CountType and Value joined by UNION ALL. The first
            // four count work orders created between @0 and @1 inclusive for department @2;
            // 'Closed' includes Rejected. A null wo_status_pk makes NOT IN unknown, so such a row
            // counts in 'Total Orders' but in neither 'Closed' nor 'Open': 10 total with 6 closed
            // and 1 null status leaves 'Open' at 3. The three site counts ignore the markers.
            m_ListGetSubQuery.Add(GetQuerySubType.GetWorkOrderDashboardCount, " Select 'Total Orders' as CountType, Count(*) as Value from et_work_order where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " And Date_Created >= @0 And Date_Created <= @1 And Department_PK = @2 " +
                                                                              " Union All " +
                                                                              " Select 'Closed' as CountType, Count(*) as Value from et_work_order where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " And wo_status_pk in (" + (int)ZENDAFENWorkOrderStatus.Closed + ", " + (int)ZENDAFENWorkOrderStatus.Rejected + ") And Date_Created >= @0 And Date_Created <= @1 And Department_PK = @2 " +
                                                                              " Union All " +
                                                                              " Select 'Open' as CountType, Count(*) as Value from et_work_order where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " And wo_status_pk not in (" + (int)ZENDAFENWorkOrderStatus.Closed + ", " + (int)ZENDAFENWorkOrderStatus.Rejected + ") And Date_Created >= @0 And Date_Created <= @1 And Department_PK = @2 " +
                                                                              " Union All " +
                                                                              " Select 'In Progress' as CountType, Count(*) as Value from et_work_order where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " And wo_status_pk = " + (int)ZENDAFENWorkOrderStatus.InProgress + " And Date_Created >= @0 And Date_Created <= @1 And Department_PK = @2 " +
                                                                              " Union All " +
                                                                              " Select 'Physical Sites' as CountType, Count(*) as Value from mst_site_physical " +
                                                                              " Union All " +
                                                                              " Select 'Logical Sites' as CountType, Count(*) as Value from mst_site_logical " +
                                                                              " Union All " +
                                                                              " Select 'Candidate Sites' as CountType, Count(*) as Value from mst_site_info ");

            // Assets installed at logical site @0 with type, model and part numbers. The
            // manufacturer name is looked up through asset.manufacturer_id, unlike Get_SiteDetail,
            // which uses the text on the asset master. An asset with no manufacturer_id keeps a
            // null name.
            m_ListGetSubQuery.Add(GetQuerySubType.Get_AssetForSite, " select asset.id, asset.Asset_Master_FK, mst_ast_types.name as asset_type, mst_ast_asset.name as asset_name, mst_ast_asset.Asset_Model_Number, mst_ast_asset.Asset_Part_Number, " +
                                                                  " mst_inv_manufacturers.name as Manufacturer_name, asset.Assets_Quantity " +
                                                                  " from et_assets asset " +
                                                                  " left outer join mst_ast_asset on mst_ast_asset.id = asset.Asset_Master_FK " +
                                                                  " left outer join mst_ast_types on mst_ast_types.id = mst_ast_asset.Asset__Type_FK " +
                                                                  " left outer join mst_inv_manufacturers on mst_inv_manufacturers.id = asset.manufacturer_id " +
                                                                  " where asset.Site_L_PK = @0 ");

            // Site history for logical site @0 in five UNION ALL parts with the same eight columns
            // in the same order, which UNION ALL needs. The parts are requests closed or rejected
            // in the last month, snags not closed, snags closed within a year, all surveys at the
            // site, and work orders closed or rejected in the last three months. A snag finds its
            // site through its work order when one matches, else through its request, so a snag
            // tied to neither is left out.
            m_ListGetSubQuery.Add(GetQuerySubType.Get_SiteHistoryDetail, " select " + (int)ZENDAFENMenuMaster.EtRequest + " as vtype, r.id as vid, 'Last One Month Closed Request' as GroupDescription, r.id as vno, r.description, mst_completion_code.name as completion_code, r.completion_remark, r.date_closed " +
                                                                        " from et_request r " +
                                                                        " left outer join mst_completion_code on mst_completion_code.id = r.completion_code_id " +
                                                                        " where r.site_l_pk = @0 " +
                                                                        " and r.status_pk in (" + (int)ZENDAFENRequestStatus.Closed + ", " + (int)ZENDAFENRequestStatus.Rejected + ") and r.date_closed >= date_add(now(), interval - 1 month) " +
                                                                        "   UNION ALL " +
                                                                        "   select " + (int)ZENDAFENMenuMaster.EtSnag + " as vtype, s.id as vid, 'Open Sang' as GroupDescription, s.vno, s.description, '' as completion_code, '' as completion_remark, s.closed_date as date_closed " +
                                                                        " from et_snag s " +
                                                                        " left outer join et_request on(et_request.id = s.document_id and s.document_type = " + (int)ZENDAFENMenuMaster.EtRequest + ") " +
                                                                        " left outer join et_work_order on(et_work_order.id = s.document_id and s.document_type = " + (int)ZENDAFENMenuMaster.EtWorkOrder + ") " +
                                                                        " where s.status <> " + (int)ZENDAFENSnagStatus.Closed + " and (case when et_work_order.id is not null then et_work_order.Site_L_PK else et_request.site_l_pk end) = @0 " +
                                                                        "   UNION ALL " +
                                                                        "   select " + (int)ZENDAFENMenuMaster.EtSnag + " as vtype, s.id as vid, 'Last One Year Closed Sang' as GroupDescription, s.vno, s.description, '' as completion_code, '' as completion_remark, s.closed_date as date_closed " +
                                                                        " from et_snag s " +
                                                                        " left outer join et_request on(et_request.id = s.document_id and s.document_type = " + (int)ZENDAFENMenuMaster.EtRequest + ") " +
                                                                        " left outer join et_work_order on(et_work_order.id = s.document_id and s.document_type = " + (int)ZENDAFENMenuMaster.EtWorkOrder + ") " +
                                                                        " where s.status = " + (int)ZENDAFENSnagStatus.Closed + " and s.closed_date >= date_add(now(), interval - 1 year) " +
                                                                        " and (case when et_work_order.id is not null then et_work_order.Site_L_PK else et_request.site_l_pk end) = @0 " +
                                                                        "   UNION ALL " +
                                                                        "   select " + (int)ZENDAFENMenuMaster.EtSurvey + " as vtype, s.id as vid, 'Survey Transaction' as GroupDescription, s.id as vno, mst_survey.description, '' as completion_code, '' as completion_remark, s.date_closed " +
                                                                        " from et_survey s " +
                                                                        " left outer join mst_survey on mst_survey.id = s.survey_template_id " +
                                                                        " where s.site_l_pk = @0 " +
                                                                        "   UNION ALL " +
                                                                        "  select " + (int)ZENDAFENMenuMaster.EtWorkOrder + " as vtype, w.id as vid, 'Last Three Month Closed Work Order' as GroupDescription, w.vno, w.description, mst_completion_code.name as completion_code, w.completion_remark, w.date_closed " +
                                                                        " from et_work_order w " +
                                                                        " left outer join mst_completion_code on mst_completion_code.id = w.completion_code_id " +
                                                                        " where w.Site_L_PK = @0 " +
                                                                        " And w.wo_status_pk in (" + (int)ZENDAFENWorkOrderStatus.Closed + ", " + (int)ZENDAFENWorkOrderStatus.Rejected + ") and w.date_closed >= date_add(now(), interval - 3 month) ");

            // Sums three counts of rows that reference logical site @0 in work orders, requests
            // and surveys: 2 work orders, no requests and 1 survey give cnt 3. ifnull maps a null
            // key to 0, so calling with 0 also counts rows with no site.
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_SiteLogical, "select " +
                                                                                  " (select count(*) from et_work_order where ifnull(site_l_pk, 0) = @0) + " +
                                                                                  " (select count(*) from et_request where ifnull(site_l_pk, 0) = @0) + " +
                                                                                  " (select count(*) from et_survey where ifnull(site_l_pk, 0) = @0) " +
                                                                                  " as cnt ");

            // Same sum for physical site @0 across work orders through Site_PK, requests through
            // site_p_pk and logical sites through Site_P_PK, so a physical site that still has a
            // logical site shows a positive cnt even with no transactions.
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_SitePhysical, "select " +
                                                                                  " (select count(*) from et_work_order where ifnull(Site_PK, 0) = @0) + " +
                                                                                  " (select count(*) from et_request where ifnull(site_p_pk, 0) = @0) + " +
                                                                                  " (select count(*) from mst_site_logical where ifnull(Site_P_PK, 0) = @0) " +
                                                                                  " as cnt ");

            // Counts requests that use category @0; a cnt above 0 means the category is
            // referenced. ifnull maps null to 0, so @0 = 0 counts uncategorised requests.
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_RequestCategory, " select count(*) as cnt from et_request where ifnull(category_pk, 0) = @0 ");
            // Counts requests that point at description type @0 through
            // request_description_type_id; zero means no request refers to it, with the same
            // null-to-0 mapping.
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_RequestDescriptionType, " select count(*) as cnt from et_request where ifnull(request_description_type_id, 0) = @0 ");
            // Counts requests for organization @0; the null-to-0 mapping is the same as in the
            // other reference checks.
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_RequestOrganization, " select count(*) as cnt from et_request where ifnull(organization_pk, 0) = @0 ");
            // Counts requests whose priority_pk is @0; snag priorities are checked separately in
            // et_snag by IsTransactionExist_SnagPriority.
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_RequestPriority, " select count(*) as cnt from et_request where ifnull(priority_pk, 0) = @0 ");
            // Counts snags whose priority_id column equals @0, with a null priority_id read as 0.
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_SnagPriority, " select count(*) as cnt from et_snag where ifnull(priority_id, 0) = @0 ");
            // Counts requests whose severity_pk is @0; null severities count under 0.
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_RequestSeverity, " select count(*) as cnt from et_request where ifnull(severity_pk, 0) = @0 ");
            // Counts requests in status @0; with ifnull, passing 0 also counts requests whose
            // status is null.
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_RequestStatus, " select count(*) as cnt from et_request where ifnull(status_pk, 0) = @0 ");
            // Counts requests whose request_type_pk is @0; null types count under 0.
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_RequestType, " select count(*) as cnt from et_request where ifnull(request_type_pk, 0) = @0 ");
            // Counts et_work_order rows whose wo_category_pk is @0; no vtype condition is applied,
            // so templates are counted with the work orders.
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_WorkOrderCategory, " select count(*) as cnt from et_work_order where ifnull(wo_category_pk, 0) = @0 ");
            // Counts et_work_order rows in status @0 across every vtype, template rows included.
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_WorkOrderStatus, " select count(*) as cnt from et_work_order where ifnull(wo_status_pk, 0) = @0 ");
            // Counts document tasks of every vtype that point at task action @0 through
            // FK_task_action_PK.
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_WorkOrderTaskAction, " select count(*) as cnt from et_document_tasks where ifnull(FK_task_action_PK, 0) = @0 ");
            // Counts saved survey answers in et_survey_values for template @0; et_survey rows
            // themselves are not counted.
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_SurveyTemplate, " select count(*) as cnt from et_survey_values where ifnull(survey_template_id, 0) = @0 ");


            // Looks up ids in table @0 with the fragment @1 after 'where 1=1', both written into
            // the text, with @1 typically a name comparison starting with ' and'. Several matches
            // return several ids, and the trailing semicolon ends the statement.
            m_ListGetSubQuery.Add(GetQuerySubType.GetIDFromName, "select id from @0 where 1=1 @1; ");

            // Same join and filters as LoginUser but returns the Userid text, so it confirms that
            // @1 is the current password of Userid @0; an empty result means the pair did not
            // match or the user is inactive.
            m_ListGetSubQuery.Add(GetQuerySubType.VerifyOldPassword, " Select mst_users.Userid " +
                                                                                                " from mst_users " +
                                                                                                " left outer join websecurityusers on websecurityusers.userid = mst_users.Userid " +
                                                                                                " where ifnull(mst_users.inactive, 0) = 0 " +
                                                                                                " and mst_users.Userid = @0 and websecurityusers.Password = @1 ");

            // Next work order number as the largest vno plus 1: with vno values 101 and 102 it
            // returns 103. On an empty table max() is null and null + 1 stays null, so max_vno
            // comes back null. Templates share et_work_order, so their vno values also take part
            // in the max.
            m_ListGetSubQuery.Add(GetQuerySubType.GetWorkOrderNumber, "select max(vno) + 1 as max_vno from et_work_order");
            // Same pattern over et_request ids: the highest id plus 1, and null when the table has
            // no rows.
            m_ListGetSubQuery.Add(GetQuerySubType.GetRequestNumber, "select max(id) + 1 as max_vno from et_request ");

            // Auto-complete source. Each parenthesised branch returns the distinct non-empty
            // values of one column, tagged with type 'table|column', and UNION ALL appends the
            // branches. Two sites with Region 'North' and one with 'South' give
            // ('mst_site_physical|Region', 'North') and ('mst_site_physical|Region', 'South'). A
            // new field needs one more branch with the same two columns, type then name. The final
            // order by type, name applies to the combined result.
            m_ListGetSubQuery.Add(GetQuerySubType.GetAutoText, " (select distinct 'mst_site_physical|Site_Type' as type, Site_Type as name from mst_site_physical where ifnull(Site_Type,'') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_physical|Site_Category' as type, Site_Category as name from mst_site_physical where ifnull(Site_Category, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_physical|Region' as type, Region as name from mst_site_physical where ifnull(Region, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_physical|Area' as type, Area as name from mst_site_physical where ifnull(Area, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_physical|Road_access' as type, Road_access as name from mst_site_physical where ifnull(Road_access, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_physical|Access_Procedure' as type, Access_Procedure as name from mst_site_physical where ifnull(Access_Procedure, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_physical|Notes' as type, Notes as name from mst_site_physical where ifnull(Notes, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Gen2' as type, Gen2 as name from mst_site_logical where ifnull(Gen2, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Gen3' as type, Gen3 as name from mst_site_logical where ifnull(Gen3, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|LTE' as type, LTE as name from mst_site_logical where ifnull(LTE, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|DPAS_Code' as type, DPAS_Code as name from mst_site_logical where ifnull(DPAS_Code, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Sub_Area' as type, Sub_Area as name from mst_site_logical where ifnull(Sub_Area, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Building_Name' as type, Building_Name as name from mst_site_logical where ifnull(Building_Name, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Floor_Number' as type, Floor_Number as name from mst_site_logical where ifnull(Floor_Number, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Room_Type' as type, Room_Type as name from mst_site_logical where ifnull(Room_Type, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Site_Boundary' as type, Site_Boundary as name from mst_site_logical where ifnull(Site_Boundary, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Shared' as type, Shared as name from mst_site_logical where ifnull(Shared, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|L_Access_Procedure' as type, L_Access_Procedure as name from mst_site_logical where ifnull(L_Access_Procedure, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Site_Priority' as type, Site_Priority as name from mst_site_logical where ifnull(Site_Priority, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Entry_Key' as type, Entry_Key as name from mst_site_logical where ifnull(Entry_Key, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|EKMS' as type, EKMS as name from mst_site_logical where ifnull(EKMS, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|HONEYWELL' as type, HONEYWELL as name from mst_site_logical where ifnull(HONEYWELL, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|MANUAL_KEY' as type, MANUAL_KEY as name from mst_site_logical where ifnull(MANUAL_KEY, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|ACCESS_CARD' as type, ACCESS_CARD as name from mst_site_logical where ifnull(ACCESS_CARD, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|PRIORITY' as type, PRIORITY as name from mst_site_logical where ifnull(PRIORITY, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Cabinet_Location' as type, Cabinet_Location as name from mst_site_logical where ifnull(Cabinet_Location, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Power_Source' as type, Power_Source as name from mst_site_logical where ifnull(Power_Source, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Meter_Number' as type, Meter_Number as name from mst_site_logical where ifnull(Meter_Number, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Counter' as type, Counter as name from mst_site_logical where ifnull(Counter, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Room_Maintenance_Scope' as type, Room_Maintenance_Scope as name from mst_site_logical where ifnull(Room_Maintenance_Scope, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|GPON_Migration_Planned' as type, GPON_Migration_Planned as name from mst_site_logical where ifnull(GPON_Migration_Planned, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|PERMIT' as type, PERMIT as name from mst_site_logical where ifnull(PERMIT, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|SECURITY' as type, SECURITY as name from mst_site_logical where ifnull(SECURITY, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|ROOM_DIMENSION' as type, ROOM_DIMENSION as name from mst_site_logical where ifnull(ROOM_DIMENSION, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|RAISED_FLOOR' as type, RAISED_FLOOR as name from mst_site_logical where ifnull(RAISED_FLOOR, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|STANDBY_OULET' as type, STANDBY_OULET as name from mst_site_logical where ifnull(STANDBY_OULET, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|CONTACT_DETAILS' as type, CONTACT_DETAILS as name from mst_site_logical where ifnull(CONTACT_DETAILS, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|PROJECT_TYPE' as type, PROJECT_TYPE as name from mst_site_logical where ifnull(PROJECT_TYPE, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|REMARKS_CANCELLED_SITES' as type, REMARKS_CANCELLED_SITES as name from mst_site_logical where ifnull(REMARKS_CANCELLED_SITES, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Store_Manager' as type, Store_Manager as name from mst_site_logical where ifnull(Store_Manager, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Store_Timing' as type, Store_Timing as name from mst_site_logical where ifnull(Store_Timing, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|FM_Company_Name' as type, FM_Company_Name as name from mst_site_logical where ifnull(FM_Company_Name, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|FM_Company_Contact' as type, FM_Company_Contact as name from mst_site_logical where ifnull(FM_Company_Contact, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|Remarks' as type, Remarks as name from mst_site_logical where ifnull(Remarks, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_site_logical|moc_id' as type, moc_id as name from mst_site_logical where ifnull(moc_id, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'et_work_order|instructions' as type, instructions as name from et_work_order where ifnull(instructions, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'et_work_order|description' as type, description as name from et_work_order where ifnull(description, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'et_work_order|tag' as type, tag as name from et_work_order where ifnull(tag, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'et_work_order|template_name' as type, template_name as name from et_work_order where ifnull(template_name, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_inv_warehouses|Inv_Warehouse_Address' as type, Inv_Warehouse_Address as name from mst_inv_warehouses where ifnull(Inv_Warehouse_Address, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_inv_warehouses|Inv_WH_Type' as type, Inv_WH_Type as name from mst_inv_warehouses where ifnull(Inv_WH_Type, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_inv_warehouses|Vendor_Name' as type, Vendor_Name as name from mst_inv_warehouses where ifnull(Vendor_Name, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_inv_warehouses|Booking_Type' as type, Booking_Type as name from mst_inv_warehouses where ifnull(Booking_Type, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_inv_warehouses|Fleet_no' as type, Fleet_no as name from mst_inv_warehouses where ifnull(Fleet_no, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_inv_warehouses|Customer' as type, Customer as name from mst_inv_warehouses where ifnull(Customer, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_inv_warehouses|Project' as type, Project as name from mst_inv_warehouses where ifnull(Project, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_inv_warehouses|Area' as type, Area as name from mst_inv_warehouses where ifnull(Area, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_inv_warehouses|Department' as type, Department as name from mst_inv_warehouses where ifnull(Department, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_inv_warehouses|Vehicle_Make' as type, Vehicle_Make as name from mst_inv_warehouses where ifnull(Vehicle_Make, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_inv_warehouses|Vehicle_Model' as type, Vehicle_Model as name from mst_inv_warehouses where ifnull(Vehicle_Model, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_inv_warehouses|Vehicle_Colour' as type, Vehicle_Colour as name from mst_inv_warehouses where ifnull(Vehicle_Colour, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_inv_warehouses|Vehicle_Description' as type, Vehicle_Description as name from mst_inv_warehouses where ifnull(Vehicle_Description, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'mst_inv_warehouses|Vehicle_Type' as type, Vehicle_Type as name from mst_inv_warehouses where ifnull(Vehicle_Type, '') <> '') " +
                                                               " union all " +
                                                               " (select distinct 'et_request|description' as type, description as name from et_request where ifnull(description, '') <> '') " +
                                                               " order by type, name ");

            // Site search: logical sites with their physical site, cut to the first 25 rows in
            // order of physical then logical code. mst_site_owners is joined without selected
            // columns, which lets @0 test owner fields; @0 follows 'where 1 = 1'.
            m_ListGetSubQuery.Add(GetQuerySubType.SearchSiteDetail, " select site_p.id as phy_site_id, site_p.name as phy_site_code, site_l.id as log_site_id, site_l.name as log_site_code, site_p.Region, site_p.Address, site_l.Room_Type, " +
                                                                  " site_p.Site_Category, site_p.Site_Type, site_l.GID, site_l.Floor_Number, site_l.Building_Name " +
                                                                  " from mst_site_logical site_l " +
                                                                  " left outer join mst_site_physical site_p on site_p.id = site_l.Site_P_PK " +
                                                                  " left outer join mst_site_owners on mst_site_owners.id = site_p.Owner_PK " +
                                                                  " where 1 = 1 @0 " +
                                                                  " order by phy_site_code, log_site_code limit 25 ");
        #endregion

        #region Display Master Data

            // Single-record view for simple masters: @0 is the table name written into the text
            // and @1 the id. Returns every column of that row, or nothing for an unknown id.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_CommonMaster, " select * from @0 where id = @1");

            // Returns every mst_req_priority column for id @0, the row
            // SaveUpdate_RequestPriorityMaster writes under the same id marker, including
            // service_impact.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_RequestPriorityMaster, "select * from mst_req_priority where id = @0");

            // Returns the snag priority row for id @0, including SLA_minutes.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_SnagPriorityMaster, "select * from mst_snag_priority where id = @0");

            // Sub-group row for id @0 with the parent group name. The where clause qualifies id
            // with mst_ast_sub_group because both joined tables have an id column.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_AssetSubGroupMaster, "select mst_ast_sub_group.*, mst_ast_group.name as group_name " +
                                                                               " from mst_ast_sub_group " +
                                                                               " left outer join mst_ast_group on mst_ast_group.id = mst_ast_sub_group.group_id " +
                                                                               " where mst_ast_sub_group.id = @0");

            // Returns the department row for id @0, including strict_wo_list.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_DepartmentMaster, "select * from mst_departments where id = @0");


            // Sub-category row for id @0 with the category name resolved; an unknown category_id
            // leaves category_name null.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_RequestSubCategoryMaster, "select sc.*, mst_req_category.name as category_name " +
                                                                                  " from mst_req_description_type sc " +
                                                                                  " left outer join mst_req_category on mst_req_category.id = sc.category_id " +
                                                                                  " where sc.id = @0 ");


            // Returns the sub-department row for id @0, including strict_wo_list.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_SubDepartmentMaster, "select * from mst_sub_departments where id = @0");

            // Company row for id @0 with the country name found through Country_PK.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_CompanyMaster, "select c.*, mst_country.name as country_name " +
                                                                        " from mst_company c " +
                                                                        " left outer join mst_country on mst_country.id = c.Country_PK " +
                                                                        " where c.id = @0");

            // Returns the country row for id @0 with all its columns.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_CountryMaster, "select * from mst_country where id = @0");

            // Notes for document type @0; @1 is a fragment written into the text that narrows to
            // one document, for example ' and vid = 12'. Newest note first.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_DocumentNotes, "select * from et_document_notes where vtype = @0 @1 order by id desc");

            // Tasks of document type @0 with the action name and the approving user's name. @1
            // narrows to the document. Rows come newest id first, unlike
            // PrintDocument_WorkOrderTask, which orders by taskorder.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_DocumentTask, "Select t.*, mst_wo_task_action.name as task_action_name, mst_users.name as approved_by_name " +
                                                                        " from et_document_tasks t " +
                                                                        " left outer join mst_wo_task_action on mst_wo_task_action.id = t.FK_task_action_PK " +
                                                                        " left outer join mst_users on mst_users.id = t.approved_by_id " +
                                                                        " where t.vtype = @0 @1 " +
                                                                        " order by t.id desc ");

            // Stock lines of document type @0 with item type, item name, category and
            // manufacturer, whose ids come back as catId and mfgID beside the names. Category and
            // manufacturer hang off the item master, so a line whose IMM_PK matches no item has
            // all of them null. @1 narrows to the document.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_DocumentSTC, "select stc.*, cat.id as catId, cat.name as catagory,mfg.name as manufacturer , mfg.id as mfgID, mst_inv_type.name as IMM_Type_name, mst_inv_item.name as ItemName,mst_inv_item.IMM_Applicability,mst_inv_item.IMM_Scope " +
                                                                       " from et_document_stc stc " +
                                                                       " left outer join mst_inv_type on mst_inv_type.id = stc.IMM_Type_FK " +
                                                                       " left outer join mst_inv_item on mst_inv_item.id = stc.IMM_PK " +
                                                                       " left outer join mst_inv_manufacturers mfg on mfg.id = mst_inv_item.IMM_Manufacturer_FK " +
                                                                       " left outer join mst_inv_category cat on cat.id = mst_inv_item.IMM_Category_FK " +
                                                                       " where stc.vtype = @0 @1 " +
                                                                       " order by stc.id desc ");

            // Assets attached to documents of type @0 with asset name and manufacturer; the
            // manufacturer is reached through the asset master's Asset_Manufacturer_ID. @1 narrows
            // to the document, newest first.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_DocumentAsset, "select ast.*, mfg.name as manufacturer, mfg.id as mfgID, mst_ast_asset.name as asset_name " +
                                                                        " from et_document_asset ast " +
                                                                        " left outer join mst_ast_asset on mst_ast_asset.id = ast.asset_id " +
                                                                        " left outer join mst_inv_manufacturers mfg on mfg.id = mst_ast_asset.Asset_Manufacturer_ID " +
                                                                        " where ast.vtype = @0 @1 " +
                                                                        " order by ast.id desc ");

            // Users assigned to documents of type @0 with department, sub-department and
            // designation. status is the latest et_users_status row whose Status_date falls on
            // today's year, month and day, so a user with no status today has null. @1 narrows to
            // the document; newest assignment first.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_DocumentUser, " select u.vid, u.user_id, mst_users.name as user_name, u.workunits, mst_users.department_id, mst_departments.name as department_name, " +
                                                                        " mst_users.subdepartment_id, mst_sub_departments.name as sub_department_name, mst_users.designation_id, mst_designations.name as designation_name, " +
                                                                        " mst_users.function, mst_users.mobile_no_1, mst_users.mobile_no_2, mst_users.team, (select Status from et_users_status where PK_User = u.User_id and year(Status_date) = year(now()) and month(Status_date) = month(now()) and day(Status_date) = day(now()) order by Status_date desc limit 1) as status " +
                                                                        " from et_document_users u " +
                                                                        " left outer join mst_users on mst_users.id = u.user_id " +
                                                                        " left outer join mst_departments on mst_departments.id = mst_users.department_id " +
                                                                        " left outer join mst_sub_departments on mst_sub_departments.id = mst_users.subdepartment_id " +
                                                                        " left outer join mst_designations on mst_designations.id = mst_users.designation_id " +
                                                                        " where u.vtype = @0 @1 " +
                                                                        " order by u.id desc ");

            // Reads the Display_DocumentUser text stored above and stores it again under this key,
            // so it must stay after that Add; both keys run the same SQL.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_DocumentUsers, m_ListGetSubQuery[GetQuerySubType.Display_DocumentUser]);

            // Returns the unit of deliverable row for id @0, including UOD_Default_Rate.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_UnitDeliverableMaster, "select * from mst_unit_deliverable where id = @0");

            // Project deliverable for id @0 with project, unit, site and currency names; unlike
            // List_ProjectDeliverables, the site name is resolved here through Site_FK.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_ProjectDeliverablesMaster, " select PD.*, mst_projects.name as project_name, mst_unit_deliverable.name as Unit_Of_Deliverable_Name, mst_site_physical.name as Site_Name, mst_currencies.Name as currencies_Name " +
                                                                                    " From mst_project_deliverables PD " +
                                                                                    " left outer join mst_projects on mst_projects.id = PD.Projects_FK " +
                                                                                    " left outer join mst_unit_deliverable on mst_unit_deliverable.id = PD.Unit_Of_Deliverable_FK " +
                                                                                    " left outer join mst_site_physical on mst_site_physical.id = PD.Site_FK " +
                                                                                    " left outer join mst_currencies on mst_currencies.id = PD.currencies_FK " +
                                                                                    " where PD.id = @0 ");

            // Physical site row for id @0 with owner and country names; the Country column holds
            // the mst_country key.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_SitePhysicalMaster, " select s.*, mst_site_owners.name as Owner_Name, mst_country.name as Country_Name " +
                                                                            " from mst_site_physical s " +
                                                                            " left outer join mst_site_owners on mst_site_owners.id = s.Owner_PK " +
                                                                            " left outer join mst_country on mst_country.id = s.Country " +
                                                                            " where s.id = @0 ");

            // Logical site row for id @0, aliased p, with the physical site name and the candidate
            // status name.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_SiteLogicalMaster, " select p.*, mst_site_physical.name as Site_P_Name, mst_candidate_status.name as candidate_status_name " +
                                                                             " from mst_site_logical p " +
                                                                             " left outer join mst_site_physical on mst_site_physical.id = p.Site_P_PK " +
                                                                             " left outer join mst_candidate_status on mst_candidate_status.id = p.candidate_status_pk " +
                                                                             " where p.id = @0 ");

            // User row for id @0 with names for company, origin, country, project, user group and
            // both proficiencies. mst_proficiency is joined twice under different aliases, so main
            // and alternate proficiency resolve independently.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_UserMaster, "select u.*, mst_company.name as company_name, mst_origins.name as origin_name, main_proficiency.name as main_proficiency_name, alt_proficiency.name as alt_proficiency_name, mst_country.name as country_name, " +
                                                                      " mst_projects.name as project_name, mst_user_group.name as user_group_name " +
                                                                      " from mst_users u " +
                                                                      " left outer join mst_company on mst_company.id = u.company " +
                                                                      " left outer join mst_origins on mst_origins.id = u.origin " +
                                                                      " left outer join mst_proficiency main_proficiency on main_proficiency.id = u.main_proficiency_id " +
                                                                      " left outer join mst_proficiency alt_proficiency on alt_proficiency.id = u.alt_proficiency_id " +
                                                                      " left outer join mst_country on mst_country.id = u.country_fk " +
                                                                      " left outer join mst_projects on mst_projects.id = u.project_pk " +
                                                                      " left outer join mst_user_group on mst_user_group.id = u.user_group_id " +
                                                                      " where u.id = @0 ");

            // Project row for id @0 with business category, company and site owner names.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_ProjectMaster, "select p.*,mst_business_categories.name as business_category_name,mst_company.name as company_name,mst_site_owners.name as site_owner_name " +
                                                                        " from mst_projects p " +
                                                                        " left outer join mst_business_categories on mst_business_categories.id = p.Business_Category_FK " +
                                                                        " left outer join mst_company on mst_company.id = p.Company_FK " +
                                                                        " left outer join mst_site_owners on mst_site_owners.id = p.owner_pk " +
                                                                        " where p.id = @0 ");

            // Asset master for id @0. Group, sub-group and manufacturer names come from the key
            // columns ending in _ID, while the text columns Asset_Group, Asset_SubGroup and
            // Asset_Manufacturer come back unchanged inside a.*.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_AssetMaster, "select a.*, mst_country.name as country_name, mst_ast_types.name as asset_type_name, mst_ast_group.name as Asset_Group_Name, mst_ast_sub_group.name as Asset_SubGroup_Name, mst_inv_manufacturers.name as Asset_Manufacturer_Name " +
                                                                      " from mst_ast_asset a " +
                                                                      " left outer join mst_country on mst_country.id = a.Country_FK " +
                                                                      " left outer join mst_ast_types on mst_ast_types.id = a.Asset__Type_FK " +
                                                                      " left outer join mst_ast_group on mst_ast_group.id = a.Asset_Group_ID " +
                                                                      " left outer join mst_ast_sub_group on mst_ast_sub_group.id = a.Asset_SubGroup_ID " +
                                                                      " left outer join mst_inv_manufacturers on mst_inv_manufacturers.id = a.Asset_Manufacturer_ID " +
                                                                      " where a.id = @0 ");

            // Survey detail for surveys whose vtype is @0, narrowed by @1, with counts shaped like
            // Display_WorkOrder using the EtSurvey number. survey_count is the constant 1, the row
            // being a survey itself. mst_users is joined twice, once for the creator and once as
            // the approver, so user_name and approved_by_name can differ. Newest id first.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_SurveyTransaction, "select s.*, mst_site_logical.name as site_l_name, mst_users.name as user_name, mst_survey.description as survey_template_name, mst_cancellation_reason.name as cancellation_reason_name, mst_completion_code.name as completion_code_name, mst_rejection_reason.name as rejection_reason_name, " +
                                                                            " (select count(*) from et_document_notes where vtype = " + (int)ZENDAFENMenuMaster.EtSurvey + " and vid = s.id) as notes_count, " +
                                                                            " (select count(*) from et_document_attachment where document_type = " + (int)ZENDAFENMenuMaster.EtSurvey + " and document_id = s.id) as attachment_count, " +
                                                                            " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtSurvey + " and vid = s.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Consumable + ") as consumable_count, " +
                                                                            " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtSurvey + " and vid = s.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Part + ") as part_count, " +
                                                                            " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtSurvey + " and vid = s.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Tool + ") as tools_count, " +
                                                                            " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtSurvey + " and vid = s.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Item + ") as item_count, " +
                                                                            " (select count(*) from et_document_asset where vtype = " + (int)ZENDAFENMenuMaster.EtSurvey + " and vid = s.id) as asset_count, " +
                                                                            " (select count(*) from et_document_tasks where vtype = " + (int)ZENDAFENMenuMaster.EtSurvey + " and vid = s.id) as task_count, " +
                                                                            " 1 as survey_count, " +
                                                                            " (select count(*) from et_document_users where vtype = " + (int)ZENDAFENMenuMaster.EtSurvey + " and vid = s.id) as user_count, " +
                                                                            " mst_approved_users.name as approved_by_name " +
                                                                            " from et_survey s " +
                                                                            " left outer join mst_site_logical on mst_site_logical.id = s.site_l_pk " +
                                                                            " left outer join mst_users on mst_users.id = s.user_id " +
                                                                            " left outer join mst_survey on mst_survey.id = s.survey_template_id " +
                                                                            " left outer join mst_cancellation_reason on mst_cancellation_reason.id = s.cancellation_reason_id " +
                                                                            " left outer join mst_completion_code on mst_completion_code.id = s.completion_code_id " +
                                                                            " left outer join mst_rejection_reason on mst_rejection_reason.id = s.rejection_reason_id " +
                                                                            " left outer join mst_users mst_approved_users on mst_approved_users.id = s.approved_by_id " +
                                                                            " where s.vtype = @0 @1 Order by s.id desc");


            // Saved answers for one template on one document: @0 is the document type, @1 the
            // document id and @2 the template id, the same three columns Save_SurveyValues uses as
            // its key.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_SurveyValues, "select * from et_survey_values where document_type = @0 and document_id = @1 and survey_template_id = @2 ");

            // One user document for id @0 with user and document type names, the same column shape
            // as List_UserDocument.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_UserDocument, "select ud.*, mst_users.name as user_name, mst_user_document_types.name as document_type_name " +
                                                                        " from et_user_documents ud " +
                                                                        " left outer join mst_users on mst_users.id = ud.user_pk " +
                                                                        " left outer join mst_user_document_types on mst_user_document_types.id = ud.document_type_pk " +
                                                                        " where ud.id = @0 ");

            // Every row of con_general; Delete_GeneralConfiguration empties this table and
            // Save_GeneralConfiguration inserts one config_type and value per call.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_GeneralConfiguration, "Select * from con_general");

            // Open snags assigned to user @0 through et_document_users with the EtSnag number,
            // excluding the snag Closed and Rejected statuses. status_name is the CASE built from
            // GetEnumCaseQuery over ZENDAFENRequestStatus, with null read as 0. Newest first.
            m_ListGetSubQuery.Add(GetQuerySubType.GetSnagListForUser, "select s.*, mst_users.name as user_name, (Case IFNULL(s.status,0) " + GetEnumCaseQuery(typeof(ZENDAFENRequestStatus)) + " end) as status_name, mst_site_logical.name as site_l_name " +
                                                                      " from et_snag s " +
                                                                      " left outer join mst_users on mst_users.id = s.user_id " +
                                                                      " left outer join mst_site_logical on mst_site_logical.id = s.site_l_id " +
                                                                      " where s.status Not in (" + (int)ZENDAFENSnagStatus.Closed + ", " + (int)ZENDAFENSnagStatus.Rejected + ") and s.id in (select vid from et_document_users where vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and user_id = @0) " +
                                                                      " order by s.id desc ");

            // Full snag detail for id @0 with category, sub-category, priority, rejection and
            // cancellation names and the same per-document counts as Display_WorkOrder, keyed on
            // the EtSnag number. category_pk, sub_category_pk and priority_pk are the columns
            // Update_Snag writes.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_Snag, "select s.*, mst_users.name as user_name, (Case IFNULL(s.status,0) " + GetEnumCaseQuery(typeof(ZENDAFENRequestStatus)) + " end) as status_name, mst_site_logical.name as site_l_name, mst_req_category.name as category_name, mst_req_description_type.name as sub_category_name, " +
                                                               " mst_req_priority.name as priority_name, mst_rejection_reason.name as rejection_reason_name, mst_cancellation_reason.name as cancellation_reason_name, " +
                                                               " (select count(*) from et_document_notes where vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and vid = s.id) as notes_count, " +
                                                               " (select count(*) from et_document_attachment where document_type = " + (int)ZENDAFENMenuMaster.EtSnag + " and document_id = s.id) as attachment_count, " +
                                                               " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and vid = s.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Consumable + ") as consumable_count, " +
                                                               " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and vid = s.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Part + ") as part_count, " +
                                                               " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and vid = s.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Tool + ") as tools_count, " +
                                                               " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and vid = s.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Item + ") as item_count, " +
                                                               " (select count(*) from et_document_asset where vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and vid = s.id) as asset_count, " +
                                                               " (select count(*) from et_document_tasks where vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and vid = s.id) as task_count, " +
                                                               " (select count(*) from et_survey where vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and vid = s.id) as survey_count, " +
                                                               " (select count(*) from et_document_users where vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and vid = s.id) as user_count " +
                                                               " from et_snag s " +
                                                               " left outer join mst_users on mst_users.id = s.user_id " +
                                                               " left outer join mst_site_logical on mst_site_logical.id = s.site_l_id " +
                                                               " left outer join mst_req_category on mst_req_category.id = s.category_pk " +
                                                               " left outer join mst_req_description_type on mst_req_description_type.id = s.sub_category_pk " +
                                                               " left outer join mst_req_priority on mst_req_priority.id = s.priority_pk " +
                                                               " left outer join mst_rejection_reason on mst_rejection_reason.id = s.rejection_reason_id " +
                                                               " left outer join mst_cancellation_reason on mst_cancellation_reason.id = s.cancellation_reason_id " +
                                                               " where s.id = @0 ");


            // Descriptions of the snags attached to one source document: @0 is the document type
            // and @1 its id. Several snags on one document return several rows, and
            // DeleteSnagDescription removes them by the same pair.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_SnagDescription, "select s.description " +
                                                                          " from et_snag s " +
                                                                          " where s.document_type = @0 and s.document_id = @1 ");


            // Asset transaction for id @0 with logical site, asset master, manufacturer, group and
            // sub-group names, the last three looked up through the keys stored on the et_assets
            // row.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_AssetTransaction, " select a.*, mst_site_logical.name as Site_L_name, mst_ast_asset.name as Asset_Master_name, mst_inv_manufacturers.name as manufacturer_name, mst_ast_group.name as group_name, mst_ast_sub_group.name as sub_group_name " +
                                                                          " from et_assets a " +
                                                                          " left outer join mst_site_logical on mst_site_logical.id = a.Site_L_PK " +
                                                                          " left outer join mst_ast_asset on mst_ast_asset.id = a.Asset_Master_FK " +
                                                                          " left outer join mst_inv_manufacturers on mst_inv_manufacturers.id = a.manufacturer_id " +
                                                                          " left outer join mst_ast_group on mst_ast_group.id = a.group_id " +
                                                                          " left outer join mst_ast_sub_group on mst_ast_sub_group.id = a.sub_group_id " +
                                                                          " where a.id = @0 ");


            // Returns the warehouse row for id @0 with all its columns.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_WarehousesMaster, "select * from mst_inv_warehouses " +
                                                                           " where id = @0 ");


            // Inventory item for id @0 with country, type, category and manufacturer names.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_InventoryItemMaster, "select I.*, mst_country.name as country_name,mst_inv_type.name as type_name,mst_inv_category.name as category_name,mst_inv_manufacturers.name as manufacturers_name " +
                                                                             " from mst_inv_item I " +
                                                                             " left outer join mst_country on mst_country.id = I.IMM_Country_FK " +
                                                                             " left outer join mst_inv_type on mst_inv_type.id = I.IMM_Type_FK " +
                                                                             " left outer join mst_inv_category on mst_inv_category.id = I.IMM_Category_FK " +
                                                                             " left outer join mst_inv_manufacturers on mst_inv_manufacturers.id = I.IMM_Manufacturer_FK " +
                                                                             " where I.id = @0 ");


            // Material instance for id @0 with item, owner, warehouse, current status, previous
            // status and work order number. mst_inv_status is joined twice; the from_status alias
            // follows IMI_From_Status_FK, so both status names can appear on one row.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_InventoryItemTransaction, " select i.*, mst_inv_item.name as item_name, mst_site_owners.name as IMI_Owner_name, mst_inv_warehouses.name as IMI_Warehouse_name, mst_inv_status.name as IMI_Status_name, " +
                                                                                   " et_work_order.vno as IMI_WO_no, from_status.name as IMI_From_Status_name " +
                                                                                   " from et_inv_material_instance i " +
                                                                                   " left outer join mst_inv_item on mst_inv_item.id = i.IMM_FK " +
                                                                                   " left outer join mst_site_owners on mst_site_owners.id = i.IMI_Owner_FK " +
                                                                                   " left outer join mst_inv_warehouses on mst_inv_warehouses.id = i.IMI_Warehouse_FK " +
                                                                                   " left outer join mst_inv_status on mst_inv_status.id = i.IMI_Status_FK " +
                                                                                   " left outer join et_work_order on et_work_order.id = i.IMI_WO_FK " +
                                                                                   " left outer join mst_inv_status from_status on from_status.id = i.IMI_From_Status_FK " +
                                                                                   " left outer join mst_inv_activity on mst_inv_activity.id = i.IMI_Activity_FK " +
                                                                                   " where i.id = @0 ");


            // Returns the task master row for id @0 with all its columns.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_WorkOrderTaskMaster, "select w.* " +
                                                                              " from mst_wo_task w " +
                                                                              " where w.id = @0 ");


            // Returns the document type row for id @0, including warning_period.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_UserDocumentTypesMaster, "select * from mst_user_document_types where id = @0");

            // Time-related site record for id @0 with the physical site name.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_SiteTimeRelatedMaster, "select T.*,mst_site_physical.name as Physical_Site_Name " +
                                                                               " from mst_site_info T " +
                                                                               " left outer join  mst_site_physical on mst_site_physical.id = T.Site_PK " +
                                                                               " where T.id = @0 ");


            // Document rule for id @0 with its five referenced names; a null key leaves its name
            // null.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_UserDocumentRuleMaster, "select U.*,mst_departments.name as Department_Name,mst_sub_departments.name as Sub_Department_Name,mst_designations.name as Designation_Name,mst_proficiency.name as Proficiency_Name,mst_user_document_types.name as User_document_type " +
                                                                                " from mst_user_document_rules U " +
                                                                                " left outer join  mst_departments on mst_departments.id = U.department_pk " +
                                                                                " left outer join  mst_sub_departments on mst_sub_departments.id = U.sub_department_pk " +
                                                                                " left outer join  mst_designations on mst_designations.id = U.designation_pk " +
                                                                                " left outer join  mst_proficiency on mst_proficiency.id = U.proficiency_pk " +
                                                                                " left outer join  mst_user_document_types on mst_user_document_types.id = U.user_document_type_pk " +
                                                                                " where U.id = @0 ");


            // Open requests assigned to user @0: the id must appear in et_document_users with the
            // EtRequest number, and the status, null read as 0, must be neither Closed nor
            // Rejected. Columns match List_Request without TimeRemaining, candidate status or
            // assigned names. Newest first.
            m_ListGetSubQuery.Add(GetQuerySubType.GetRequestForUser, " select r.*, mst_site_physical.name as site_p_name, mst_site_logical.name as site_l_name, mst_req_types.name as request_type_name, mst_req_category.name as category_name, mst_req_organization.name as organization_name, " +
                                                                   " mst_req_priority.name as priority_name, mst_req_severity.name as severity_name, mst_site_owners.name as owner_name, (Case IFNULL(r.status_pk,0) " + GetEnumCaseQuery(typeof(ZENDAFENRequestStatus)) + " end) as status_name, mst_projects.name as project_name, mst_req_description_type.name as request_description_type_name, " +
                                                                   " mst_cancellation_reason.name as cancellation_reason_name, mst_completion_code.name as completion_code_name, mst_rejection_reason.name as rejection_reason_name " +
                                                                   " from et_request r " +
                                                                   " left outer join mst_site_physical on mst_site_physical.id = r.site_p_pk " +
                                                                   " left outer join mst_site_logical on mst_site_logical.id = r.site_l_pk " +
                                                                   " left outer join mst_req_types on mst_req_types.id = r.request_type_pk " +
                                                                   " left outer join mst_req_category on mst_req_category.id = r.category_pk " +
                                                                   " left outer join mst_req_organization on mst_req_organization.id = r.organization_pk " +
                                                                   " left outer join mst_req_priority on mst_req_priority.id = r.priority_pk " +
                                                                   " left outer join mst_req_severity on mst_req_severity.id = r.severity_pk " +
                                                                   " left outer join mst_site_owners on mst_site_owners.id = r.owner_pk " +
                                                                   " left outer join mst_projects on mst_projects.id = r.project_pk " +
                                                                   " left outer join mst_req_description_type on mst_req_description_type.id = r.request_description_type_id " +
                                                                   " left outer join mst_cancellation_reason on mst_cancellation_reason.id = r.cancellation_reason_id " +
                                                                   " left outer join mst_completion_code on mst_completion_code.id = r.completion_code_id " +
                                                                   " left outer join mst_rejection_reason on mst_rejection_reason.id = r.rejection_reason_id " +
                                                                   " where r.id in (select vid from et_document_users where vtype = " + (int)ZENDAFENMenuMaster.EtRequest + " and user_id = @0) " +
                                                                   " And ifnull(r.status_pk,0) not in (" + (int)ZENDAFENRequestStatus.Closed + ", " + (int)ZENDAFENRequestStatus.Rejected + ") " +
                                                                   " order by r.id desc " );

            // Full request detail for id @0 with NOC ticket fields prefixed noc_ and per-document
            // counts keyed on the EtRequest number. SaveUpdate_RequestNOCTicketStatus only
            // inserts, so a request with three status rows returns three rows, differing in
            // noc_status_date and noc_status_remark. A request without a ticket has every noc_
            // column null.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_Request, " select r.*, mst_site_physical.name as site_p_name, mst_site_logical.name as site_l_name, mst_req_types.name as request_type_name, mst_req_category.name as category_name, mst_req_organization.name as organization_name, " +
                                                                " mst_req_priority.name as priority_name, mst_req_severity.name as severity_name, mst_site_owners.name as owner_name, (Case IFNULL(r.status_pk,0) " + GetEnumCaseQuery(typeof(ZENDAFENRequestStatus)) + " end) as status_name, mst_projects.name as project_name, mst_req_description_type.name as request_description_type_name, " +
                                                                " mst_cancellation_reason.name as cancellation_reason_name, mst_completion_code.name as completion_code_name, mst_rejection_reason.name as rejection_reason_name, " +
                                                                " t.customer as noc_customer, t.incident_id as noc_incident_id, t.site_id as noc_site_id, t.service as noc_service, t.impacted_configuration_item as noc_impacted_configuration_item, t.tt_status as noc_tt_status, " +
                                                                " t.priority as noc_priority, t.service_impact as noc_service_impact, t.category as noc_category, t.impact as noc_impact, t.description as noc_description, t.incident_start_time as noc_incident_start_time, t.estimated_restoration_time as noc_estimated_restoration_time, t.actual_restoration_time as noc_actual_restoration_time, t.incident_manger as noc_incident_manger, " +
                                                                " ts.status_date as noc_status_date, ts.remark as noc_status_remark, " +
                                                                " (select count(*) from et_document_notes where vtype = " + (int)ZENDAFENMenuMaster.EtRequest + " and vid = r.id) as notes_count, " +
                                                                " (select count(*) from et_document_attachment where document_type = " + (int)ZENDAFENMenuMaster.EtRequest + " and document_id = r.id) as attachment_count, " +
                                                                " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtRequest + " and vid = r.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Consumable + ") as consumable_count, " +
                                                                " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtRequest + " and vid = r.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Part + ") as part_count, " +
                                                                " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtRequest + " and vid = r.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Tool + ") as tools_count, " +
                                                                " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtRequest + " and vid = r.id and IMM_Type_FK = " + (int)ZENDAFENItemType.Item + ") as item_count, " +
                                                                " (select count(*) from et_document_asset where vtype = " + (int)ZENDAFENMenuMaster.EtRequest + " and vid = r.id) as asset_count, " +
                                                                " (select count(*) from et_document_tasks where vtype = " + (int)ZENDAFENMenuMaster.EtRequest + " and vid = r.id) as task_count, " +
                                                                " (select count(*) from et_survey where vtype = " + (int)ZENDAFENMenuMaster.EtRequest + " and vid = r.id) as survey_count, " +
                                                                " (select count(*) from et_document_users where vtype = " + (int)ZENDAFENMenuMaster.EtRequest + " and vid = r.id) as user_count " +
                                                                " from et_request r " +
                                                                " left outer join mst_site_physical on mst_site_physical.id = r.site_p_pk " +
                                                                " left outer join mst_site_logical on mst_site_logical.id = r.site_l_pk " +
                                                                " left outer join mst_req_types on mst_req_types.id = r.request_type_pk " +
                                                                " left outer join mst_req_category on mst_req_category.id = r.category_pk " +
                                                                " left outer join mst_req_organization on mst_req_organization.id = r.organization_pk " +
                                                                " left outer join mst_req_priority on mst_req_priority.id = r.priority_pk " +
                                                                " left outer join mst_req_severity on mst_req_severity.id = r.severity_pk " +
                                                                " left outer join mst_site_owners on mst_site_owners.id = r.owner_pk " +
                                                                " left outer join mst_projects on mst_projects.id = r.project_pk " +
                                                                " left outer join mst_req_description_type on mst_req_description_type.id = r.request_description_type_id " +
                                                                " left outer join mst_cancellation_reason on mst_cancellation_reason.id = r.cancellation_reason_id " +
                                                                " left outer join mst_completion_code on mst_completion_code.id = r.completion_code_id " +
                                                                " left outer join mst_rejection_reason on mst_rejection_reason.id = r.rejection_reason_id " +
                                                                " left outer join et_request_noc_ticket t on t.request_id = r.id " +
                                                                " left outer join et_request_noc_ticket_status ts on ts.request_id = r.id " +
                                                                " where r.id = @0 ");


            // UDF definitions for master type @0 in sequence order; Delete_UDF_Configuration and
            // Save_UDF_Configuration rewrite this set per master type.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_UDF_Configuration, "Select * from con_udf where master_type = @0 order by sequence");
            // Returns the survey template for id @0, including json_data.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_Survey_Configuration, "Select * from mst_survey where id = @0");
            // Returns the et_udf row for master type @0 and record @1, the key SaveUDF writes; no
            // row means no values were saved.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_UDF, "select * from et_udf where master_type = @0 and master_id = @1");


            // Current status for user @0: shift and assistance flags, today's vehicle and today's
            // status. Each subquery picks the newest row whose updated_at falls on today's date,
            // so with only older records the columns come back null. The vehicle name comes from
            // mst_inv_warehouses under the alias mst_vehicle. status_name is the GetEnumCaseQuery
            // CASE over ZENDAFENUserStatus, null read as 0.
            m_ListGetSubQuery.Add(GetQuerySubType.DisplayUserStatus, " select u.active_on_shift, u.assistance_required, mst_vehicle.id as vehicle_id, mst_vehicle.name as vehicle_no, user_st.Status_id, (Case IFNULL(user_st.Status_id,0) " + GetEnumCaseQuery(typeof(ZENDAFENUserStatus)) + " end) as status_name " +
                                                                     " , user_st.updated_at " +
                                                                     " from mst_users u " +
                                                                     " left outer join et_vehicles_history v on v.id = (select id from et_vehicles_history where User_PK = u.id and year(updated_at) = year(now()) and month(updated_at) = month(now()) and day(updated_at) = day(now()) Order by updated_at desc limit 1) " +
                                                                     " left outer join mst_inv_warehouses mst_vehicle on mst_vehicle.id = v.Vehicle_PK  " +
                                                                     " left outer join et_users_status user_st on user_st.id = (select id from et_users_status where PK_User = u.id and year(updated_at) = year(now()) and month(updated_at) = month(now()) and day(updated_at) = day(now()) Order by updated_at desc limit 1) " +
                                                                     " where u.id = @0; ");

            // Returns the object_type values granted to user group @0; SaveUpdate_UserGroupRights
            // inserts them and DeleteUserGroupRights clears the group.
            m_ListGetSubQuery.Add(GetQuerySubType.Display_UserGroupRights, "select object_type from con_user_group_rights where user_group_id = @0");

            // Printable work order header for the ids in @0. Inside in (...), a list such as '4,9'
            // has to be written into the text, since one bound value matches one id. An id with no
            // row is simply absent, and no order is set.
            m_ListGetSubQuery.Add(GetQuerySubType.PrintDocument_WorkOrder, "select wo.*, et_request.description as Request_Name, mst_company.name as Company_Name, mst_departments.name as Department_Name, mst_sub_departments.name as Sub_Department_Name, " +
                                                                    " mst_site_physical.name as Site_Name, mst_site_physical.Region, mst_site_physical.Area, mst_site_physical.Address, mst_site_logical.name as Site_L_Name, mst_projects.name as Project_Name, mst_project_deliverables.name as PD_Name, mst_business_categories.name as Business_Category_Name, (Case IFNULL(wo.wo_status_pk,0) " + GetEnumCaseQuery(typeof(ZENDAFENWorkOrderStatus)) + " end) as workorder_status_name, " +
                                                                    " mst_site_logical.ETC_Site_ID, mst_site_logical.Floor_Number, mst_site_logical.Room_Type, mst_site_logical.Building_Name, mst_wo_category.name as wo_category_name " +
                                                                    " from et_work_order wo " +
                                                                    " left outer join et_request on et_request.id = wo.Request_PK " +
                                                                    " left outer join mst_company on mst_company.id = wo.Company_PK " +
                                                                    " left outer join mst_departments on mst_departments.id = wo.Department_PK " +
                                                                    " left outer join mst_sub_departments on mst_sub_departments.id = wo.Sub_Department_PK " +
                                                                    " left outer join mst_site_physical on mst_site_physical.id = wo.Site_PK " +
                                                                    " left outer join mst_site_logical on mst_site_logical.id = wo.Site_L_PK " +
                                                                    " left outer join mst_projects on mst_projects.id = wo.Project_PK " +
                                                                    " left outer join mst_project_deliverables on mst_project_deliverables.id = wo.PD_PK " +
                                                                    " left outer join mst_business_categories on mst_business_categories.id = wo.Business_Category_PK " +
                                                                    " left outer join mst_wo_category on mst_wo_category.id = wo.wo_category_pk " +
                                                                    " where wo.id in (@0) ");

            // Notes of the work orders in @0 with vtype EtWorkOrder, oldest updated_at first, so
            // printed notes read in time order.
            m_ListGetSubQuery.Add(GetQuerySubType.PrintDocument_WorkOrderNotes, "select * from et_document_notes where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid in (@0) order by updated_at");

            // Tasks of the listed work orders in taskorder order. With several work orders in @0
            // their tasks interleave by taskorder, so vid is needed to group them.
            m_ListGetSubQuery.Add(GetQuerySubType.PrintDocument_WorkOrderTask, "Select t.*, mst_wo_task_action.name as task_action_name " +
                                                                              " from et_document_tasks t " +
                                                                              " left outer join mst_wo_task_action on mst_wo_task_action.id = t.FK_task_action_PK " +
                                                                              " where t.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and t.vid in (@0) " +
                                                                              " order by t.taskorder ");

            // Stock lines of the listed work orders with the item type name; no order is set.
            m_ListGetSubQuery.Add(GetQuerySubType.PrintDocument_WorkOrderSTC, "select stc.*, mst_inv_type.name as IMM_Type_name " +
                                                                             " from et_document_stc stc " +
                                                                             " left outer join mst_inv_type on mst_inv_type.id = stc.IMM_Type_FK " +
                                                                             " where stc.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and stc.vid in (@0) ");

            // Assigned users of the listed work orders, with user_id returned as User_PK, plus
            // department, sub-department and designation names; unlike Display_DocumentUser there
            // is no status column.
            m_ListGetSubQuery.Add(GetQuerySubType.PrintDocument_WorkOrderUser, " select u.user_id as User_PK, mst_users.name as user_name, u.workunits, mst_users.department_id, mst_departments.name as department_name, " +
                                                                                   " mst_users.subdepartment_id, mst_sub_departments.name as sub_department_name, mst_users.designation_id, mst_designations.name as designation_name, " +
                                                                                   " mst_users.function, mst_users.mobile_no_1, mst_users.mobile_no_2, mst_users.team " +
                                                                                   " from et_document_users u " +
                                                                                   " left outer join mst_users on mst_users.id = u.user_id " +
                                                                                   " left outer join mst_departments on mst_departments.id = mst_users.department_id " +
                                                                                   " left outer join mst_sub_departments on mst_sub_departments.id = mst_users.subdepartment_id " +
                                                                                   " left outer join mst_designations on mst_designations.id = mst_users.designation_id " +
                                                                                   " where u.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and u.vid in (@0) ");

            // Printable request header for the ids in @0 with names for sites, type, category,
            // sub-category, organization, priority, severity, owner and project, and the
            // GetEnumCaseQuery status label over ZENDAFENRequestStatus, null read as 0.
            m_ListGetSubQuery.Add(GetQuerySubType.PrintDocument_Request, "select r.*, mst_site_physical.name as Site_Name, mst_site_physical.Region, mst_site_physical.Area, mst_site_physical.Address, mst_site_logical.name as Site_L_Name, " +
                                                                    " mst_req_types.name as request_type_name, mst_req_category.name as category_name, mst_req_description_type.name as sub_category_name, mst_req_organization.name as organization_name, " +
                                                                    " mst_req_priority.name as priority_name, mst_req_severity.name as severity_name, mst_site_owners.name as owner_name, mst_projects.name as Project_Name, (Case IFNULL(r.status_pk,0) " + GetEnumCaseQuery(typeof(ZENDAFENRequestStatus)) + " end) as request_status_name " +
                                                                    " from et_request r " +
                                                                    " left outer join mst_site_physical on mst_site_physical.id = r.site_p_pk " +
                                                                    " left outer join mst_site_logical on mst_site_logical.id = r.site_l_pk " +
                                                                    " left outer join mst_req_types on mst_req_types.id = r.request_type_pk " +
                                                                    " left outer join mst_req_category on mst_req_category.id = r.category_pk " +
                                                                    " left outer join mst_req_description_type on mst_req_description_type.id = r.request_description_type_id " +
                                                                    " left outer join mst_req_organization on mst_req_organization.id = r.organization_pk " +
                                                                    " left outer join mst_req_priority on mst_req_priority.id = r.priority_pk " +
                                                                    " left outer join mst_req_severity on mst_req_severity.id = r.severity_pk " +
                                                                    " left outer join mst_site_owners on mst_site_owners.id = r.owner_pk " +
                                                                    " left outer join mst_projects on mst_projects.id = r.project_pk " +
                                                                    " where r.id in (@0) ");

    #endregion

    #region Report

            // User status report. The latest et_users_status row is chosen by updated_at here, not
            // Status_date as in GetUserSelectionList, and the vehicle is the newest
            // et_vehicles_history row of any day. open_work_order counts assignments whose work
            // order status, null read as 0, is not Closed or Rejected. Both flags are shown as
            // 'Yes' only for 1, and @0 narrows after 'where 1 = 1'.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_UserStatus, " select (case when ifnull(u.active_on_shift, 0) = 1 then 'Yes' else 'No' end) as active_on_shift, (case when ifnull(u.assistance_required, 0) = 1 then 'Yes' else 'No' end) as assistance_required, u.name, " +
                                                                  " (select count(*) from et_document_users left outer join et_work_order on et_work_order.id = et_document_users.vid where et_document_users.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and et_document_users.user_id = u.id and ifnull(et_work_order.wo_status_pk, 0) not in (" + (int)ZENDAFENWorkOrderStatus.Closed + ", " + (int)ZENDAFENWorkOrderStatus.Rejected + ")) as open_work_order, " +
                                                                  " mst_departments.name as department_name, mst_sub_departments.name as sub_department_name, mst_designations.name as designation_name, u.mobile_no_1, u.mobile_no_2, u.team, u.fenlavio_email, " +
                                                                  " mst_vehicle.name as vehicle, u.function, main_proficiency.name as main_proficiency_name, alt_proficiency.name as alt_proficiency_name, ust.Longitude, ust.Latitude, ust.Status, ust.Status_date " +
                                                                  " from mst_users u " +
                                                                  " left outer join et_users_status ust on ust.id = (select id from et_users_status where PK_User = u.id order by updated_at desc limit 1) " +
                                                                  " left outer join mst_departments on mst_departments.id = u.department_id " +
                                                                  " left outer join mst_sub_departments on mst_sub_departments.id = u.subdepartment_id " +
                                                                  " left outer join mst_designations on mst_designations.id = u.designation_id " +
                                                                  " left outer join et_vehicles_history v on v.id = (select id from et_vehicles_history where User_PK = u.id order by updated_at desc limit 1) " +
                                                                  " left outer join mst_inv_warehouses mst_vehicle on mst_vehicle.id = v.Vehicle_PK " +
                                                                  " left outer join mst_proficiency main_proficiency on main_proficiency.id = u.main_proficiency_id " +
                                                                  " left outer join mst_proficiency alt_proficiency on alt_proficiency.id = u.alt_proficiency_id " +
                                                                  " where 1 = 1 @0 " +
                                                                  " order by u.name, u.id ");

            // Status history between @0 and @1 inclusive, one row per status entry. The filter on
            // ust.Status_date drops users with no entry in the window, so the outer join behaves
            // as an inner one. @2 follows the date range and must begin with ' and' when used. The
            // vehicle column shows the user's newest vehicle, not the vehicle held at each entry's
            // time.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_UserStatusLog, " select u.name, mst_departments.name as department_name, mst_sub_departments.name as sub_department_name, ust.Status, ust.Status_date, ust.Longitude, ust.Latitude, " +
                                                                   " mst_vehicle.name as vehicle " +
                                                                   " from mst_users u " +
                                                                   " left outer join et_users_status ust on ust.PK_User = u.id " +
                                                                   " left outer join mst_departments on mst_departments.id = u.department_id " +
                                                                   " left outer join mst_sub_departments on mst_sub_departments.id = u.subdepartment_id " +
                                                                   " left outer join et_vehicles_history v on v.id = (select id from et_vehicles_history where User_PK = u.id order by updated_at desc limit 1) " +
                                                                   " left outer join mst_inv_warehouses mst_vehicle on mst_vehicle.id = v.Vehicle_PK " +
                                                                   " where ust.Status_date >= @0 and ust.Status_date <= @1 @2 " +
                                                                   " order by u.name, u.id, ust.Status_date ");

            // Work order register. @3 is a column name written after 'w.', for example
            // Date_Created, which turns the filter into w.Date_Created not null and between @1 and
            // @2 inclusive; rows with a null there drop out. @0 comes before that filter and must
            // be empty or start with ' and'. w.status is the stored text, not the CASE label.
            // open_task counts tasks whose completed is 0 or null.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_WorkOrderRegister, "select w.vno, w.tag, mst_site_owners.name as owner_name, mst_site_logical.name as site_code, w.status, mst_wo_category.name as wo_category, mst_departments.name as department_name, mst_sub_departments.name as sub_department_name, " +
                                                                       " mst_projects.name as project_name, w.description, w.Date_Created, w.Date_Scheduled, w.Date_Due, w.Date_Started, w.Date_Closed, mst_created_by.name as created_by_user, " +
                                                                       " (select count(*) from et_document_users where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = w.id) as no_of_user, " +
                                                                       " (select group_concat(mst_users.name) from et_document_users left outer join mst_users on mst_users.id = et_document_users.user_id where et_document_users.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and et_document_users.vid = w.id) as assigned_users, " +
                                                                       " (select count(*) from et_document_tasks where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = w.id) as total_task, " +
                                                                       " (select count(*) from et_document_tasks where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = w.id and ifnull(completed,0) = 0) as open_task, " +
                                                                       " (select count(*) from et_document_attachment where document_id = w.id and document_type = " + (int)ZENDAFENMenuMaster.EtWorkOrder + ") as attachments, " +
                                                                       " (select count(*) from et_document_notes where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = w.id) as notes, " +
                                                                       " (select count(*) from et_document_stc where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = w.id) as inventory_nos " +
                                                                       " from et_work_order w " +
                                                                       " left outer join mst_site_physical on mst_site_physical.id = w.Site_PK " +
                                                                       " left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK " +
                                                                       " left outer join mst_site_logical on mst_site_logical.id = w.Site_L_PK " +
                                                                       " left outer join mst_wo_category on mst_wo_category.id = w.wo_category_pk " +
                                                                       " left outer join mst_departments on mst_departments.id = w.Department_PK " +
                                                                       " left outer join mst_sub_departments on mst_sub_departments.id = w.Sub_Department_PK " +
                                                                       " left outer join mst_projects on mst_projects.id = w.Project_PK " +
                                                                       " left outer join mst_users mst_created_by on mst_created_by.id = w.created_by_user_pk " +
                                                                       " where w.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " @0 " +
                                                                       " and w.@3 is not null and w.@3 >= @1 and w.@3 <= @2 " +
                                                                       " order by w.vno ");

            // Pending documents. Each user is paired with every rule whose department and
            // designation both match, null read as 0 on both sides. Per pairing, the newest
            // document of that type by highest id is taken, and the user is listed when there is
            // none or its date_expiry is at or before now(). A user in department 3, designation
            // 5, under a rule for 3 and 5, is listed if the latest such document expired yesterday
            // or was never filed, and not if its expiry is null.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_UserPendingDocument, " select u.name, u.id, u.mobile_no_1, u.fenlavio_email, mst_departments.name as department, mst_sub_departments.name as sub_department, mst_designations.name as designation, " +
                                                                         " mst_user_document_types.name as document_type, doc.date_expiry " +
                                                                         " from mst_users u " +
                                                                         " left outer join mst_departments on mst_departments.id = u.department_id " +
                                                                         " left outer join mst_sub_departments on mst_sub_departments.id = u.subdepartment_id " +
                                                                         " left outer join mst_designations on mst_designations.id = u.designation_id " +
                                                                         " left outer join mst_user_document_rules r on (ifnull(r.department_pk, 0) = ifnull(u.department_id, 0) and ifnull(r.designation_pk, 0) = ifnull(u.designation_id, 0)) " +
                                                                         " left outer join mst_user_document_types on mst_user_document_types.id = r.user_document_type_pk " +
                                                                         " left outer join et_user_documents doc on doc.id = (select max(id) from et_user_documents where user_pk = u.id and document_type_pk = r.user_document_type_pk) " +
                                                                         " where mst_user_document_types.id is not null " +
                                                                         " And (doc.id is null OR (doc.date_expiry is not null and doc.date_expiry <= now()) ) " +
                                                                         " @0 " +
                                                                         " order by name, id ");

            // Physical site register: the List_SitePhysical columns without the id.
            // mst_site_categories is joined on the category name and none of its columns are
            // selected; a name matching two category rows would list the site twice.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_PhysicalSiteRegister, "Select mst_site_owners.name as Owner_name, s.Site_Category, s.Site_Type, s.name, s.Latitude, s.Longitude, mst_country.name as country_name, s.Region, " +
                                                                         " s.Area, s.Address, s.Road_access, s.Access_Procedure, s.Notes, s.site_p_created_by_user, (case when ifnull(s.inactive,0) = 0 then 'Yes' else 'No' end) as Active, s.updated_at " +
                                                                         " from mst_site_physical s " +
                                                                         " left outer join mst_site_owners on mst_site_owners.id = s.Owner_PK " +
                                                                         " left outer join mst_country on mst_country.id = s.Country " +
                                                                         " left outer join mst_site_categories on mst_site_categories.name = s.Site_Category " +
                                                                         " where 1=1 @0 " +
                                                                         " order by s.name ");

            // Logical site register with physical site, owner and country columns, several renamed
            // with p_ prefixes so they do not collide with logical columns of the same name.
            // Country comes from the physical site, and @0 narrows after 'where 1=1'.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_LogicalSiteRegister, "Select s.id, s.Gen2,s.Gen3,s.LTE, s.L_latitude,s.L_longitude,s.GID,s.DPAS_Code,s.Sub_Area,s.L_Address,s.L_Road_Access,s.PAT_Date,s.Building_Name,s.Floor_Number,s.Room_Type,s.Site_Boundary,s.Shared,s.ETC_Site_ID,s.L_Access_Procedure,s.Site_Priority,s.Entry_Key,s.EKMS,s.HONEYWELL,s.MANUAL_KEY,s.ACCESS_CARD,s.PRIORITY,s.Cabinet_Location,s.Power_Source,s.Account_Number,s.Meter_Number,s.Counter,s.Room_Maintenance_Scope,s.RFS_Date,s.GPON_Migration_Date,s.GPON_Migration_Planned,s.PERMIT,s.SECURITY,s.ROOM_DIMENSION,s.RAISED_FLOOR,s.STANDBY_OULET,s.CONTACT_DETAILS,s.PROJECT_TYPE,s.REMARKS_CANCELLED_SITES,s.Store_Manager,s.Mobile_Number,s.Email,s.Store_Timing,s.FM_Company_Name,s.FM_Company_Contact,s.Security_Number_Email,s.Remarks,s.ring_number,s.moc_id,s.owner_access_ring_id,s.candidate_code, " +
                                                                        " mst_candidate_status.name as candidate_status_name,s.L_Site_Type,s.site_l_created_by_user, (case when ifnull(s.inactive,0) = 0 then 'Yes' else 'No' end) as Active, " +
                                                                        " p.name as Site_P_name, mst_site_owners.name as owner_name, p.Site_Category, p.Site_Type, p.name as p_site_code, p.Latitude as p_latitude, p.Longitude as p_Longitude, mst_country.name as country_name, p.Region, p.Area, p.Address, p.Road_access, p.Access_Procedure, p.Notes as p_notes, p.site_p_created_by_user " +
                                                                        " from mst_site_logical s " +
                                                                        " left outer join mst_site_physical p on p.id = s.Site_P_PK " +
                                                                        " left outer join mst_candidate_status on mst_candidate_status.id = s.candidate_status_pk " +
                                                                        " left outer join mst_site_owners on mst_site_owners.id = p.Owner_PK " +
                                                                        " left outer join mst_site_categories on mst_site_categories.name = p.Site_Category " +
                                                                        " left outer join mst_country on mst_country.id = p.Country " +
                                                                        " where 1=1 @0 " +
                                                                        " order by s.name ");

            // Time-related site register with owner and category tables joined through the
            // physical site; neither adds columns, and a category name matching two rows repeats
            // the record.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_SiteTimeRelatedRegister, "Select s.id, mst_site_physical.name as Site_p_name, s.name, s.Site_PK as physical_site_id, s.expirydate, s.fileattachment, (case when ifnull(s.inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                             " from mst_site_info s " +
                                                                             " left outer join mst_site_physical on mst_site_physical.id = s.Site_PK " +
                                                                             " left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK " +
                                                                             " left outer join mst_site_categories on mst_site_categories.name = mst_site_physical.Site_Category " +
                                                                             " where 1=1 @0 " +
                                                                             " order by s.name ");

            // Request register. TimeRemaining is 0 when date_logged is null or date_logged plus
            // sla minutes has passed, otherwise the whole minutes from now to that deadline:
            // logged at 10:00 with sla 120, at 11:30 it is 30. @3 is a column name written after
            // 'r.' and bounded by @1 and @2 inclusive, rows with a null there dropping out; @0
            // precedes that filter.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_RequestRegister, " select r.*, mst_site_physical.name as site_p_name, mst_site_logical.name as site_l_name, mst_req_types.name as request_type_name, mst_req_category.name as category_name, mst_req_organization.name as organization_name, " +
                                                                     " mst_req_priority.name as priority_name, mst_req_severity.name as severity_name, mst_site_owners.name as owner_name, (Case IFNULL(r.status_pk,0) " + GetEnumCaseQuery(typeof(ZENDAFENRequestStatus)) + " end) as status_name, mst_projects.name as project_name, mst_candidate_status.name as candidate_status_name, mst_req_description_type.name as request_description_type_name, " +
                                                                     " (case when r.date_logged is null or date_add(r.date_logged, interval r.sla minute) < now() then 0 else timestampdiff(minute, now(), date_add(r.date_logged, interval r.sla minute)) end) as TimeRemaining " +
                                                                     " from et_request r " +
                                                                     " left outer join mst_site_physical on mst_site_physical.id = r.site_p_pk " +
                                                                     " left outer join mst_site_logical on mst_site_logical.id = r.site_l_pk " +
                                                                     " left outer join mst_req_types on mst_req_types.id = r.request_type_pk " +
                                                                     " left outer join mst_req_category on mst_req_category.id = r.category_pk " +
                                                                     " left outer join mst_req_organization on mst_req_organization.id = r.organization_pk " +
                                                                     " left outer join mst_req_priority on mst_req_priority.id = r.priority_pk " +
                                                                     " left outer join mst_req_severity on mst_req_severity.id = r.severity_pk " +
                                                                     " left outer join mst_site_owners on mst_site_owners.id = r.owner_pk " +
                                                                     " left outer join mst_projects on mst_projects.id = r.project_pk " +
                                                                     " left outer join mst_candidate_status on mst_candidate_status.id = mst_site_logical.candidate_status_pk " +
                                                                     " left outer join mst_req_description_type on mst_req_description_type.id = r.request_description_type_id " +
                                                                     " where 1=1 @0 " +
                                                                     " and r.@3 is not null and r.@3 >= @1 and r.@3 <= @2 " +
                                                                     " order by r.id desc ");


            // Snag register: the List_Snag columns without the ids, limited to snags whose
            // updated_at lies between @1 and @2 inclusive. The literal 7 again maps to 'Closed'.
            // @0 sits before the date filter and must be empty or start with ' and'.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_SnagRegister, "select s.document_type_name, s.vno, s.description, (case when s.status = 7 then 'Closed' else 'Open' end) as status, mst_users.name as user_name, " +
                                                                    " (select group_concat(mst_users.name) from et_document_users left outer join mst_users on mst_users.id = et_document_users.user_id where et_document_users.vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and et_document_users.vid = s.id) as assigned_to, " +
                                                                    " s.assigned_date, s.closed_date, mst_site_logical.name as site_l_name, s.site_l_id " +
                                                                    " from et_snag s " +
                                                                    " left outer join mst_users on mst_users.id = s.user_id " +
                                                                    " left outer join mst_site_logical on mst_site_logical.id = s.site_l_id " +
                                                                    " where 1=1 @0 " +
                                                                    " and s.updated_at >= @1 and s.updated_at <= @2 ");


            // Material instance register limited by updated_at between @0 and @1 inclusive; @2
            // follows and must be empty or begin with ' and'. Columns match List_MaterialInstance
            // without the id.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_InventoryTransactionRegister, " select mst_inv_item.name as description, mst_inv_manufacturers.name as manufacturer, mst_inv_item.IMM_Model_Number, mst_inv_item.IMM_Part_Number, " +
                                                                                  " mst_inv_type.name as inv_type_name, mst_inv_status.name as inv_status_name, i.IMI__Supplier, mst_inv_warehouses.name as warehouse_name, i.IMI_Pick_Location, " +
                                                                                  " i.IMI_Serial_No, i.IMI_Measure_Quantity, et_work_order.vno as workorder_no " +
                                                                                  " from et_inv_material_instance i " +
                                                                                  " left outer join mst_inv_item on mst_inv_item.id = i.IMM_FK " +
                                                                                  " left outer join mst_inv_manufacturers on mst_inv_manufacturers.id = mst_inv_item.IMM_Manufacturer_FK " +
                                                                                  " left outer join mst_inv_type on mst_inv_type.id = mst_inv_item.IMM_Type_FK " +
                                                                                  " left outer join mst_inv_status on mst_inv_status.id = i.IMI_Status_FK " +
                                                                                  " left outer join mst_inv_warehouses on mst_inv_warehouses.id = i.IMI_Warehouse_FK " +
                                                                                  " left outer join et_work_order on et_work_order.id = i.IMI_WO_FK " +
                                                                                  " where i.updated_at >= @0 and i.updated_at <= @1 @2 ");


            // Asset register for assets whose updated_at lies between @0 and @1. The range is on
            // et_assets, so an edit that changes only the et_udf row does not bring an asset into
            // the window. @2 adds conditions.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_AssetTransactionRegister, " select a.id, a.Site_L_PK, mst_site_logical.name as Site_L_code, mst_site_owners.name as owner_name, mst_site_physical.name as site_p_code, " +
                                                                               " mst_ast_asset.name as asset_name, mst_ast_types.name as asset_type, mst_ast_asset.Asset_Manufacturer, mst_ast_asset.Asset_Supplier, mst_ast_asset.Asset_Model_Number, " +
                                                                               " mst_ast_asset.Asset_Part_Number, mst_ast_asset.Asset_Group, mst_ast_asset.Asset_SubGroup, a.Serial_Number, a.Label, a.Assets_Quantity, et_udf.udf_value_1, et_udf.udf_value_2, " +
                                                                               " et_udf.udf_value_3, et_udf.udf_value_4, et_udf.udf_value_5, et_udf.udf_value_6, et_udf.udf_value_7, et_udf.udf_value_8, et_udf.udf_value_9, et_udf.udf_value_10 " +
                                                                               " from et_assets a " +
                                                                               " left outer join mst_site_logical on mst_site_logical.id = a.Site_L_PK " +
                                                                               " left outer join mst_site_physical on mst_site_physical.id = mst_site_logical.Site_P_PK " +
                                                                               " left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK " +
                                                                               " left outer join mst_ast_asset on mst_ast_asset.id = a.Asset_Master_FK " +
                                                                               " left outer join mst_ast_types on mst_ast_types.id = mst_ast_asset.Asset__Type_FK " +
                                                                               " left outer join et_udf on(et_udf.master_id = a.id and et_udf.master_type = " + (int)ZENDAFENMenuMaster.EtAsset + ") " +
                                                                               " where a.updated_at >= @0 and a.updated_at <= @1 @2 ");

            // User document submissions, one row per et_user_documents row with user, department,
            // sub-department, designation and document type. Rows are ordered by the alias user,
            // which holds the user's name.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_UserDocumentSubmissionRegister, " select u.name as user, u.mobile_no_1, u.fenlavio_email, mst_departments.name as department, mst_sub_departments.name as sub_department, mst_designations.name as designation, " +
                                                                                    " mst_user_document_types.name as document_type, doc.date_expiry, doc.date_issued, doc.issuing_authority, doc.attachment " +
                                                                                    " from et_user_documents doc " +
                                                                                    " left outer join mst_users u on u.id = doc.user_pk " +
                                                                                    " left outer join mst_departments on mst_departments.id = u.department_id " +
                                                                                    " left outer join mst_sub_departments on mst_sub_departments.id = u.subdepartment_id " +
                                                                                    " left outer join mst_designations on mst_designations.id = u.designation_id " +
                                                                                    " left outer join mst_user_document_types on mst_user_document_types.id = doc.document_type_pk " +
                                                                                    " where 1 = 1 @0 " +
                                                                                    " order by user ");

            // Survey register over saved answers. A row belongs to a work order or a survey
            // transaction by document_type, and the logical site comes from whichever applies. @3
            // is a survey column and @5 a work order column; ifnull takes the survey value when it
            // is not null, else the work order value, which must lie between @1 and @2. @4 is
            // written just before owner_name, so a non-empty @4 must end with a comma.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_SurveyRegister, " select (case sv.document_type when " + (int)ZENDAFENMenuMaster.EtWorkOrder + " then 'Work Order' when " + (int)ZENDAFENMenuMaster.EtSurvey + " then 'Survey Transaction' else 'Others' end) as document_type, " +
                                                                    " (case sv.document_type when " + (int)ZENDAFENMenuMaster.EtWorkOrder + " then wo.vno when " + (int)ZENDAFENMenuMaster.EtSurvey + " then survey.id else 0 end) as document_no, mst_site_logical.id as logical_site_code, mst_site_physical.id as physical_site_id, mst_site_physical.name as physical_site_code, " +
                                                                    " @4 mst_site_owners.name as owner_name " +
                                                                    " from et_survey_values sv " +
                                                                    " left outer join et_work_order wo on (wo.id = sv.document_id and sv.document_type = " + (int)ZENDAFENMenuMaster.EtWorkOrder + ") " +
                                                                    " left outer join et_survey survey on (survey.id = sv.document_id and sv.document_type = " + (int)ZENDAFENMenuMaster.EtSurvey + ") " +
                                                                    " left outer join mst_site_logical on mst_site_logical.id = (case sv.document_type when " + (int)ZENDAFENMenuMaster.EtWorkOrder + " then wo.Site_L_PK when " + (int)ZENDAFENMenuMaster.EtSurvey + " then survey.site_l_pk else 0 end) " +
                                                                    " left outer join mst_site_physical on mst_site_physical.id = mst_site_logical.Site_P_PK " +
                                                                    " left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK " +
                                                                    " where 1 = 1 @0 " +
                                                                    " and ifnull(survey.@3, wo.@5) is not null and ifnull(survey.@3, wo.@5) >= @1 and ifnull(survey.@3, wo.@5) <= @2 ");

    #endregion

    #region DashboardWidget
        // Requests logged between @0 and @1, counted per sub-category name. Requests without a
        // sub-category, or whose id matches none, fall into one group with a null name. @2 adds
        // conditions after the range.
        m_ListGetSubQuery.Add(GetQuerySubType.Rpt_DashboardWidget_Request_PrioritySubCategoryBasedCount, " select subcat.name as sub_category_name, count(*) as cnt " +
                                                                                                         " from et_request r " +
                                                                                                         " left outer join mst_req_description_type subcat on subcat.id = r.request_description_type_id " +
                                                                                                         " where r.date_logged >= @0 and r.date_logged <= @1 @2 " +
                                                                                                         " group by subcat.name ");


            // Weekly request volume and SLA rate. week_no is whole weeks from @0 to date_logged:
            // with @0 on a Monday, a request logged ten days later is week 1. sla_acheived is the
            // share with completion_minute at most sla, times 100, so 3 of 4 gives 75. A row with
            // a null completion_minute or sla counts in count(*) but not as achieved.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_DashboardWidget_Request_WeeklyCountWithSLA, " select timestampdiff(week, @0, r.date_logged) week_no, count(*) as cnt, " +
                                                                                                   " (sum(case when r.completion_minute <= r.sla then 1 else 0 end) / count(*)) * 100 as sla_acheived " +
                                                                                                   " from et_request r " +
                                                                                                   " where r.date_logged >= @0 and r.date_logged <= @1 @2 " +
                                                                                                   " group by timestampdiff(week, @0, r.date_logged) " +
                                                                                                   " having count(*) > 0 ");

            // Per category, requests with service_impact 1 count as cntAffecting and those with 0
            // or null as cntNonAffecting; any other value counts in neither. A category with 5
            // affecting and 2 non-affecting requests gives 5 and 2. Rows are limited to
            // date_logged between @0 and @1, and @2 adds conditions.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_DashboardWidget_Request_PriorityCategoryBasedSerNonSerCount, " select mst_req_category.name as category_name, " +
                                                                                                                  " sum(case when ifnull(r.service_impact, 0) = 1 then 1 else 0 end) as cntAffecting, " +
                                                                                                                  " sum(case when ifnull(r.service_impact, 0) = 0 then 1 else 0 end) as cntNonAffecting " +
                                                                                                                  " from et_request r " +
                                                                                                                  " left outer join mst_req_category on mst_req_category.id = r.category_pk " +
                                                                                                                  " where r.date_logged >= @0 and r.date_logged <= @1 @2 " +
                                                                                                                  " Group by mst_req_category.name ");

            // Per category, requests whose status, null read as 0, is Closed or Rejected count as
            // cntClosed and all others as cntOpen, so the two always sum to the category's total.
            // Same date range and @2 rule as the other widgets.
            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_DashboardWidget_Request_PriorityCategoryBasedOpenCloseCount, " select mst_req_category.name as category_name, " +
                                                                                                                   " sum(case when ifnull(r.status_pk, 0) Not in (" + (int)ZENDAFENRequestStatus.Closed + ", " + (int)ZENDAFENRequestStatus.Rejected + ") then 1 else 0 end) as cntOpen, " +
                                                                                                                   " sum(case when ifnull(r.status_pk, 0) in (" + (int)ZENDAFENRequestStatus.Closed + ", " + (int)ZENDAFENRequestStatus.Rejected + ") then 1 else 0 end) as cntClosed " +
                                                                                                                   " from et_request r " +
                                                                                                                   " left outer join mst_req_category on mst_req_category.id = r.category_pk " +
                                                                                                                   " where r.date_logged >= @0 and r.date_logged <= @1 @2 " +
                                                                                                                   " Group by mst_req_category.name ");
    #endregion
        }

        /// <summary>
        /// Adds one data-changing statement per SetQuerySubType key to m_ListSetSubQuery. Most
        /// SaveUpdate entries share one shape: an existence test on the key, an insert branch and
        /// an update branch that give each column the same marker number, so one ordered parameter
        /// list serves both. Enum numbers concatenated here are fixed when the method runs.
        /// </summary>
        private static void PopulateAllSetSubQueries()
        {
            // Returns a single row holding 0 and touches no table, giving the None key a statement
            // of its own.
            m_ListSetSubQuery.Add(SetQuerySubType.None, " select 0");

            // The whole statement is @0, so the caller's complete SQL text runs as given.
            m_ListSetSubQuery.Add(SetQuerySubType.ExecuteMisc, "@0");

            // @0 is the table name written into the text and @1 the id. Removes one row of a
            // simple master without checking references; the IsTransactionExist queries are the
            // ones that count them.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_CommonMaster, " delete from @0 where id = @1");

            // Removes one attachment row by id @0; the file named by its file_name and dir_path is
            // not touched by this statement.
            m_ListSetSubQuery.Add(SetQuerySubType.Delet_DocumentAttachment, " delete from et_document_attachment where id = @0");

            // Removes tasks of document type @0 and id @1. @2 is a fragment that, when non-empty,
            // begins with ' and' to restrict which tasks go; when empty, all the document's tasks
            // are removed.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_DocumentTask, " delete from et_document_tasks where vtype = @0 and vid = @1 @2");

            // Removes the stock lines of one document of one item type: @0 vtype, @1 vid and @2
            // IMM_Type_FK, so consumables, parts, tools and items are removed separately.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_DocumentSTC, " delete from et_document_stc where vtype = @0 and vid = @1 and IMM_Type_FK = @2");

            // Removes the assets of one document; the marker order here is vid then vtype, the
            // reverse of Delete_DocumentUser.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_Asset, " delete from et_document_asset where vid = @0 and vtype = @1");

            // Removes every user assigned to document type @0 and id @1, the pair
            // SaveUpdate_DocumentUser inserts against.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_DocumentUser, " delete from et_document_users where vtype = @0 and vid = @1");

            // Deletes the work orders whose ids are listed in @0, such as '5,6,7' written into the
            // text; their tasks, users and stock lines are not removed by this statement.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_MultiWorkOrder, " delete from et_work_order where id in (@0)");

            // Deletes one request by id @0; its NOC ticket and status rows live in separate tables
            // this statement leaves in place.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_EtRequest, " delete from et_request where id = @0");

            // Deletes one asset transaction by id @0; its et_udf row, keyed by master type and id,
            // is not removed here.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_EtAsset, " delete from et_assets where id = @0");

            // Deletes one user document by id @0.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_EtUserDocument, " delete from et_user_documents where id = @0");

            // Deletes one material instance by id @0.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_EtMaterialInstance, " delete from et_inv_material_instance where id = @0");

            // Deletes one survey transaction by id @0; answers in et_survey_values are keyed by
            // document and template and stay.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_EtSurvey, " delete from et_survey where id = @0");

            // Removes every UDF definition of master type @0, after which Save_UDF_Configuration
            // inserts definitions one per call.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_UDF_Configuration, " delete from con_udf where master_type = @0");

            // Empties con_general, having no where clause; Save_GeneralConfiguration inserts one
            // config_type and value per call.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_GeneralConfiguration, " delete from con_general");

            // Removes all snags attached to document type @0 and id @1, the pair
            // Display_SnagDescription reads.
            m_ListSetSubQuery.Add(SetQuerySubType.DeleteSnagDescription, " delete from et_snag where document_type = @0 and document_id = @1");

            // Clears all rights of user group @0; SaveUpdate_UserGroupRights then adds grants one
            // object_type per call.
            m_ListSetSubQuery.Add(SetQuerySubType.DeleteUserGroupRights, " delete from con_user_group_rights where user_group_id = @0");

            // Removes the column layout of one view, report type @0 and view @1, the pair
            // SaveUpdate_ReportView writes into.
            m_ListSetSubQuery.Add(SetQuerySubType.DeleteReportColumns, " delete from con_report_columns where report_type = @0 and view_id = @1");

            // Deletes view @1 of report type @0; its columns in con_report_columns are removed
            // separately by DeleteReportColumns.
            m_ListSetSubQuery.Add(SetQuerySubType.DeleteReportView, " delete from con_report_views where report_type = @0 and id = @1");

            // Removes the rights of one type for user @0, the pair SaveUpdate_UserMasterRights
            // inserts under.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_UserMasterRights, " delete from mst_user_rights where user_id = @0 and right_type = @1");

            // Removes every NOC status row of request @0.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_RequestNOCTicketStatus, " delete from et_request_noc_ticket_status where request_id = @0");

            // Same text as Delete_DocumentUser under a separate key.
            m_ListSetSubQuery.Add(SetQuerySubType.Delete_DocumentUsers, " delete from et_document_users where vtype = @0 and vid = @1");

            // Insert-or-update for simple masters. @0 is the table name written into the text, @1
            // the id tested and targeted by the update, @2 updated_at, @3 name and @4 inactive.
            // The insert column list omits id, so @1 is used only to test for and find the row.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_CommonMaster, " if not exists select count(*) from @0 where id = @1" +
                                                                           " then insert into @0 (updated_at, name, inactive) values (@2, @3, @4)" +
                                                                           " else update @0 set updated_at = @2, name = @3, inactive = @4 where id = @1");

            // Request priority save keyed on id @0; @1 to @6 fill updated_at, name, inactive,
            // SLA_Hours, SLA_TransitHours and service_impact, in the same order in both branches.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_RequestPriorityMaster, " if not exists select count(*) from mst_req_priority where id = @0" +
                                                                                    " then insert into mst_req_priority (updated_at, name, inactive, SLA_Hours, SLA_TransitHours, service_impact) values (@1, @2, @3, @4, @5, @6)" +
                                                                                    " else update mst_req_priority set updated_at = @1, name = @2, inactive = @3, SLA_Hours = @4, SLA_TransitHours = @5, service_impact = @6 where id = @0");

            // Snag priority save keyed on id @0; @1 to @4 map to updated_at, name, inactive and
            // SLA_minutes in both branches.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_SnagPriorityMaster, " if not exists select count(*) from mst_snag_priority where id = @0" +
                                                                                 " then insert into mst_snag_priority (updated_at, name, inactive, SLA_minutes) values (@1, @2, @3, @4)" +
                                                                                 " else update mst_snag_priority set updated_at = @1, name = @2, inactive = @3, SLA_minutes = @4 where id = @0");

            // Sub-group save keyed on id @0, with the parent group_id at @4.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_AssetSubGroupMaster, " if not exists select count(*) from mst_ast_sub_group where id = @0" +
                                                                                  " then insert into mst_ast_sub_group (updated_at, name, inactive, group_id) values (@1, @2, @3, @4)" +
                                                                                  " else update mst_ast_sub_group set updated_at = @1, name = @2, inactive = @3, group_id = @4 where id = @0");

            // Country save keyed on id @0; Short_Name is @3 and inactive @4, the same positions in
            // both branches.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_CountryMaster, " if not exists select count(*) from mst_country where id = @0" +
                                                                            " then insert into mst_country (updated_at, name, Short_Name, inactive, Location_Inf, Contact_Inf) values (@1, @2, @3, @4, @5, @6)" +
                                                                            " else update mst_country set updated_at = @1, name = @2, Short_Name = @3, inactive = @4, Location_Inf = @5, Contact_Inf = @6 where id = @0");

            // Department save keyed on id @0, with strict_wo_list at @4.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_DepartmentMaster, " if not exists select count(*) from mst_departments where id = @0" +
                                                                               " then insert into mst_departments (updated_at, name, inactive, strict_wo_list) values (@1, @2, @3, @4)" +
                                                                               " else update mst_departments set updated_at = @1, name = @2, inactive = @3, strict_wo_list = @4 where id = @0");

            // Sub-category save keyed on id @0, with category_id at @4.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_RequestSubCategoryMaster, " if not exists select count(*) from mst_req_description_type where id = @0" +
                                                                                       " then insert into mst_req_description_type (updated_at, name, inactive, category_id) values (@1, @2, @3, @4)" +
                                                                                       " else update mst_req_description_type set updated_at = @1, name = @2, inactive = @3, category_id = @4 where id = @0");

            // Sub-department save with the same positions as SaveUpdate_DepartmentMaster.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_SubDepartmentMaster, " if not exists select count(*) from mst_sub_departments where id = @0" +
                                                                                  " then insert into mst_sub_departments (updated_at, name, inactive, strict_wo_list) values (@1, @2, @3, @4)" +
                                                                                  " else update mst_sub_departments set updated_at = @1, name = @2, inactive = @3, strict_wo_list = @4 where id = @0");

            // Company save keyed on id @0. No inactive column is written, so the update branch
            // leaves a company's inactive flag as it is.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_CompanyMaster, " if not exists select count(*) from mst_company where id = @0" +
                                                                            " then insert into mst_company (updated_at, name, Country_PK, Company_Contact_Inf1, Company_Location_Inf1, Company_Property1) values (@1, @2, @3, @4, " +
                                                                            " @5, @6)" +
                                                                            " else update mst_company set updated_at = @1, name = @2, Country_PK = @3, Company_Contact_Inf1 = @4, Company_Location_Inf1 = @5, " +
                                                                            " Company_Property1 = @6 where id = @0");

            // Unit of deliverable save; UOD_Default_Rate is @3 and inactive @4, a different order
            // from the other masters.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_UnitDeliverableMaster, " if not exists select count(*) from mst_unit_deliverable where id = @0" +
                                                                                    " then insert into mst_unit_deliverable (updated_at, name, UOD_Default_Rate, inactive) values (@1, @2, @3, @4)" +
                                                                                    " else update mst_unit_deliverable set updated_at = @1, name = @2, UOD_Default_Rate = @3, inactive = @4 where id = @0");

            // Project deliverable save keyed on id @0 with ten columns, @1 to @10, currencies_FK
            // last.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_ProjectDeliverablesMaster, " if not exists select count(*) from mst_project_deliverables where id = @0" +
                                                                                        " then insert into mst_project_deliverables (updated_at, name, Projects_FK, Unit_Of_Deliverable_FK, Rate, Site_FK, Deliverable_Quantity, Due_Date, " +
                                                                                        " inactive, currencies_FK) values (@1, @2, @3, @4, @5, @6, @7, @8, @9, @10)" +
                                                                                        " else update mst_project_deliverables set updated_at = @1, name = @2, Projects_FK = @3, Unit_Of_Deliverable_FK = @4, Rate = @5, Site_FK = @6, " +
                                                                                        " Deliverable_Quantity = @7, Due_Date = @8, inactive = @9, currencies_FK = @10 where id = @0");

            // Physical site save keyed on id @0; @1 to @15 follow the insert column list, ending
            // with site_p_created_by_user, and the update assigns the same numbers.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_SitePhysicalMaster, " if not exists select count(*) from mst_site_physical where id = @0" +
                                                                                 " then insert into mst_site_physical (updated_at, name, Owner_PK, Site_Category, Site_Type, Latitude, Longitude, Country, Region, Area, Address, " +
                                                                                 " Road_access, Access_Procedure, Notes, site_p_created_by_user) values (@1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15)" +
                                                                                 " else update mst_site_physical set updated_at = @1, name = @2, Owner_PK = @3, Site_Category = @4, Site_Type = @5, Latitude = @6, Longitude = @7, " +
                                                                                 " Country = @8, Region = @9, Area = @10, Address = @11, Road_access = @12, Access_Procedure = @13, Notes = @14, " +
                                                                                 " site_p_created_by_user = @15 where id = @0");

            // Logical site save keyed on id @0 with 61 columns. The position of each name in the
            // insert list equals its marker number, updated_at 1 through site_l_created_by_user
            // 61, and the update repeats that pairing, so a new column needs the same number in
            // both branches.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_SiteLogicalMaster, " if not exists select count(*) from mst_site_logical where id = @0" +
                                                                                " then insert into mst_site_logical (updated_at, name, Site_P_PK, Gen2, Gen3, LTE, L_latitude, L_longitude, GID, DPAS_Code, Sub_Area, L_Address, " +
                                                                                " L_Road_Access, PAT_Date, Building_Name, Floor_Number, Room_Type, Site_Boundary, Shared, ETC_Site_ID, L_Access_Procedure, Site_Priority, Entry_Key, " +
                                                                                " EKMS, HONEYWELL, MANUAL_KEY, ACCESS_CARD, PRIORITY, Cabinet_Location, Power_Source, Account_Number, Meter_Number, Counter, Room_Maintenance_Scope, " +
                                                                                " RFS_Date, GPON_Migration_Date, GPON_Migration_Planned, PERMIT, SECURITY, ROOM_DIMENSION, RAISED_FLOOR, STANDBY_OULET, CONTACT_DETAILS, PROJECT_TYPE, " +
                                                                                " REMARKS_CANCELLED_SITES, Store_Manager, Mobile_Number, Email, Store_Timing, FM_Company_Name, FM_Company_Contact, Security_Number_Email, Remarks, " +
                                                                                " inactive, ring_number, moc_id, owner_access_ring_id, candidate_code, candidate_status_pk, L_Site_Type, site_l_created_by_user) values (@1, @2, @3, " +
                                                                                " @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, @27, @28, @29, @30, @31, @32, @33, @34, " +
                                                                                " @35, @36, @37, @38, @39, @40, @41, @42, @43, @44, @45, @46, @47, @48, @49, @50, @51, @52, @53, @54, @55, @56, @57, @58, @59, @60, @61)" +
                                                                                " else update mst_site_logical set updated_at = @1, name = @2, Site_P_PK = @3, Gen2 = @4, Gen3 = @5, LTE = @6, L_latitude = @7, L_longitude = @8, " +
                                                                                " GID = @9, DPAS_Code = @10, Sub_Area = @11, L_Address = @12, L_Road_Access = @13, PAT_Date = @14, Building_Name = @15, Floor_Number = @16, " +
                                                                                " Room_Type = @17, Site_Boundary = @18, Shared = @19, ETC_Site_ID = @20, L_Access_Procedure = @21, Site_Priority = @22, Entry_Key = @23, EKMS = @24, " +
                                                                                " HONEYWELL = @25, MANUAL_KEY = @26, ACCESS_CARD = @27, PRIORITY = @28, Cabinet_Location = @29, Power_Source = @30, Account_Number = @31, " +
                                                                                " Meter_Number = @32, Counter = @33, Room_Maintenance_Scope = @34, RFS_Date = @35, GPON_Migration_Date = @36, GPON_Migration_Planned = @37, " +
                                                                                " PERMIT = @38, SECURITY = @39, ROOM_DIMENSION = @40, RAISED_FLOOR = @41, STANDBY_OULET = @42, CONTACT_DETAILS = @43, PROJECT_TYPE = @44, " +
                                                                                " REMARKS_CANCELLED_SITES = @45, Store_Manager = @46, Mobile_Number = @47, Email = @48, Store_Timing = @49, FM_Company_Name = @50, " +
                                                                                " FM_Company_Contact = @51, Security_Number_Email = @52, Remarks = @53, inactive = @54, ring_number = @55, moc_id = @56, owner_access_ring_id = @57, " +
                                                                                " candidate_code = @58, candidate_status_pk = @59, L_Site_Type = @60, site_l_created_by_user = @61 where id = @0");

            // User save keyed on id @0 with 41 columns, updated_at @1 through allow_push @41.
            // department_name, subdepartment_name and designation_name are stored as text beside
            // their ids. The password is not in this table; UpdatePassword writes
            // websecurityusers.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_UserMaster, " if not exists select count(*) from mst_users where id = @0" +
                                                                         " then insert into mst_users (updated_at, Userid, name, company, department_id, department_name, subdepartment_id, subdepartment_name, designation_id, " +
                                                                         " designation_name, fenlavio_email, origin, passport_no, function, main_proficiency_id, alt_proficiency_id, cc_mobile_no_1, mobile_no_1, " +
                                                                         " cc_mobile_no_2, mobile_no_2, visa__no, id_no, car_license_plate_import, car_license_plate, country_fk, location, active_on_shift, " +
                                                                         " assistance_required, inactive, team, apk_version, gcm_registration_id, notification_settings, use_tracking, tracking_timeout, uuid, project_pk, " +
                                                                         " user_group_id, allow_sms, allow_mail, allow_push) values (@1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, " +
                                                                         " @21, @22, @23, @24, @25, @26, @27, @28, @29, @30, @31, @32, @33, @34, @35, @36, @37, @38, @39, @40, @41)" +
                                                                         " else update mst_users set updated_at = @1, Userid = @2, name = @3, company = @4, department_id = @5, department_name = @6, subdepartment_id = @7, " +
                                                                         " subdepartment_name = @8, designation_id = @9, designation_name = @10, fenlavio_email = @11, origin = @12, passport_no = @13, function = @14, " +
                                                                         " main_proficiency_id = @15, alt_proficiency_id = @16, cc_mobile_no_1 = @17, mobile_no_1 = @18, cc_mobile_no_2 = @19, mobile_no_2 = @20, " +
                                                                         " visa__no = @21, id_no = @22, car_license_plate_import = @23, car_license_plate = @24, country_fk = @25, location = @26, active_on_shift = @27, " +
                                                                         " assistance_required = @28, inactive = @29, team = @30, apk_version = @31, gcm_registration_id = @32, notification_settings = @33, use_tracking = @34, " +
                                                                         " tracking_timeout = @35, uuid = @36, project_pk = @37, user_group_id = @38, allow_sms = @39, allow_mail = @40, allow_push = @41 where id = @0");

            // Inserts one right row per call with no existence check: @0 updated_at, @1 user, @2
            // right type, @3 its name and @4 the granted master id. Saving the same right twice
            // without Delete_UserMasterRights in between leaves two rows.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_UserMasterRights, " insert into mst_user_rights (updated_at, user_id, right_type, right_type_name, master_id)" +
                                                                               " values (@0, @1, @2, @3, @4)");

            // Project save keyed on id @0, with strict_wo_list at @8 and owner_pk at @9.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_ProjectMaster, " if not exists select count(*) from mst_projects where id = @0" +
                                                                            " then insert into mst_projects (updated_at, Business_Category_FK, Company_FK, name, Project_Start_Date, Project_End_Date, inactive, strict_wo_list, " +
                                                                            " owner_pk) values (@1, @2, @3, @4, @5, @6, @7, @8, @9)" +
                                                                            " else update mst_projects set updated_at = @1, Business_Category_FK = @2, Company_FK = @3, name = @4, Project_Start_Date = @5, Project_End_Date = @6, " +
                                                                            " inactive = @7, strict_wo_list = @8, owner_pk = @9 where id = @0");

            // Asset master save keyed on id @0, writing both the text columns Asset_Group,
            // Asset_SubGroup and Asset_Manufacturer at @5 to @7 and the key columns
            // Asset_Group_ID, Asset_SubGroup_ID and Asset_Manufacturer_ID at @11 to @13.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_AssetMaster, " if not exists select count(*) from mst_ast_asset where id = @0" +
                                                                          " then insert into mst_ast_asset (updated_at, Country_FK, Asset__Type_FK, name, Asset_Group, Asset_SubGroup, Asset_Manufacturer, Asset_Supplier, " +
                                                                          " Asset_Model_Number, Asset_Part_Number, Asset_Group_ID, Asset_SubGroup_ID, Asset_Manufacturer_ID) values (@1, @2, @3, @4, @5, @6, @7, @8, @9, @10, " +
                                                                          " @11, @12, @13)" +
                                                                          " else update mst_ast_asset set updated_at = @1, Country_FK = @2, Asset__Type_FK = @3, name = @4, Asset_Group = @5, Asset_SubGroup = @6, " +
                                                                          " Asset_Manufacturer = @7, Asset_Supplier = @8, Asset_Model_Number = @9, Asset_Part_Number = @10, Asset_Group_ID = @11, Asset_SubGroup_ID = @12, " +
                                                                          " Asset_Manufacturer_ID = @13 where id = @0");

            // Survey save keyed on id @0; vid @23 and vtype @24 hold the parent document, and
            // Display_SurveyTransaction filters on that vtype.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_SurveyTransaction, " if not exists select count(*) from et_survey where id = @0" +
                                                                                " then insert into et_survey (updated_at, site_l_pk, user_id, survey_template_id, date_created, date_scheduled, date_due, date_started, date_closed, " +
                                                                                " status, survey_status_name, date_assigned, date_rejected, date_arrived, cancellation_reason_id, cancellation_remark, rejection_reason_id, " +
                                                                                " rejection_remark, pending_remark, completion_code_id, completion_remark, closure_type, vid, vtype) values (@1, @2, @3, @4, @5, @6, @7, @8, @9, @10, " +
                                                                                " @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24)" +
                                                                                " else update et_survey set updated_at = @1, site_l_pk = @2, user_id = @3, survey_template_id = @4, date_created = @5, date_scheduled = @6, " +
                                                                                " date_due = @7, date_started = @8, date_closed = @9, status = @10, survey_status_name = @11, date_assigned = @12, date_rejected = @13, " +
                                                                                " date_arrived = @14, cancellation_reason_id = @15, cancellation_remark = @16, rejection_reason_id = @17, rejection_remark = @18, pending_remark = @19, " +
                                                                                " completion_code_id = @20, completion_remark = @21, closure_type = @22, vid = @23, vtype = @24 where id = @0");

            // Survey answers keyed by template @1, document id @2 and document type @3 instead of
            // a row id; @0 is updated_at here, and the update rewrites the three key columns with
            // their own values.
            m_ListSetSubQuery.Add(SetQuerySubType.Save_SurveyValues, " if not exists select count(*) from et_survey_values where survey_template_id = @1 and document_id = @2 and document_type = @3" +
                                                                     " then insert into et_survey_values (updated_at, survey_template_id, document_id, document_type, user_id, survey_values) values (@0, @1, @2, @3, @4, " +
                                                                     " @5)" +
                                                                     " else update et_survey_values set updated_at = @0, survey_template_id = @1, document_id = @2, document_type = @3, user_id = @4, " +
                                                                     " survey_values = @5 where survey_template_id = @1 and document_id = @2 and document_type = @3");

            // Inserts one attachment row per call: @1 document id, @2 document type, then
            // description, file name, url, dir_path and type.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_DocumentAttachment, " insert into et_document_attachment (updated_at, document_id, document_type, description, file_name, url, dir_path, type)" +
                                                                                 " values (@0, @1, @2, @3, @4, @5, @6, @7)");

            // User document save keyed on id @0, with attachment at @7.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_UserDocument, " if not exists select count(*) from et_user_documents where id = @0" +
                                                                           " then insert into et_user_documents (updated_at, user_pk, document_type_pk, date_issued, date_expiry, issuing_authority, attachment) values (@1, @2, " +
                                                                           " @3, @4, @5, @6, @7)" +
                                                                           " else update et_user_documents set updated_at = @1, user_pk = @2, document_type_pk = @3, date_issued = @4, date_expiry = @5, issuing_authority = @6, " +
                                                                           " attachment = @7 where id = @0");

            // Appends one action-log row per call, @0 updated_at through @9 reference_no.
            m_ListSetSubQuery.Add(SetQuerySubType.Save_ActionLog, " insert into et_action_log (updated_at, user_id, document_id, document_type, action_datetime, action_type, action_type_name, error_code, description, " +
                                                                  " reference_no)" +
                                                                  " values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9)");

            // Adds one object_type grant for user group @1; DeleteUserGroupRights removes the
            // group's grants by the same group id.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_UserGroupRights, " insert into con_user_group_rights (updated_at, user_group_id, object_type, object_type_name)" +
                                                                              " values (@0, @1, @2, @3)");

            // Adds one config_type and config_value pair; with Delete_GeneralConfiguration
            // emptying the table, a full save is one delete plus one insert per setting.
            m_ListSetSubQuery.Add(SetQuerySubType.Save_GeneralConfiguration, " insert into con_general (updated_at, config_type, config_value)" +
                                                                             " values (@0, @1, @2)");

            // Creates a view for report type @1 named @2 with is_default fixed at 0;
            // SetAsDefaultView is the statement here that sets the flag to 1.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveNewReportView, " insert into con_report_views (updated_at, report_type, name, is_default)" +
                                                                     " values (@0, @1, @2, 0)");

            // Despite its key name, inserts one column definition into con_report_columns: view_id
            // @3, then col_name @4 through col_type @10. DeleteReportColumns removes a view's
            // columns by the same report type and view id.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_ReportView, " insert into con_report_columns (updated_at, report_type, report_type_name, view_id, col_name, col_caption, col_width, col_group_index, " +
                                                                         " col_total_required, sequence, col_type)" +
                                                                         " values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10)");

            // Asset transaction save keyed on id @0; updated_at is @9 here, not @1 as in most
            // saves, so the parameter order must follow this column list.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_AssetTransaction, " if not exists select count(*) from et_assets where id = @0" +
                                                                               " then insert into et_assets (Site_L_PK, Asset_Master_FK, Assets_Quantity, Serial_Number, Label, Modified_Date, Custom_Spec, Custom_Parameters, " +
                                                                               " updated_at, manufacturer_id, group_id, sub_group_id) values (@1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12)" +
                                                                               " else update et_assets set Site_L_PK = @1, Asset_Master_FK = @2, Assets_Quantity = @3, Serial_Number = @4, Label = @5, Modified_Date = @6, " +
                                                                               " Custom_Spec = @7, Custom_Parameters = @8, updated_at = @9, manufacturer_id = @10, group_id = @11, sub_group_id = @12 where id = @0");

            // Warehouse save keyed on id @0 with 20 columns, Contract_Start_Date last at @20.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_WarehousesMaster, " if not exists select count(*) from mst_inv_warehouses where id = @0" +
                                                                               " then insert into mst_inv_warehouses (updated_at, name, Inv_Warehouse_Address, inactive, Inv_WH_Latitude, Inv_WH_Longitude, Inv_WH_Type, Vendor_Name, " +
                                                                               " Booking_Type, Fleet_no, Customer, Project, Area, Department, Vehicle_Make, Vehicle_Model, Vehicle_Colour, Vehicle_Description, Vehicle_Type, " +
                                                                               " Contract_Start_Date) values (@1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20)" +
                                                                               " else update mst_inv_warehouses set updated_at = @1, name = @2, Inv_Warehouse_Address = @3, inactive = @4, Inv_WH_Latitude = @5, " +
                                                                               " Inv_WH_Longitude = @6, Inv_WH_Type = @7, Vendor_Name = @8, Booking_Type = @9, Fleet_no = @10, Customer = @11, Project = @12, Area = @13, " +
                                                                               " Department = @14, Vehicle_Make = @15, Vehicle_Model = @16, Vehicle_Colour = @17, Vehicle_Description = @18, Vehicle_Type = @19, " +
                                                                               " Contract_Start_Date = @20 where id = @0");

            // Inventory item save keyed on id @0, with inactive as the last column at @13.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_InventoryItemMaster, " if not exists select count(*) from mst_inv_item where id = @0" +
                                                                                  " then insert into mst_inv_item (updated_at, name, IMM_ERP_Code, IMM_Country_FK, IMM_Type_FK, IMM_Category_FK, IMM_Scope, IMM_Manufacturer_FK, " +
                                                                                  " IMM_Model_Number, IMM_Part_Number, IMM_Applicability, IMM_Minimum_Stock_Level, inactive) values (@1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, " +
                                                                                  " @13)" +
                                                                                  " else update mst_inv_item set updated_at = @1, name = @2, IMM_ERP_Code = @3, IMM_Country_FK = @4, IMM_Type_FK = @5, IMM_Category_FK = @6, " +
                                                                                  " IMM_Scope = @7, IMM_Manufacturer_FK = @8, IMM_Model_Number = @9, IMM_Part_Number = @10, IMM_Applicability = @11, IMM_Minimum_Stock_Level = @12, " +
                                                                                  " inactive = @13 where id = @0");

            // Material instance save keyed on id @0 with updated_at last at @18 and IMI_Datetime
            // at @11.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_InventoryItemTransaction, " if not exists select count(*) from et_inv_material_instance where id = @0" +
                                                                                       " then insert into et_inv_material_instance (IMM_FK, IMI_Serial_No, IMI_Measure_Quantity, IMI_Unit_Of_Measure, IMI__Supplier, IMI_Owner_FK, " +
                                                                                       " IMI_Warehouse_FK, IMI_Pick_Location, IMI_Status_FK, IMI_Transfer_Source, IMI_Datetime, IMI_WO_FK, IMI_From_Status_FK, IMI_User_Name, IMI_Split_Qty, " +
                                                                                       " IMI_Activity_FK, IMI_Comment, updated_at) values (@1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18)" +
                                                                                       " else update et_inv_material_instance set IMM_FK = @1, IMI_Serial_No = @2, IMI_Measure_Quantity = @3, IMI_Unit_Of_Measure = @4, IMI__Supplier = @5, " +
                                                                                       " IMI_Owner_FK = @6, IMI_Warehouse_FK = @7, IMI_Pick_Location = @8, IMI_Status_FK = @9, IMI_Transfer_Source = @10, IMI_Datetime = @11, IMI_WO_FK = @12, " +
                                                                                       " IMI_From_Status_FK = @13, IMI_User_Name = @14, IMI_Split_Qty = @15, IMI_Activity_FK = @16, IMI_Comment = @17, updated_at = @18 where id = @0");

            // Marks view @1 as the default of report type @0 and clears the flag on the rest: with
            // views 4, 7 and 9 and @1 = 7, view 7 gets 1 and views 4 and 9 get 0. An id outside
            // that report type leaves every view at 0.
            m_ListSetSubQuery.Add(SetQuerySubType.SetAsDefaultView, " update con_report_views set is_default = (case when id = @1 then 1 else 0 end) where report_type = @0");

            // Task master save keyed on id @0; type_value is written last at @14 although it sits
            // beside type in List_WorkOrderTaskMaster.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_WorkOrderTaskMaster, " if not exists select count(*) from mst_wo_task where id = @0" +
                                                                                  " then insert into mst_wo_task (updated_at, name, type, response_text, response_selection, code, version, meter_reading, asset_pk, asset_name, PD_PK, " +
                                                                                  " PD_Description, inactive, type_value) values (@1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14)" +
                                                                                  " else update mst_wo_task set updated_at = @1, name = @2, type = @3, response_text = @4, response_selection = @5, code = @6, version = @7, " +
                                                                                  " meter_reading = @8, asset_pk = @9, asset_name = @10, PD_PK = @11, PD_Description = @12, inactive = @13, type_value = @14 where id = @0");

            // Document type save keyed on id @0, with warning_period at @3.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_UserDocumentTypesMaster, " if not exists select count(*) from mst_user_document_types where id = @0" +
                                                                                      " then insert into mst_user_document_types (updated_at, name, warning_period, inactive) values (@1, @2, @3, @4)" +
                                                                                      " else update mst_user_document_types set updated_at = @1, name = @2, warning_period = @3, inactive = @4 where id = @0");

            // Time-related site save keyed on id @0; Site_PK is @3 and fileattachment @5.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_SiteTimeRelatedMaster, " if not exists select count(*) from mst_site_info where id = @0" +
                                                                                    " then insert into mst_site_info (updated_at, name, Site_PK, expirydate, fileattachment, inactive) values (@1, @2, @3, @4, @5, @6)" +
                                                                                    " else update mst_site_info set updated_at = @1, name = @2, Site_PK = @3, expirydate = @4, fileattachment = @5, inactive = @6 where id = @0");

            // Document rule save keyed on id @0; department, sub-department, designation,
            // function, proficiency and document type fill @3 to @8.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_UserDocumentRuleMaster, " if not exists select count(*) from mst_user_document_rules where id = @0" +
                                                                                     " then insert into mst_user_document_rules (updated_at, name, department_pk, sub_department_pk, designation_pk, function, proficiency_pk, " +
                                                                                     " user_document_type_pk, inactive) values (@1, @2, @3, @4, @5, @6, @7, @8, @9)" +
                                                                                     " else update mst_user_document_rules set updated_at = @1, name = @2, department_pk = @3, sub_department_pk = @4, designation_pk = @5, function = @6, " +
                                                                                     " proficiency_pk = @7, user_document_type_pk = @8, inactive = @9 where id = @0");

            // Survey template save keyed on id @0, storing description and json_data.
            m_ListSetSubQuery.Add(SetQuerySubType.Save_Survey_Configuration, " if not exists select count(*) from mst_survey where id = @0" +
                                                                             " then insert into mst_survey (updated_at, description, json_data) values (@1, @2, @3)" +
                                                                             " else update mst_survey set updated_at = @1, description = @2, json_data = @3 where id = @0");

            // Adds one snag against source document type @1 and id @2, with vno @6 and logical
            // site @7. status is not among the inserted columns; Update_Snag and Update_SnagStatus
            // are the statements here that set it.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveSnagDescription, " insert into et_snag (updated_at, document_type, document_id, user_id, description, document_type_name, vno, site_l_id)" +
                                                                       " values (@0, @1, @2, @3, @4, @5, @6, @7)");

            // Work order save keyed on id @0 with 46 columns. vtype @30 separates work orders from
            // templates, and vno @9 is written as given, such as the value from
            // GetWorkOrderNumber. Each column keeps the same marker number in both branches.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_WorkOrder, " if not exists select count(*) from et_work_order where id = @0" +
                                                                        " then insert into et_work_order (updated_at, Request_PK, Company_PK, Department_PK, Sub_Department_PK, Site_PK, Site_L_PK, WO_Category, vno, " +
                                                                        " description, instructions, Date_Created, Date_Created_End, Date_Scheduled, Date_Scheduled_End, Date_Started, Date_Started_End, Date_Due, " +
                                                                        " Date_Due_End, Date_Closed, Date_Closed_End, tag, duration_default, work_order_pk_template, Discarded_Template, Project_PK, Business_Category_PK, " +
                                                                        " filepath, created_by_user_pk, vtype, wo_category_pk, wo_status_pk, status, frequency, closure_type, date_assigned, date_rejected, date_arrived, " +
                                                                        " cancellation_reason_id, cancellation_remark, rejection_reason_id, rejection_remark, pending_remark, completion_code_id, completion_remark, " +
                                                                        " date_approved) values (@1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, @24, @25, @26, @27, " +
                                                                        " @28, @29, @30, @31, @32, @33, @34, @35, @36, @37, @38, @39, @40, @41, @42, @43, @44, @45, @46)" +
                                                                        " else update et_work_order set updated_at = @1, Request_PK = @2, Company_PK = @3, Department_PK = @4, Sub_Department_PK = @5, Site_PK = @6, " +
                                                                        " Site_L_PK = @7, WO_Category = @8, vno = @9, description = @10, instructions = @11, Date_Created = @12, Date_Created_End = @13, Date_Scheduled = @14, " +
                                                                        " Date_Scheduled_End = @15, Date_Started = @16, Date_Started_End = @17, Date_Due = @18, Date_Due_End = @19, Date_Closed = @20, Date_Closed_End = @21, " +
                                                                        " tag = @22, duration_default = @23, work_order_pk_template = @24, Discarded_Template = @25, Project_PK = @26, Business_Category_PK = @27, " +
                                                                        " filepath = @28, created_by_user_pk = @29, vtype = @30, wo_category_pk = @31, wo_status_pk = @32, status = @33, frequency = @34, closure_type = @35, " +
                                                                        " date_assigned = @36, date_rejected = @37, date_arrived = @38, cancellation_reason_id = @39, cancellation_remark = @40, rejection_reason_id = @41, " +
                                                                        " rejection_remark = @42, pending_remark = @43, completion_code_id = @44, completion_remark = @45, date_approved = @46 where id = @0");

            // Appends one note; vid is @0, updated_at @11 and vtype @12.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_DocumentNotes, " insert into et_document_notes (vid, note, Note_Longitude, Note_Latitude, Note_Description, Note_Type, SLA_Start, SLA_Stop, inserted_date, " +
                                                                            " inserted_user_id, inserted_user_displayname, updated_at, vtype)" +
                                                                            " values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12)");

            // Assigns one user to a document: vid @0, user @1, workunits @2, updated_at @3, vtype
            // @4. With no check, inserting the same user twice gives two rows;
            // AssignedUserTo_WorkOrder adds that check for work orders.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_DocumentUser, " insert into et_document_users (vid, user_id, workunits, updated_at, vtype)" +
                                                                           " values (@0, @1, @2, @3, @4)");

            // Task save keyed on id @0 with 23 columns; vid is @1 and vtype @23, and the
            // completion fields @10 to @12 are written with the rest.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_DocumentTask, " if not exists select count(*) from et_document_tasks where id = @0" +
                                                                           " then insert into et_document_tasks (vid, instruction, taskorder, completed, type, response_text, response_selection, code, version, " +
                                                                           " completed_timedate, completed_user_PK, completed_user, meter_reading, asset_pk, asset_name, asset_type, PD_PK, PD_Description, task_comment, " +
                                                                           " FK_task_action_PK, survey_type_id, updated_at, vtype) values (@1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, " +
                                                                           " @20, @21, @22, @23)" +
                                                                           " else update et_document_tasks set vid = @1, instruction = @2, taskorder = @3, completed = @4, type = @5, response_text = @6, " +
                                                                           " response_selection = @7, code = @8, version = @9, completed_timedate = @10, completed_user_PK = @11, completed_user = @12, meter_reading = @13, " +
                                                                           " asset_pk = @14, asset_name = @15, asset_type = @16, PD_PK = @17, PD_Description = @18, task_comment = @19, FK_task_action_PK = @20, " +
                                                                           " survey_type_id = @21, updated_at = @22, vtype = @23 where id = @0");

            // Adds one stock line to document vid @0 and vtype @8; item name, model and part
            // numbers are stored as text beside IMM_PK.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_DocumentSTC, " insert into et_document_stc (vid, IMM_PK, IMM_Type_FK, qty, item_name, IMM_Model_Number, IMM_Part_Number, updated_at, vtype)" +
                                                                          " values (@0, @1, @2, @3, @4, @5, @6, @7, @8)");

            // Adds one asset line; here vtype is @0 and vid @1, the reverse of
            // SaveUpdate_DocumentSTC.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_Asset, " insert into et_document_asset (vtype, vid, asset_id, qty, item_name, IMM_Model_Number, IMM_Part_Number, updated_at)" +
                                                                    " values (@0, @1, @2, @3, @4, @5, @6, @7)");

            // Request save keyed on id @0 with 38 columns. tt_id @11 is the key
            // Update_Request_BasedOnNOCTicket matches on, and sla @15 with date_logged @17 feed
            // TimeRemaining in Rpt_RequestRegister.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_Request, " if not exists select count(*) from et_request where id = @0" +
                                                                      " then insert into et_request (updated_at, site_p_pk, site_l_pk, request_type_pk, category_pk, organization_pk, priority_pk, req_priority_name, " +
                                                                      " severity_pk, req_user_id, tt_id, owner_pk, status_pk, description, sla, date_requested, date_logged, date_confirmed, date_due, date_resolved, " +
                                                                      " date_closed, sla_clock_start, project_pk, user_id, sla_transit, closure_type, request_description_type_id, date_assigned, date_rejected, " +
                                                                      " date_arrived, cancellation_reason_id, cancellation_remark, rejection_reason_id, rejection_remark, pending_remark, completion_code_id, " +
                                                                      " completion_remark, service_impact) values (@1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16, @17, @18, @19, @20, @21, @22, @23, " +
                                                                      " @24, @25, @26, @27, @28, @29, @30, @31, @32, @33, @34, @35, @36, @37, @38)" +
                                                                      " else update et_request set updated_at = @1, site_p_pk = @2, site_l_pk = @3, request_type_pk = @4, category_pk = @5, organization_pk = @6, " +
                                                                      " priority_pk = @7, req_priority_name = @8, severity_pk = @9, req_user_id = @10, tt_id = @11, owner_pk = @12, status_pk = @13, description = @14, " +
                                                                      " sla = @15, date_requested = @16, date_logged = @17, date_confirmed = @18, date_due = @19, date_resolved = @20, date_closed = @21, " +
                                                                      " sla_clock_start = @22, project_pk = @23, user_id = @24, sla_transit = @25, closure_type = @26, request_description_type_id = @27, " +
                                                                      " date_assigned = @28, date_rejected = @29, date_arrived = @30, cancellation_reason_id = @31, cancellation_remark = @32, rejection_reason_id = @33, " +
                                                                      " rejection_remark = @34, pending_remark = @35, completion_code_id = @36, completion_remark = @37, service_impact = @38 where id = @0");

            // NOC ticket save keyed on request_id @1 instead of an id; @0 is updated_at and @2 to
            // @16 the ticket fields.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_RequestNOCTicket, " if not exists select count(*) from et_request_noc_ticket where request_id = @1" +
                                                                               " then insert into et_request_noc_ticket (updated_at, request_id, customer, incident_id, site_id, service, impacted_configuration_item, tt_status, " +
                                                                               " priority, service_impact, category, impact, description, incident_start_time, estimated_restoration_time, actual_restoration_time, " +
                                                                               " incident_manger) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15, @16)" +
                                                                               " else update et_request_noc_ticket set updated_at = @0, request_id = @1, customer = @2, incident_id = @3, site_id = @4, service = @5, " +
                                                                               " impacted_configuration_item = @6, tt_status = @7, priority = @8, service_impact = @9, category = @10, impact = @11, description = @12, " +
                                                                               " incident_start_time = @13, estimated_restoration_time = @14, actual_restoration_time = @15, incident_manger = @16 where request_id = @1");

            // Appends one NOC status row for request @1 with its date and remark;
            // Delete_RequestNOCTicketStatus removes them all for the request.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUpdate_RequestNOCTicketStatus, " insert into et_request_noc_ticket_status (updated_at, request_id, status_date, remark)" +
                                                                                     " values (@0, @1, @2, @3)");

            // Sets description and updated_at on every request whose tt_id is @0, so several
            // requests sharing a tt_id are all changed.
            m_ListSetSubQuery.Add(SetQuerySubType.Update_Request_BasedOnNOCTicket, " update et_request set updated_at = @1, description = @2" +
                                                                                   " where tt_id = @0");

            // Creates a request carrying only tt_id, date_logged, user, description and
            // updated_at; every other column takes its default.
            m_ListSetSubQuery.Add(SetQuerySubType.Insert_Request_BasedOnNOCTicket, " insert into et_request (tt_id, date_logged, user_id, description, updated_at)" +
                                                                                   " values (@0, @1, @2, @3, @4)");

            // Adds one UDF definition for master type @1 at position @2; Display_UDF_Configuration
            // orders by this sequence.
            m_ListSetSubQuery.Add(SetQuerySubType.Save_UDF_Configuration, " insert into con_udf (updated_at, master_type, sequence, description, data_type, selection_items, allow_blank, applicable)" +
                                                                          " values (@0, @1, @2, @3, @4, @5, @6, @7)");

            // UDF values keyed by master type @1 and record @2 instead of an id; @0 is updated_at
            // and @3 to @12 are udf_value_1 to udf_value_10 in order.
            m_ListSetSubQuery.Add(SetQuerySubType.SaveUDF, " if not exists select count(*) from et_udf where master_type = @1 and master_id = @2" +
                                                           " then insert into et_udf (updated_at, master_type, master_id, udf_value_1, udf_value_2, udf_value_3, udf_value_4, udf_value_5, udf_value_6, " +
                                                           " udf_value_7, udf_value_8, udf_value_9, udf_value_10) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12)" +
                                                           " else update et_udf set updated_at = @0, master_type = @1, master_id = @2, udf_value_1 = @3, udf_value_2 = @4, udf_value_3 = @5, udf_value_4 = @6, " +
                                                           " udf_value_5 = @7, udf_value_6 = @8, udf_value_7 = @9, udf_value_8 = @10, udf_value_9 = @11, " +
                                                           " udf_value_10 = @12 where master_type = @1 and master_id = @2");

            // Password row keyed by userid @2. The insert branch uses all fourteen markers, but
            // the update branch writes only updated_at @1, Password @3 and ExpiryDate @7, so the
            // other values matter only for a new row.
            m_ListSetSubQuery.Add(SetQuerySubType.UpdatePassword, " if not exists select count(*) from websecurityusers where userid = @2" +
                                                                  " then insert into websecurityusers (guid, updated_at, userid, Password, PasswordFormat, PasswordSalt, CreateDate, ExpiryDate, Email, " +
                                                                  " PasswordQuestion, PasswordAnswer, LastLoginDate, LastLockoutDate, Comment) values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13)" +
                                                                  " else update websecurityusers set updated_at = @1, Password = @3, ExpiryDate = @7 where userid = @2");

            // Appends one status entry for user @1 with work order @2, status text @3, status id
            // @4, date @5 and coordinates @6 and @7; the readers above take the newest entry by
            // Status_date or updated_at.
            m_ListSetSubQuery.Add(SetQuerySubType.UpdateUserStatus, " insert into et_users_status (updated_at, PK_User, workorder_id, Status, Status_id, Status_date, Latitude, Longitude)" +
                                                                    " values (@0, @1, @2, @3, @4, @5, @6, @7)");

            // Sets active_on_shift @1 and assistance_required @2 on user @0.
            m_ListSetSubQuery.Add(SetQuerySubType.UpdateUser, " update mst_users set active_on_shift = @1, assistance_required = @2" +
                                                              " where id = @0");

            // Trims leading and trailing spaces from one logical site's name in place, so '  S01 '
            // becomes 'S01'.
            m_ListSetSubQuery.Add(SetQuerySubType.UpdateLogicalSiteName, " update mst_site_logical set name = trim(name) where id = @0");

            // @1 is a column name written into the text and @2 its value, for example
            // Date_Started, set on work order @0.
            m_ListSetSubQuery.Add(SetQuerySubType.UpdateWorkOrderDateField, " update et_work_order set @1 = @2 where id = @0");

            // Appends one vehicle history row for vehicle @0 and user @1; Rpt_UserStatus takes the
            // newest by updated_at as the user's vehicle.
            m_ListSetSubQuery.Add(SetQuerySubType.UpdateUserVehicleHistory, " insert into et_vehicles_history (Vehicle_PK, User_PK, vehicle_name, remark, updated_at)" +
                                                                            " values (@0, @1, @2, @3, @4)");

            // Sets both status fields of work order @0: the key wo_status_pk @1 and the text
            // status @2, so queries reading either field see the same change.
            m_ListSetSubQuery.Add(SetQuerySubType.UpdateWorkorderStatus, " update et_work_order set wo_status_pk = @1, status = @2" +
                                                                         " where id = @0");

            // Stamps Date_Started @1 on work order @0.
            m_ListSetSubQuery.Add(SetQuerySubType.UpdateWorkorderStatusStarted, " update et_work_order set Date_Started = @1" +
                                                                                " where id = @0");

            // Stamps Date_Closed @1 on work order @0; Get_SiteHistoryDetail and List_FLMTemplate
            // read this column.
            m_ListSetSubQuery.Add(SetQuerySubType.UpdateWorkorderStatusClosed, " update et_work_order set Date_Closed = @1" +
                                                                               " where id = @0");

            // Copies work order @0 into a new et_work_order row with insert ... select: @1 becomes
            // template_name, @2 updated_at, @3 created_by_user_pk and @4 vtype, and the source id
            // goes to against_wo_id. Every other column, vno included, comes from the source. The
            // insert and select lists must keep the same count and order, since columns pair by
            // position.
            m_ListSetSubQuery.Add(SetQuerySubType.WorkOrderSaveAsTemplate, " insert into et_work_order (template_name, updated_at, created_by_user_pk, vtype, against_wo_id, Request_PK, Company_PK, Department_PK, " +
                                                                           " Sub_Department_PK, Site_PK, Site_L_PK, WO_Category, vno, description, instructions, Date_Created, Date_Created_End, Date_Scheduled, " +
                                                                           " Date_Scheduled_End, Date_Started, Date_Started_End, Date_Due, Date_Due_End, Date_Closed, Date_Closed_End, tag, duration_default, " +
                                                                           " work_order_pk_template, Discarded_Template, Project_PK, Business_Category_PK, filepath, wo_category_pk, wo_status_pk, status, frequency, " +
                                                                           " closure_type, date_assigned, date_rejected, date_arrived, cancellation_reason_id, cancellation_remark, rejection_reason_id, rejection_remark, " +
                                                                           " pending_remark, completion_code_id, completion_remark, date_approved)" +
                                                                           " select @1, @2, @3, @4, id, Request_PK, Company_PK, Department_PK, Sub_Department_PK, Site_PK, Site_L_PK, WO_Category, vno, description, " +
                                                                           " instructions, Date_Created, Date_Created_End, Date_Scheduled, Date_Scheduled_End, Date_Started, Date_Started_End, Date_Due, Date_Due_End, " +
                                                                           " Date_Closed, Date_Closed_End, tag, duration_default, work_order_pk_template, Discarded_Template, Project_PK, Business_Category_PK, filepath, " +
                                                                           " wo_category_pk, wo_status_pk, status, frequency, closure_type, date_assigned, date_rejected, date_arrived, cancellation_reason_id, " +
                                                                           " cancellation_remark, rejection_reason_id, rejection_remark, pending_remark, completion_code_id, completion_remark, " +
                                                                           " date_approved from et_work_order where id = @0");

            // Copies the tasks of source vid @0 and vtype @3 onto new vid @1 with updated_at @2.
            // vtype is taken from the source rows, so the copies keep @3's value. Completion
            // fields and task_comment are not in the lists, so copied tasks start without them.
            m_ListSetSubQuery.Add(SetQuerySubType.WorkOrderSaveAsTemplateTask, " insert into et_document_tasks (vtype, vid, updated_at, instruction, taskorder, type, response_text, response_selection, code, version, meter_reading, " +
                                                                               " asset_pk, asset_name, asset_type, PD_PK, PD_Description, FK_task_action_PK, survey_type_id)" +
                                                                               " select vtype, @1, @2, instruction, taskorder, type, response_text, response_selection, code, version, meter_reading, asset_pk, asset_name, " +
                                                                               " asset_type, PD_PK, PD_Description, FK_task_action_PK, survey_type_id from et_document_tasks where vtype = @3 and vid = @0");

            // Copies stock lines the same way: source vid @0 and vtype @3, new vid @1, updated_at
            // @2, vtype kept from the source.
            m_ListSetSubQuery.Add(SetQuerySubType.WorkOrderSaveAsTemplateSTC, " insert into et_document_stc (vtype, vid, updated_at, IMM_PK, IMM_Type_FK, qty, item_name, IMM_Model_Number, IMM_Part_Number)" +
                                                                              " select vtype, @1, @2, IMM_PK, IMM_Type_FK, qty, item_name, IMM_Model_Number, IMM_Part_Number from et_document_stc where vtype = @3 and vid = @0");

            // Assigns user @1 to work order @0 once: the test and the update key on vtype, vid and
            // user, so a repeat call touches only updated_at @2 instead of adding a row. New rows
            // get workunits 0.
            m_ListSetSubQuery.Add(SetQuerySubType.AssignedUserTo_WorkOrder, " if not exists select count(*) from et_document_users where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = @0 and user_id = @1" +
                                                                            " then insert into et_document_users (vtype, vid, user_id, workunits, updated_at) values (" + (int)ZENDAFENMenuMaster.EtWorkOrder + ", @0, @1, 0, @2)" +
                                                                            " else update et_document_users set updated_at = @2 where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = @0 and user_id = @1");

            // @0 is a written-in id list and @1 a fragment placed after the updated_at assignment,
            // so a non-empty @1 must begin with a comma, as in ', Date_Due = ...'. Every listed
            // work order receives the same values.
            m_ListSetSubQuery.Add(SetQuerySubType.Update_MultiWorkOrder, " update et_work_order set updated_at = @2 @1 where id in (@0)");

            // Links logical site @1 to FLM template @0; List_FLMTemplate returns one row per link,
            // so linking the same site twice lists it twice.
            m_ListSetSubQuery.Add(SetQuerySubType.AddSiteToFLMTemplate, " insert into et_work_order_scheduled (work_order_pk_template, Site_L_PK, updated_at)" +
                                                                        " values (@0, @1, @2)");

            // Removes the link between template @0 and logical site @1, every copy of it.
            m_ListSetSubQuery.Add(SetQuerySubType.RemoveSiteToFLMTemplate, " delete from et_work_order_scheduled where work_order_pk_template = @0 and Site_L_PK = @1");

            // Sets status @1 and closure_type @2 on request @0 and writes @4 into column @3, a
            // name written into the text such as date_closed, so one statement also stamps the
            // matching date.
            m_ListSetSubQuery.Add(SetQuerySubType.UpdateRequestStatus, " update et_request set status_pk = @1, closure_type = @2, @3 = @4 where id = @0");

            // Sets assistance_required @1 on user @0;
            // GetNotification_UserDepartmentAssistanceRequired counts users with this flag at 1.
            m_ListSetSubQuery.Add(SetQuerySubType.UpdateUserAssistanceStatus, " update mst_users set assistance_required = @1" +
                                                                              " where id = @0");

            // Updates tasks matched by document type @7, document id @8 and instruction text @9,
            // so every task with that exact instruction on the document changes. @4 is a column
            // name written into the text with value @5, and task_comment takes @10 although it
            // appears before @7.
            m_ListSetSubQuery.Add(SetQuerySubType.UpdateDocumentTaskStatus, " update et_document_tasks set completed = @0, completed_timedate = @1, completed_user_PK = @2, completed_user = @3, @4 = @5, type = @6, " +
                                                                            " task_comment = @10" +
                                                                            " where vtype = @7 and vid = @8 and instruction = @9");

            // Rewrites the assignment, status, classification, SLA and date fields of snag @0 from
            // @1 to @20; closed_date @3 is what Get_SiteHistoryDetail uses for its one-year
            // window.
            m_ListSetSubQuery.Add(SetQuerySubType.Update_Snag, " update et_snag set assigned_date = @1, status = @2, closed_date = @3, category_pk = @4, sub_category_pk = @5, priority_pk = @6, sla_minutes = @7, " +
                                                               " date_requested = @8, date_logged = @9, date_confirmed = @10, date_due = @11, date_resolved = @12, date_arrived = @13, closure_type = @14, " +
                                                               " date_rejected = @15, cancellation_reason_id = @16, cancellation_remark = @17, rejection_reason_id = @18, rejection_remark = @19, pending_remark = @20" +
                                                               " where id = @0");

            // Sets status @1 and closure_type @2 on snag @0 and writes @4 into column @3, a name
            // written into the text.
            m_ListSetSubQuery.Add(SetQuerySubType.Update_SnagStatus, " update et_snag set status = @1, closure_type = @2, @3 = @4 where id = @0");

            // Sets status @1 and survey_status_name @2 on survey @0 and writes @4 into column @3,
            // a name written into the text.
            m_ListSetSubQuery.Add(SetQuerySubType.Update_SurveyStatus, " update et_survey set status = @1, survey_status_name = @2, @3 = @4 where id = @0");

            // @0 is the table name written into the text and @1 the row id; sets approval status,
            // remark, time and approver. The table must have all four approval columns, as
            // et_survey's approved_by_id shows for surveys.
            m_ListSetSubQuery.Add(SetQuerySubType.Update_ApprovalStatus, " update @0 set approval_status = @2, approval_remark = @3, approval_datetime = @4, approved_by_id = @5 where id = @1");
        }
    }
}
