using System;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;

namespace ZENDAFEN
{
    internal partial class DataAccess
    {
        private static void PopulateAllGetSubQueries()
        {
            m_ListGetSubQuery.Add(GetQuerySubType.LoginUser, " Select mst_users.id " +
                                                                " from mst_users " +
                                                                " left outer join websecurityusers on websecurityusers.userid = mst_users.Userid " +
                                                                " where ifnull(mst_users.inactive, 0) = 0 " +
                                                                " and mst_users.Userid = @0 and websecurityusers.Password = @1 ");

            m_ListGetSubQuery.Add(GetQuerySubType.LoginUserInfo, "Select company, department_id, subdepartment_id, designation_id, name, mobile_no_1, fenlavio_email, user_group_id " +
                                                                " from mst_users " +
                                                                " where id = @0 ");

            m_ListGetSubQuery.Add(GetQuerySubType.GetMisc, "@0");

            m_ListGetSubQuery.Add(GetQuerySubType.GetReportColumn, "Select * from con_report_columns where report_type = @0 and view_id = @1 order by sequence ");

            m_ListGetSubQuery.Add(GetQuerySubType.GetReportViewList, "select id, name, is_default from con_report_views where report_type = @0 order by name ");

            m_ListGetSubQuery.Add(GetQuerySubType.GetUserMasterRights, "select master_id from mst_user_rights where user_id = @0 and right_type = @1");

    #region ShortList

            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_Master, "select id, name from @0 where ifnull(inactive, 0) = 0 @1 order by name");

            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_WorkOrderTemplate, "select id, template_name as name from et_work_order " +
                                                                               "where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrderTemplate +
                                                                               " order by name");

            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_RequestSubCategory, "select sc.id, sc.name, sc.category_id, mst_req_category.name as category_name, sc.inactive " +
                                                                                " from mst_req_description_type sc " +
                                                                                " left outer join mst_req_category on mst_req_category.id = sc.category_id " +
                                                                                " where 1=1 @0 " +
                                                                                " order by sc.name ");

            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_WorkOrderInstruction, "set @rn=0; " +
                                                                                  " select @rn:= @rn + 1 as id, name " +
                                                                                  " from( select distinct instructions as name from et_work_order where ifnull(instructions, '') <> '' " +
                                                                                  " ) as A " +
                                                                                  " order by name");

            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_RequestPriority, "select id, name, SLA_Hours, SLA_TransitHours from mst_req_priority " +
                                                                            " where ifnull(inactive,0) = 0 " +
                                                                            " order by name ");


            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_InventoryItem, " select id, name from mst_inv_item where 1=1 @0 order by name");

            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_WarehousesVehicle, " select id, name from mst_inv_warehouses where Inv_WH_Type = 'Vehicle' @0 order by name");
        #endregion

        #region List Common Master

            m_ListGetSubQuery.Add(GetQuerySubType.List_CommonMaster, "select id, name, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active from @0 where 1=1 @1 order by name");
            m_ListGetSubQuery.Add(GetQuerySubType.List_RequestPriority, "Select id,name,SLA_Hours, SLA_TransitHours, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                        " from mst_req_priority " +
                                                                        " where 1=1 @0 " +
                                                                        " order by name ");

            m_ListGetSubQuery.Add(GetQuerySubType.List_SnagPriority, "Select id, name, SLA_minutes, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                    " from mst_snag_priority " +
                                                                    " where 1=1 @0 " +
                                                                    " order by name ");

            m_ListGetSubQuery.Add(GetQuerySubType.List_WorkOrderTaskMaster, "Select id,name,type,type_value,response_text,response_selection,code,version,meter_reading,asset_name,PD_Description, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                           " from mst_wo_task " +
                                                                           " where 1=1 @0 " +
                                                                           " order by name ");


            m_ListGetSubQuery.Add(GetQuerySubType.List_SitePhysical, "Select s.id, mst_site_owners.name as Owner_name, s.Site_Category, s.Site_Type, s.name, s.Latitude, s.Longitude, mst_country.name as country_name, s.Region, " +
                                                                     " s.Area, s.Address, s.Road_access, s.Access_Procedure, s.Notes, s.site_p_created_by_user, (case when ifnull(s.inactive,0) = 0 then 'Yes' else 'No' end) as Active, s.updated_at " +
                                                                     " from mst_site_physical s " +
                                                                     " left outer join mst_site_owners on mst_site_owners.id = s.Owner_PK " +
                                                                     " left outer join mst_country on mst_country.id = s.Country " +
                                                                     " where 1=1 @0 " +
                                                                     " order by s.name ");

            m_ListGetSubQuery.Add(GetQuerySubType.List_SiteLogical, "Select s.id, mst_site_physical.name as Site_P_name, s.Site_P_PK, s.Gen2,s.Gen3,s.LTE, s.name, s.L_latitude,s.L_longitude,s.GID,s.DPAS_Code,s.Sub_Area,s.L_Address,s.L_Road_Access,s.PAT_Date,s.Building_Name,s.Floor_Number,s.Room_Type,s.Site_Boundary,s.Shared,s.ETC_Site_ID,s.L_Access_Procedure,s.Site_Priority,s.Entry_Key,s.EKMS,s.HONEYWELL,s.MANUAL_KEY,s.ACCESS_CARD,s.PRIORITY,s.Cabinet_Location,s.Power_Source,s.Account_Number,s.Meter_Number,s.Counter,s.Room_Maintenance_Scope,s.RFS_Date,s.GPON_Migration_Date,s.GPON_Migration_Planned,s.PERMIT,s.SECURITY,s.ROOM_DIMENSION,s.RAISED_FLOOR,s.STANDBY_OULET,s.CONTACT_DETAILS,s.PROJECT_TYPE,s.REMARKS_CANCELLED_SITES,s.Store_Manager,s.Mobile_Number,s.Email,s.Store_Timing,s.FM_Company_Name,s.FM_Company_Contact,s.Security_Number_Email,s.Remarks,s.ring_number,s.moc_id,s.owner_access_ring_id,s.candidate_code, " +
                                                                     " mst_candidate_status.name as candidate_status_name,s.L_Site_Type,s.site_l_created_by_user, (case when ifnull(s.inactive,0) = 0 then 'Yes' else 'No' end) as Active, mst_site_owners.name as owner_name " +
                                                                     " from mst_site_logical s " +
                                                                     " left outer join mst_site_physical on mst_site_physical.id = s.Site_P_PK " +
                                                                     " left outer join mst_candidate_status on mst_candidate_status.id = s.candidate_status_pk " +
                                                                     " left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK " +
                                                                     " where 1=1 @0 " +
                                                                     " order by s.name ");

            m_ListGetSubQuery.Add(GetQuerySubType.List_SiteTimeRelated, "Select s.id, mst_site_physical.name as Site_p_name, s.name, s.Site_PK as physical_site_id, s.expirydate, s.fileattachment, (case when ifnull(s.inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                     " from mst_site_info s " +
                                                                     " left outer join mst_site_physical on mst_site_physical.id = s.Site_PK " +
                                                                     " where 1=1 @0 " +
                                                                     " order by s.name ");

            m_ListGetSubQuery.Add(GetQuerySubType.List_AssetSubGroup, "Select sg.id,sg.name,mst_ast_group.name as group_name, (case when ifnull(sg.inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                      " from mst_ast_sub_group sg " +
                                                                      " left outer join mst_ast_group on mst_ast_group.id = sg.group_id " +
                                                                      " where 1=1 @0 " +
                                                                      " order by sg.name ");


            m_ListGetSubQuery.Add(GetQuerySubType.List_Asset, "Select a.id, mst_country.name as Country_name, mst_ast_types.name as Asset_Type_name, a.Name, a.Asset_Group, a.Asset_SubGroup, a.Asset_Manufacturer, " +
                                                              " a.Asset_Supplier, a.Asset_Model_Number, a.Asset_Part_Number, (case when ifnull(a.inactive,0) = 0 then 'Yes' else 'No' end) as Active, a.updated_at " +
                                                              " from mst_ast_asset a " +
                                                              " left outer join mst_country on mst_country.id = a.Country_FK " +
                                                              " left outer join mst_ast_types on mst_ast_types.id = a.Asset__Type_FK " +
                                                              " where 1=1 @0 " +
                                                              " order by a.name ");


            m_ListGetSubQuery.Add(GetQuerySubType.List_InventoryWarehouses, "Select id,name,Inv_Warehouse_Address,Inv_WH_Latitude,Inv_WH_Longitude,Inv_WH_Type,Vendor_Name,Booking_Type,Fleet_no,Customer,Project,Area,Department,Vehicle_Make,Vehicle_Model,Vehicle_Colour,Vehicle_Description,Vehicle_Type,Contract_Start_Date, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active from mst_inv_warehouses where 1=1 @0 order by name ");

            m_ListGetSubQuery.Add(GetQuerySubType.List_InventoryItem, "Select i.id,i.IMM_ERP_Code,mst_country.name as country_name,mst_inv_type.name as type_name,mst_inv_category.name as category_name,i.IMM_Scope,i.name, " +
                                                                      " mst_inv_manufacturers.name as Manufacturer_name,i.IMM_Model_Number,i.IMM_Part_Number,i.IMM_Applicability,i.IMM_Minimum_Stock_Level, (case when ifnull(i.inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                      " from mst_inv_item i " +
                                                                      " left outer join mst_country on mst_country.id = i.IMM_Country_FK " +
                                                                      " left outer join mst_inv_type on mst_inv_type.id = i.IMM_Type_FK " +
                                                                      " left outer join mst_inv_category on mst_inv_category.id = i.IMM_Category_FK " +
                                                                      " left outer join mst_inv_manufacturers on mst_inv_manufacturers.id = i.IMM_Manufacturer_FK " +
                                                                      " where 1=1 @0 " +
                                                                      " order by i.name ");


            m_ListGetSubQuery.Add(GetQuerySubType.List_UserDocumentRule, "Select d.id,d.name,mst_departments.name as department_name,mst_sub_departments.name as sub_department_name,mst_designations.name as designation_name, d.function,mst_proficiency.name as proficiency_name,mst_user_document_types.name as user_document_type_name, (case when ifnull(d.inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                            " from mst_user_document_rules d " +
                                                                            " left outer join mst_departments on mst_departments.id = d.department_pk " +
                                                                            " left outer join mst_sub_departments on mst_sub_departments.id = d.sub_department_pk " +
                                                                            " left outer join mst_designations on mst_designations.id = d.designation_pk " +
                                                                            " left outer join mst_proficiency on mst_proficiency.id = d.proficiency_pk " +
                                                                            " left outer join mst_user_document_types on mst_user_document_types.id = d.user_document_type_pk " +
                                                                            " where 1=1 @0 " +
                                                                            " order by d.name ");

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

            m_ListGetSubQuery.Add(GetQuerySubType.List_UserCountry, "Select id,Short_Name,name,Location_Inf,Contact_Inf, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active from mst_country where 1=1 @0 order by name ");

            m_ListGetSubQuery.Add(GetQuerySubType.List_UserDepartment, "Select id,name,strict_wo_list, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active from mst_departments where 1=1 @0 order by name ");

            m_ListGetSubQuery.Add(GetQuerySubType.List_UserSubDepartment, "Select id,name,strict_wo_list, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active from mst_sub_departments where 1=1 @0 order by name ");

            m_ListGetSubQuery.Add(GetQuerySubType.List_UserCompany, "Select c.id,mst_country.name as Country_name,c.name,c.Company_Contact_Inf1,c.Company_Location_Inf1,c.Company_Property1, (case when ifnull(c.inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                    " from  mst_company c " +
                                                                    " left outer join mst_country on mst_country.id = c.Country_PK " +
                                                                    " where 1=1 @0 " +
                                                                    " order by name ");

            m_ListGetSubQuery.Add(GetQuerySubType.List_UserDocumentType, "Select id, name, warning_period, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                        " from mst_user_document_types " +
                                                                        " where 1=1 @0 " +
                                                                        " order by name ");

            m_ListGetSubQuery.Add(GetQuerySubType.List_Project, "Select p.id,mst_business_categories.name as Business_Category_name,mst_company.name as Company_name " +
                                                                " ,p.name,p.Project_Start_Date,p.Project_End_Date,(case when ifnull(p.strict_wo_list,0) = 1 then 'Yes' else 'No' end) as strict_wo_list, mst_site_owners.name as site_owner_name, (case when ifnull(p.inactive,0) = 0 then 'Yes' else 'No' end) as Active from " +
                                                                " mst_projects p " +
                                                                " left outer join mst_business_categories on mst_business_categories.id = p.Business_Category_FK " +
                                                                " left outer join mst_company on mst_company.id = p.Company_FK " +
                                                                " left outer join mst_site_owners on mst_site_owners.id = p.owner_pk " +
                                                                " where 1=1 @0 " +
                                                                " order by name ");

            m_ListGetSubQuery.Add(GetQuerySubType.List_ProjectUnitDeliverable, "Select id,name,UOD_Default_Rate, (case when ifnull(inactive,0) = 0 then 'Yes' else 'No' end) as Active from mst_unit_deliverable where 1=1 @0 order by name ");


            m_ListGetSubQuery.Add(GetQuerySubType.List_ProjectDeliverables, "Select pd.id,mst_projects.name as Projects_name,mst_unit_deliverable.name as Unit_Of_Deliverable_name,pd.name,pd.Rate,pd.Site_FK,pd.Deliverable_Quantity,pd.Due_Date,mst_currencies.name as currencies_name, (case when ifnull(pd.inactive,0) = 0 then 'Yes' else 'No' end) as Active from " +
                                                                            "  mst_project_deliverables pd " +
                                                                            " left outer join mst_projects on mst_projects.id = pd.Projects_FK " +
                                                                            " left outer join mst_unit_deliverable on mst_unit_deliverable.id = pd.Unit_Of_Deliverable_FK " +
                                                                            " left outer join mst_currencies on mst_currencies.id = pd.currencies_FK " +
                                                                            " where 1=1 @0  " +
                                                                            " order by name ");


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


            m_ListGetSubQuery.Add(GetQuerySubType.List_WorkOrderTemplate, " select t.id, t.template_name as name, mst_business_categories.name as Business_Category_Name, mst_wo_category.name as workorder_category_name, t.description, " +
                                                                        " mst_departments.name as Department_Name, mst_sub_departments.name as Sub_Department_Name, t.Discarded_Template " +
                                                                        " from et_work_order t " +
                                                                        " left outer join mst_business_categories on mst_business_categories.id = t.Business_Category_PK " +
                                                                        " left outer join mst_wo_category on mst_wo_category.id = t.WO_Category " +
                                                                        " left outer join mst_departments on mst_departments.id = t.Department_PK " +
                                                                        " left outer join mst_sub_departments on mst_sub_departments.id = t.Sub_Department_PK " +
                                                                        " where t.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrderTemplate + " order by t.Date_Created desc ");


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


            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_FLMTemplate, " select T.ID, concat(mst_departments.name, '-', mst_sub_departments.name, '-', T.template_name) as name " +
                                                                        " from et_work_order T " +
                                                                        " left outer join mst_departments on mst_departments.id = T.Department_PK " +
                                                                        " left outer join mst_sub_departments on mst_sub_departments.id = T.sub_Department_PK " +
                                                                        " where T.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrderTemplate + " And ifnull(T.frequency, 0) > 0 @0 ");

            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_SurveyTemplate, "Select id, description as name " +
                                                                          " from mst_survey S " +
                                                                          " where 1=1 @0 " +
                                                                          " order by name");

            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_AssetSubGroup, "Select id, name, group_id " +
                                                                          " from mst_ast_sub_group sg " +
                                                                          " where 1=1 @0 " +
                                                                          " order by name ");

            m_ListGetSubQuery.Add(GetQuerySubType.ShortList_SnagPriority, " select id, name, SLA_minutes " +
                                                                        " from mst_snag_priority s " +
                                                                        " where 1=1 @0 " +
                                                                        " order by name ");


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


            m_ListGetSubQuery.Add(GetQuerySubType.List_Snag, "select s.id, s.document_type, s.document_id, s.document_type_name, s.vno, s.description, (case when s.status = 1 then 'Closed' else 'Open' end) as status, mst_users.name as user_name, " +
                                                            " (select group_concat(mst_users.name) from et_document_users left outer join mst_users on mst_users.id = et_document_users.user_id where et_document_users.vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and et_document_users.vid = s.id) as assigned_to, " +
                                                            " s.assigned_date, s.closed_date, mst_site_logical.name as site_l_name, s.site_l_id " +
                                                            " from et_snag s " +
                                                            " left outer join mst_users on mst_users.id = s.user_id " +
                                                            " left outer join mst_site_logical on mst_site_logical.id = s.site_l_id " +
                                                            " where 1 = 1 @0 " +
                                                            " order by s.id desc ");

            m_ListGetSubQuery.Add(GetQuerySubType.GetNotification_RequestRejected, " select count(*) as cnt " +
                                                                                   " from et_request " +
                                                                                   " where user_id = @0 " +
                                                                                   " and status_pk = " + (int)ZENDAFENRequestStatus.Rejected);

            m_ListGetSubQuery.Add(GetQuerySubType.GetNotification_UserDepartmentAssistanceRequired, " select count(*) as cnt " +
                                                                                                     " from mst_users u " +
                                                                                                     " where u.department_id = (select department_id from mst_users where id = @0) " +
                                                                                                     " and ifnull(assistance_required, 0) = 1 ");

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


            m_ListGetSubQuery.Add(GetQuerySubType.List_UserDocument, "select ud.*, mst_users.name as user_name, mst_user_document_types.name as document_type_name " +
                                                                    " from et_user_documents ud " +
                                                                    " left outer join mst_users on mst_users.id = ud.user_pk " +
                                                                    " left outer join mst_user_document_types on mst_user_document_types.id = ud.document_type_pk " +
                                                                    " where 1=1 @0 ");


            m_ListGetSubQuery.Add(GetQuerySubType.List_DocumentAttachment, " Select document_id, id, description, file_name, url, updated_at, type " +
                                                                        " from et_document_attachment " +
                                                                        " where document_type = @0 @1 " +
                                                                        " order by id desc ");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_Attachment, m_ListGetSubQuery[GetQuerySubType.List_DocumentAttachment]);

            m_ListGetSubQuery.Add(GetQuerySubType.GetDocumentAttachment, " Select file_name, dir_path from et_document_attachment where id in (@0) order by id desc ");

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
                                                                     " left outer join et_users_status st on st.id = (select id from et_users_status where PK_User = u.id order by Status_date limit 1) " +
                                                                      " where 1=1 " +
                                                                      " order by u.name ");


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


            m_ListGetSubQuery.Add(GetQuerySubType.GetSiteSelectionList, " select p_site.id as physical_site_id, mst_site_owners.name as owner_name, p_site.name as site_code, p_site.Site_Category, p_site.Site_Type, l_site.Gen2, " +
                                                                        " l_site.id as logical_site_id, l_site.Gen3, l_site.LTE, p_site.Region, p_site.Area, l_site.Sub_Area, p_site.Address, l_site.Building_Name, l_site.Floor_Number, l_site.Room_Type " +
                                                                        " from mst_site_physical p_site " +
                                                                        " left outer join mst_site_owners on mst_site_owners.id = p_site.Owner_PK " +
                                                                        " left outer join mst_site_logical l_site on l_site.Site_P_PK = p_site.id " +
                                                                        " order by owner_name ");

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

            m_ListGetSubQuery.Add(GetQuerySubType.Get_AssetForSite, " select asset.id, asset.Asset_Master_FK, mst_ast_types.name as asset_type, mst_ast_asset.name as asset_name, mst_ast_asset.Asset_Model_Number, mst_ast_asset.Asset_Part_Number, " +
                                                                  " mst_inv_manufacturers.name as Manufacturer_name, asset.Assets_Quantity " +
                                                                  " from et_assets asset " +
                                                                  " left outer join mst_ast_asset on mst_ast_asset.id = asset.Asset_Master_FK " +
                                                                  " left outer join mst_ast_types on mst_ast_types.id = mst_ast_asset.Asset__Type_FK " +
                                                                  " left outer join mst_inv_manufacturers on mst_inv_manufacturers.id = asset.manufacturer_id " +
                                                                  " where asset.Site_L_PK = @0 ");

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

            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_SiteLogical, "select " +
                                                                                  " (select count(*) from et_work_order where ifnull(site_l_pk, 0) = @0) + " +
                                                                                  " (select count(*) from et_request where ifnull(site_l_pk, 0) = @0) + " +
                                                                                  " (select count(*) from et_survey where ifnull(site_l_pk, 0) = @0) " +
                                                                                  " as cnt ");

            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_SitePhysical, "select " +
                                                                                  " (select count(*) from et_work_order where ifnull(Site_PK, 0) = @0) + " +
                                                                                  " (select count(*) from et_request where ifnull(site_p_pk, 0) = @0) + " +
                                                                                  " (select count(*) from mst_site_logical where ifnull(Site_P_PK, 0) = @0) " +
                                                                                  " as cnt ");

            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_RequestCategory, " select count(*) as cnt from et_request where ifnull(category_pk, 0) = @0 ");
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_RequestDescriptionType, " select count(*) as cnt from et_request where ifnull(request_description_type_id, 0) = @0 ");
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_RequestOrganization, " select count(*) as cnt from et_request where ifnull(organization_pk, 0) = @0 ");
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_RequestPriority, " select count(*) as cnt from et_request where ifnull(priority_pk, 0) = @0 ");
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_SnagPriority, " select count(*) as cnt from et_snag where ifnull(priority_id, 0) = @0 ");
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_RequestSeverity, " select count(*) as cnt from et_request where ifnull(severity_pk, 0) = @0 ");
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_RequestStatus, " select count(*) as cnt from et_request where ifnull(status_pk, 0) = @0 ");
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_RequestType, " select count(*) as cnt from et_request where ifnull(request_type_pk, 0) = @0 ");
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_WorkOrderCategory, " select count(*) as cnt from et_work_order where ifnull(wo_category_pk, 0) = @0 ");
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_WorkOrderStatus, " select count(*) as cnt from et_work_order where ifnull(wo_status_pk, 0) = @0 ");
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_WorkOrderTaskAction, " select count(*) as cnt from et_document_tasks where ifnull(FK_task_action_PK, 0) = @0 ");
            m_ListGetSubQuery.Add(GetQuerySubType.IsTransactionExist_SurveyTemplate, " select count(*) as cnt from et_survey_values where ifnull(survey_template_id, 0) = @0 ");


            m_ListGetSubQuery.Add(GetQuerySubType.GetIDFromName, "select id from @0 where 1=1 @1; ");

            m_ListGetSubQuery.Add(GetQuerySubType.VerifyOldPassword, " Select mst_users.Userid " +
                                                                                                " from mst_users " +
                                                                                                " left outer join websecurityusers on websecurityusers.userid = mst_users.Userid " +
                                                                                                " where ifnull(mst_users.inactive, 0) = 0 " +
                                                                                                " and mst_users.Userid = @0 and websecurityusers.Password = @1 ");

            m_ListGetSubQuery.Add(GetQuerySubType.GetWorkOrderNumber, "select max(vno) + 1 as max_vno from et_work_order");
            m_ListGetSubQuery.Add(GetQuerySubType.GetRequestNumber, "select max(id) + 1 as max_vno from et_request ");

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

            m_ListGetSubQuery.Add(GetQuerySubType.SearchSiteDetail, " select site_p.id as phy_site_id, site_p.name as phy_site_code, site_l.id as log_site_id, site_l.name as log_site_code, site_p.Region, site_p.Address, site_l.Room_Type, " +
                                                                  " site_p.Site_Category, site_p.Site_Type, site_l.GID, site_l.Floor_Number, site_l.Building_Name " +
                                                                  " from mst_site_logical site_l " +
                                                                  " left outer join mst_site_physical site_p on site_p.id = site_l.Site_P_PK " +
                                                                  " left outer join mst_site_owners on mst_site_owners.id = site_p.Owner_PK " +
                                                                  " where 1 = 1 @0 " +
                                                                  " order by phy_site_code, log_site_code limit 25 ");
        #endregion

        #region Display Master Data

            m_ListGetSubQuery.Add(GetQuerySubType.Display_CommonMaster, " select * from @0 where id = @1");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_RequestPriorityMaster, "select * from mst_req_priority where id = @0");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_SnagPriorityMaster, "select * from mst_snag_priority where id = @0");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_AssetSubGroupMaster, "select mst_ast_sub_group.*, mst_ast_group.name as group_name " +
                                                                               " from mst_ast_sub_group " +
                                                                               " left outer join mst_ast_group on mst_ast_group.id = mst_ast_sub_group.group_id " +
                                                                               " where mst_ast_sub_group.id = @0");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_DepartmentMaster, "select * from mst_departments where id = @0");


            m_ListGetSubQuery.Add(GetQuerySubType.Display_RequestSubCategoryMaster, "select sc.*, mst_req_category.name as category_name " +
                                                                                  " from mst_req_description_type sc " +
                                                                                  " left outer join mst_req_category on mst_req_category.id = sc.category_id " +
                                                                                  " where sc.id = @0 ");


            m_ListGetSubQuery.Add(GetQuerySubType.Display_SubDepartmentMaster, "select * from mst_sub_departments where id = @0");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_CompanyMaster, "select c.*, mst_country.name as country_name " +
                                                                        " from mst_company c " +
                                                                        " left outer join mst_country on mst_country.id = c.Country_PK " +
                                                                        " where c.id = @0");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_CountryMaster, "select * from mst_country where id = @0");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_DocumentNotes, "select * from et_document_notes where vtype = @0 @1 order by id desc");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_DocumentTask, "Select t.*, mst_wo_task_action.name as task_action_name, mst_users.name as approved_by_name " +
                                                                        " from et_document_tasks t " +
                                                                        " left outer join mst_wo_task_action on mst_wo_task_action.id = t.FK_task_action_PK " +
                                                                        " left outer join mst_users on mst_users.id = t.approved_by_id " +
                                                                        " where t.vtype = @0 @1 " +
                                                                        " order by t.id desc ");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_DocumentSTC, "select stc.*, cat.id as catId, cat.name as catagory,mfg.name as manufacturer , mfg.id as mfgID, mst_inv_type.name as IMM_Type_name, mst_inv_item.name as ItemName,mst_inv_item.IMM_Applicability,mst_inv_item.IMM_Scope " +
                                                                       " from et_document_stc stc " +
                                                                       " left outer join mst_inv_type on mst_inv_type.id = stc.IMM_Type_FK " +
                                                                       " left outer join mst_inv_item on mst_inv_item.id = stc.IMM_PK " +
                                                                       " left outer join mst_inv_manufacturers mfg on mfg.id = mst_inv_item.IMM_Manufacturer_FK " +
                                                                       " left outer join mst_inv_category cat on cat.id = mst_inv_item.IMM_Category_FK " +
                                                                       " where stc.vtype = @0 @1 " +
                                                                       " order by stc.id desc ");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_DocumentAsset, "select ast.*, mfg.name as manufacturer, mfg.id as mfgID, mst_ast_asset.name as asset_name " +
                                                                        " from et_document_asset ast " +
                                                                        " left outer join mst_ast_asset on mst_ast_asset.id = ast.asset_id " +
                                                                        " left outer join mst_inv_manufacturers mfg on mfg.id = mst_ast_asset.Asset_Manufacturer_ID " +
                                                                        " where ast.vtype = @0 @1 " +
                                                                        " order by ast.id desc ");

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

            m_ListGetSubQuery.Add(GetQuerySubType.Display_DocumentUsers, m_ListGetSubQuery[GetQuerySubType.Display_DocumentUser]);

            m_ListGetSubQuery.Add(GetQuerySubType.Display_UnitDeliverableMaster, "select * from mst_unit_deliverable where id = @0");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_ProjectDeliverablesMaster, " select PD.*, mst_projects.name as project_name, mst_unit_deliverable.name as Unit_Of_Deliverable_Name, mst_site_physical.name as Site_Name, mst_currencies.Name as currencies_Name " +
                                                                                    " From mst_project_deliverables PD " +
                                                                                    " left outer join mst_projects on mst_projects.id = PD.Projects_FK " +
                                                                                    " left outer join mst_unit_deliverable on mst_unit_deliverable.id = PD.Unit_Of_Deliverable_FK " +
                                                                                    " left outer join mst_site_physical on mst_site_physical.id = PD.Site_FK " +
                                                                                    " left outer join mst_currencies on mst_currencies.id = PD.currencies_FK " +
                                                                                    " where PD.id = @0 ");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_SitePhysicalMaster, " select s.*, mst_site_owners.name as Owner_Name, mst_country.name as Country_Name " +
                                                                            " from mst_site_physical s " +
                                                                            " left outer join mst_site_owners on mst_site_owners.id = s.Owner_PK " +
                                                                            " left outer join mst_country on mst_country.id = s.Country " +
                                                                            " where s.id = @0 ");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_SiteLogicalMaster, " select p.*, mst_site_physical.name as Site_P_Name, mst_candidate_status.name as candidate_status_name " +
                                                                             " from mst_site_logical p " +
                                                                             " left outer join mst_site_physical on mst_site_physical.id = p.Site_P_PK " +
                                                                             " left outer join mst_candidate_status on mst_candidate_status.id = p.candidate_status_pk " +
                                                                             " where p.id = @0 ");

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

            m_ListGetSubQuery.Add(GetQuerySubType.Display_ProjectMaster, "select p.*,mst_business_categories.name as business_category_name,mst_company.name as company_name,mst_site_owners.name as site_owner_name " +
                                                                        " from mst_projects p " +
                                                                        " left outer join mst_business_categories on mst_business_categories.id = p.Business_Category_FK " +
                                                                        " left outer join mst_company on mst_company.id = p.Company_FK " +
                                                                        " left outer join mst_site_owners on mst_site_owners.id = p.owner_pk " +
                                                                        " where p.id = @0 ");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_AssetMaster, "select a.*, mst_country.name as country_name, mst_ast_types.name as asset_type_name, mst_ast_group.name as Asset_Group_Name, mst_ast_sub_group.name as Asset_SubGroup_Name, mst_inv_manufacturers.name as Asset_Manufacturer_Name " +
                                                                      " from mst_ast_asset a " +
                                                                      " left outer join mst_country on mst_country.id = a.Country_FK " +
                                                                      " left outer join mst_ast_types on mst_ast_types.id = a.Asset__Type_FK " +
                                                                      " left outer join mst_ast_group on mst_ast_group.id = a.Asset_Group_ID " +
                                                                      " left outer join mst_ast_sub_group on mst_ast_sub_group.id = a.Asset_SubGroup_ID " +
                                                                      " left outer join mst_inv_manufacturers on mst_inv_manufacturers.id = a.Asset_Manufacturer_ID " +
                                                                      " where a.id = @0 ");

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


            m_ListGetSubQuery.Add(GetQuerySubType.Display_SurveyValues, "select * from et_survey_values where document_type = @0 and document_id = @1 and survey_template_id = @2 ");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_UserDocument, "select ud.*, mst_users.name as user_name, mst_user_document_types.name as document_type_name " +
                                                                        " from et_user_documents ud " +
                                                                        " left outer join mst_users on mst_users.id = ud.user_pk " +
                                                                        " left outer join mst_user_document_types on mst_user_document_types.id = ud.document_type_pk " +
                                                                        " where ud.id = @0 ");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_GeneralConfiguration, "Select * from con_general");

            m_ListGetSubQuery.Add(GetQuerySubType.GetSnagListForUser, "select s.*, mst_users.name as user_name, (Case IFNULL(s.status,0) " + GetEnumCaseQuery(typeof(ZENDAFENRequestStatus)) + " end) as status_name, mst_site_logical.name as site_l_name " +
                                                                      " from et_snag s " +
                                                                      " left outer join mst_users on mst_users.id = s.user_id " +
                                                                      " left outer join mst_site_logical on mst_site_logical.id = s.site_l_id " +
                                                                      " where s.status Not in (" + (int)ZENDAFENSnagStatus.Closed + ", " + (int)ZENDAFENSnagStatus.Rejected + ") and s.id in (select vid from et_document_users where vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and user_id = @0) " +
                                                                      " order by s.id desc ");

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


            m_ListGetSubQuery.Add(GetQuerySubType.Display_SnagDescription, "select s.description " +
                                                                          " from et_snag s " +
                                                                          " where s.document_type = @0 and s.document_id = @1 ");


            m_ListGetSubQuery.Add(GetQuerySubType.Display_AssetTransaction, " select a.*, mst_site_logical.name as Site_L_name, mst_ast_asset.name as Asset_Master_name, mst_inv_manufacturers.name as manufacturer_name, mst_ast_group.name as group_name, mst_ast_sub_group.name as sub_group_name " +
                                                                          " from et_assets a " +
                                                                          " left outer join mst_site_logical on mst_site_logical.id = a.Site_L_PK " +
                                                                          " left outer join mst_ast_asset on mst_ast_asset.id = a.Asset_Master_FK " +
                                                                          " left outer join mst_inv_manufacturers on mst_inv_manufacturers.id = a.manufacturer_id " +
                                                                          " left outer join mst_ast_group on mst_ast_group.id = a.group_id " +
                                                                          " left outer join mst_ast_sub_group on mst_ast_sub_group.id = a.sub_group_id " +
                                                                          " where a.id = @0 ");


            m_ListGetSubQuery.Add(GetQuerySubType.Display_WarehousesMaster, "select * from mst_inv_warehouses " +
                                                                           " where id = @0 ");


            m_ListGetSubQuery.Add(GetQuerySubType.Display_InventoryItemMaster, "select I.*, mst_country.name as country_name,mst_inv_type.name as type_name,mst_inv_category.name as category_name,mst_inv_manufacturers.name as manufacturers_name " +
                                                                             " from mst_inv_item I " +
                                                                             " left outer join mst_country on mst_country.id = I.IMM_Country_FK " +
                                                                             " left outer join mst_inv_type on mst_inv_type.id = I.IMM_Type_FK " +
                                                                             " left outer join mst_inv_category on mst_inv_category.id = I.IMM_Category_FK " +
                                                                             " left outer join mst_inv_manufacturers on mst_inv_manufacturers.id = I.IMM_Manufacturer_FK " +
                                                                             " where I.id = @0 ");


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


            m_ListGetSubQuery.Add(GetQuerySubType.Display_WorkOrderTaskMaster, "select w.* " +
                                                                              " from mst_wo_task w " +
                                                                              " where w.id = @0 ");


            m_ListGetSubQuery.Add(GetQuerySubType.Display_UserDocumentTypesMaster, "select * from mst_user_document_types where id = @0");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_SiteTimeRelatedMaster, "select T.*,mst_site_physical.name as Physical_Site_Name " +
                                                                               " from mst_site_info T " +
                                                                               " left outer join  mst_site_physical on mst_site_physical.id = T.Site_PK " +
                                                                               " where T.id = @0 ");


            m_ListGetSubQuery.Add(GetQuerySubType.Display_UserDocumentRuleMaster, "select U.*,mst_departments.name as Department_Name,mst_sub_departments.name as Sub_Department_Name,mst_designations.name as Designation_Name,mst_proficiency.name as Proficiency_Name,mst_user_document_types.name as User_document_type " +
                                                                                " from mst_user_document_rules U " +
                                                                                " left outer join  mst_departments on mst_departments.id = U.department_pk " +
                                                                                " left outer join  mst_sub_departments on mst_sub_departments.id = U.sub_department_pk " +
                                                                                " left outer join  mst_designations on mst_designations.id = U.designation_pk " +
                                                                                " left outer join  mst_proficiency on mst_proficiency.id = U.proficiency_pk " +
                                                                                " left outer join  mst_user_document_types on mst_user_document_types.id = U.user_document_type_pk " +
                                                                                " where U.id = @0 ");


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


            m_ListGetSubQuery.Add(GetQuerySubType.Display_UDF_Configuration, "Select * from con_udf where master_type = @0 order by sequence");
            m_ListGetSubQuery.Add(GetQuerySubType.Display_Survey_Configuration, "Select * from mst_survey where id = @0");
            m_ListGetSubQuery.Add(GetQuerySubType.Display_UDF, "select * from et_udf where master_type = @0 and master_id = @1");


            m_ListGetSubQuery.Add(GetQuerySubType.DisplayUserStatus, " select u.active_on_shift, u.assistance_required, mst_vehicle.id as vehicle_id, mst_vehicle.name as vehicle_no, user_st.Status_id, (Case IFNULL(user_st.Status_id,0) " + GetEnumCaseQuery(typeof(ZENDAFENUserStatus)) + " end) as status_name " +
                                                                     " , user_st.updated_at " +
                                                                     " from mst_users u " +
                                                                     " left outer join et_vehicles_history v on v.id = (select id from et_vehicles_history where User_PK = u.id and year(updated_at) = year(now()) and month(updated_at) = month(now()) and day(updated_at) = day(now()) Order by updated_at desc limit 1) " +
                                                                     " left outer join mst_inv_warehouses mst_vehicle on mst_vehicle.id = v.Vehicle_PK  " +
                                                                     " left outer join et_users_status user_st on user_st.id = (select id from et_users_status where PK_User = u.id and year(updated_at) = year(now()) and month(updated_at) = month(now()) and day(updated_at) = day(now()) Order by updated_at desc limit 1) " +
                                                                     " where u.id = @0; ");

            m_ListGetSubQuery.Add(GetQuerySubType.Display_UserGroupRights, "select object_type from con_user_group_rights where user_group_id = @0");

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

            m_ListGetSubQuery.Add(GetQuerySubType.PrintDocument_WorkOrderNotes, "select * from et_document_notes where vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and vid = @0 order by updated_at");

            m_ListGetSubQuery.Add(GetQuerySubType.PrintDocument_WorkOrderTask, "Select t.*, mst_wo_task_action.name as task_action_name " +
                                                                              " from et_document_tasks t " +
                                                                              " left outer join mst_wo_task_action on mst_wo_task_action.id = t.FK_task_action_PK " +
                                                                              " where t.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and t.vid in (@0) " +
                                                                              " order by t.taskorder ");

            m_ListGetSubQuery.Add(GetQuerySubType.PrintDocument_WorkOrderSTC, "select stc.*, mst_inv_type.name as IMM_Type_name " +
                                                                             " from et_document_stc stc " +
                                                                             " left outer join mst_inv_type on mst_inv_type.id = stc.IMM_Type_FK " +
                                                                             " where stc.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and stc.vid in (@0) ");

            m_ListGetSubQuery.Add(GetQuerySubType.PrintDocument_WorkOrderUser, " select u.User_PK, mst_users.name as user_name, u.workunits, mst_users.department_id, mst_departments.name as department_name, " +
                                                                                   " mst_users.subdepartment_id, mst_sub_departments.name as sub_department_name, mst_users.designation_id, mst_designations.name as designation_name, " +
                                                                                   " mst_users.function, mst_users.mobile_no_1, mst_users.mobile_no_2, mst_users.team " +
                                                                                   " from et_document_users u " +
                                                                                   " left outer join mst_users on mst_users.id = u.user_id " +
                                                                                   " left outer join mst_departments on mst_departments.id = mst_users.department_id " +
                                                                                   " left outer join mst_sub_departments on mst_sub_departments.id = mst_users.subdepartment_id " +
                                                                                   " left outer join mst_designations on mst_designations.id = mst_users.designation_id " +
                                                                                   " where u.vtype = " + (int)ZENDAFENMenuMaster.EtWorkOrder + " and u.vid in (@0) ");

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

            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_UserPendingDocument, " select u.name, u.id, u.mobile_no_1, u.fenlavio_email, mst_departments.name as department, mst_sub_departments.name as sub_department, mst_designations.name as designation, " +
                                                                         " mst_user_document_types.name as document_type, doc.date_expiry " +
                                                                         " from mst_users u " +
                                                                         " left outer join mst_departments on mst_departments.id = u.department_id " +
                                                                         " left outer join mst_sub_departments on mst_sub_departments.id = u.subdepartment_id " +
                                                                         " left outer join mst_designations on mst_designations.id = u.designation_id " +
                                                                         " left outer join mst_user_document_rules r on (ifnull(r.department_pk, 0) = ifnull(u.department_id, 0) and ifnull(r.designation_pk, 0) = ifnull(u.designation_id, 0)) " +
                                                                         " left outer join mst_user_document_types on mst_user_document_types.id = r.user_document_type_pk " +
                                                                         " left outer join et_user_documents doc on doc.id = (select id from et_user_documents where user_pk = u.id and document_type_pk = r.user_document_type_pk) " +
                                                                         " where mst_user_document_types.id is not null " +
                                                                         " And (doc.id is null OR (doc.date_expiry is not null and doc.date_expiry <= now()) ) " +
                                                                         " @0 " +
                                                                         " order by name, id ");

            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_PhysicalSiteRegister, "Select mst_site_owners.name as Owner_name, s.Site_Category, s.Site_Type, s.name, s.Latitude, s.Longitude, mst_country.name as country_name, s.Region, " +
                                                                         " s.Area, s.Address, s.Road_access, s.Access_Procedure, s.Notes, s.site_p_created_by_user, (case when ifnull(s.inactive,0) = 0 then 'Yes' else 'No' end) as Active, s.updated_at " +
                                                                         " from mst_site_physical s " +
                                                                         " left outer join mst_site_owners on mst_site_owners.id = s.Owner_PK " +
                                                                         " left outer join mst_country on mst_country.id = s.Country " +
                                                                         " left outer join mst_site_categories on mst_site_categories.name = s.Site_Category " +
                                                                         " where 1=1 @0 " +
                                                                         " order by s.name ");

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

            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_SiteTimeRelatedRegister, "Select s.id, mst_site_physical.name as Site_p_name, s.name, s.Site_PK as physical_site_id, s.expirydate, s.fileattachment, (case when ifnull(s.inactive,0) = 0 then 'Yes' else 'No' end) as Active " +
                                                                             " from mst_site_info s " +
                                                                             " left outer join mst_site_physical on mst_site_physical.id = s.Site_PK " +
                                                                             " left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK " +
                                                                             " left outer join mst_site_categories on mst_site_categories.name = mst_site_physical.Site_Category " +
                                                                             " where 1=1 @0 " +
                                                                             " order by s.name ");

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


            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_SnagRegister, "select s.document_type_name, s.vno, s.description, (case when s.status = 1 then 'Closed' else 'Open' end) as status, mst_users.name as user_name, " +
                                                                    " (select group_concat(mst_users.name) from et_document_users left outer join mst_users on mst_users.id = et_document_users.user_id where et_document_users.vtype = " + (int)ZENDAFENMenuMaster.EtSnag + " and et_document_users.vid = s.id) as assigned_to, " +
                                                                    " s.assigned_date, s.closed_date, mst_site_logical.name as site_l_name, s.site_l_id " +
                                                                    " from et_snag s " +
                                                                    " left outer join mst_users on mst_users.id = s.user_id " +
                                                                    " left outer join mst_site_logical on mst_site_logical.id = s.site_l_id " +
                                                                    " where 1=1 @0 " +
                                                                    " and s.updated_at >= @1 and s.updated_at <= @2 ");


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

            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_SurveyRegister, " select (case sv.document_type when " + (int)ZENDAFENMenuMaster.EtWorkOrder + " then 'Work Order' when " + (int)ZENDAFENMenuMaster.EtSurvey + " then 'Survey Transaction' else 'Others' end) as document_type, " +
                                                                    " (case sv.document_type when " + (int)ZENDAFENMenuMaster.EtWorkOrder + " then wo.vno when " + (int)ZENDAFENMenuMaster.EtSurvey + " then survey.id else 0 end) as document_no, mst_site_logical.id as logical_site_code, mst_site_physical.id as physical_site_id, mst_site_physical.name as physical_site_code, " +
                                                                    " mst_site_owners.name as owner_name, @4 " +
                                                                    " from et_survey_values sv " +
                                                                    " left outer join et_work_order wo on (wo.id = sv.document_id and sv.document_type = " + (int)ZENDAFENMenuMaster.EtWorkOrder + ") " +
                                                                    " left outer join et_survey survey on (survey.id = sv.document_id and sv.document_type = " + (int)ZENDAFENMenuMaster.EtSurvey + ") " +
                                                                    " left outer join mst_site_logical on mst_site_logical.id = (case sv.document_type when " + (int)ZENDAFENMenuMaster.EtWorkOrder + " then wo.Site_L_PK when " + (int)ZENDAFENMenuMaster.EtSurvey + " then survey.site_l_pk else 0 end) " +
                                                                    " left outer join mst_site_physical on mst_site_physical.id = mst_site_logical.Site_P_PK " +
                                                                    " left outer join mst_site_owners on mst_site_owners.id = mst_site_physical.Owner_PK " +
                                                                    " where 1 = 1 @0 " +
                                                                    " and survey.@3 is not null and survey.@3 >= @1 and survey.@3 <= @2 ");

    #endregion

    #region DashboardWidget
        m_ListGetSubQuery.Add(GetQuerySubType.Rpt_DashboardWidget_Request_PrioritySubCategoryBasedCount, " select subcat.name as sub_category_name, count(*) as cnt " +
                                                                                                         " from et_request r " +
                                                                                                         " left outer join mst_req_description_type subcat on subcat.id = r.request_description_type_id " +
                                                                                                         " where r.date_logged >= @0 and r.date_logged <= @1 @2 " +
                                                                                                         " group by subcat.name ");


            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_DashboardWidget_Request_WeeklyCountWithSLA, " select timestampdiff(week, '2019-03-01', r.date_logged) week_no, count(*) as cnt, " +
                                                                                                   " (sum(case when r.completion_minute <= r.sla then 1 else 0 end) / count(*)) * 100 as sla_acheived " +
                                                                                                   " from et_request r " +
                                                                                                   " where r.date_logged >= @0 and r.date_logged <= @1 @2 " +
                                                                                                   " group by timestampdiff(week, @0, r.date_logged) " +
                                                                                                   " having count(*) > 0 ");

            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_DashboardWidget_Request_PriorityCategoryBasedSerNonSerCount, " select mst_req_category.name as category_name, " +
                                                                                                                  " sum(case when ifnull(r.service_impact, 0) = 1 then 1 else 0 end) as cntAffecting, " +
                                                                                                                  " sum(case when ifnull(r.service_impact, 0) = 0 then 1 else 0 end) as cntNonAffecting " +
                                                                                                                  " from et_request r " +
                                                                                                                  " left outer join mst_req_category on mst_req_category.id = r.category_pk " +
                                                                                                                  " where r.date_logged >= @0 and r.date_logged <= @1 @2 " +
                                                                                                                  " Group by mst_req_category.name ");

            m_ListGetSubQuery.Add(GetQuerySubType.Rpt_DashboardWidget_Request_PriorityCategoryBasedOpenCloseCount, " select mst_req_category.name as category_name, " +
                                                                                                                   " sum(case when ifnull(r.status_pk, 0) Not in (" + (int)ZENDAFENRequestStatus.Closed + ", " + (int)ZENDAFENRequestStatus.Rejected + ") then 1 else 0 end) as cntOpen, " +
                                                                                                                   " sum(case when ifnull(r.status_pk, 0) in (" + (int)ZENDAFENRequestStatus.Closed + ", " + (int)ZENDAFENRequestStatus.Rejected + ") then 1 else 0 end) as cntClosed " +
                                                                                                                   " from et_request r " +
                                                                                                                   " left outer join mst_req_category on mst_req_category.id = r.category_pk " +
                                                                                                                   " where r.date_logged >= @0 and r.date_logged <= @1 @2 " +
                                                                                                                   " Group by mst_req_category.name ");
    #endregion
        }

        private static void PopulateAllSetSubQueries()
        {
            m_ListSetSubQuery.Add(SetQuerySubType.Save_ActionLog, " insert into et_action_log (updated_at, user_id, document_id, document_type, action_datetime, action_type, action_type_name, error_code, description, reference_no) " +
                                                                  " values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9) ");
        }
    }
}
