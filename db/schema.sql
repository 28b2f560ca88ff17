-- Schema of the back end: every table and column that the SQL in src/ reads or writes.
-- Columns are nullable: the code writes 0 for no reference and '0000-00-00 00:00:00' or NULL for no date.

CREATE TABLE `con_general` (
  `config_type` int NULL,
  `config_value` text NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `con_report_columns` (
  `report_type` int NULL,
  `view_id` int NULL,
  `sequence` int NULL,
  `col_name` varchar(255) NULL,
  `col_caption` varchar(255) NULL,
  `col_width` int NULL,
  `col_group_index` int NULL,
  `col_total_required` tinyint(1) NULL,
  `col_type` int NULL,
  `updated_at` datetime NULL,
  `report_type_name` varchar(100) NULL
);

CREATE TABLE `con_report_views` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `report_type` int NULL,
  `name` varchar(255) NULL,
  `is_default` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `con_udf` (
  `master_type` int NULL,
  `sequence` int NULL,
  `description` varchar(255) NULL,
  `data_type` int NULL,
  `selection_items` text NULL,
  `allow_blank` tinyint(1) NULL,
  `applicable` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `con_user_group_rights` (
  `user_group_id` int NULL,
  `object_type` int NULL,
  `updated_at` datetime NULL,
  `object_type_name` varchar(100) NULL
);

CREATE TABLE `et_assets` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Site_L_PK` int NULL,
  `Asset_Master_FK` int NULL,
  `manufacturer_id` int NULL,
  `group_id` int NULL,
  `sub_group_id` int NULL,
  `Serial_Number` varchar(255) NULL,
  `Label` varchar(255) NULL,
  `Assets_Quantity` varchar(50) NULL,
  `Modified_Date` datetime NULL,
  `Custom_Spec` text NULL,
  `Custom_Parameters` text NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `et_document_asset` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `vtype` int NULL,
  `vid` int NULL,
  `asset_id` int NULL,
  `qty` decimal(18,4) NULL,
  `IMM_Model_Number` varchar(255) NULL,
  `IMM_Part_Number` varchar(255) NULL,
  `updated_at` datetime NULL,
  `item_name` varchar(255) NULL
);

CREATE TABLE `et_document_attachment` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `document_type` int NULL,
  `document_id` int NULL,
  `description` varchar(255) NULL,
  `file_name` varchar(255) NULL,
  `url` varchar(1000) NULL,
  `dir_path` varchar(1000) NULL,
  `type` varchar(50) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `et_document_notes` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `vtype` int NULL,
  `vid` int NULL,
  `note` text NULL,
  `Note_Description` text NULL,
  `Note_Latitude` decimal(18,8) NULL,
  `Note_Longitude` decimal(18,8) NULL,
  `Note_Type` varchar(100) NULL,
  `SLA_Start` datetime NULL,
  `SLA_Stop` datetime NULL,
  `inserted_date` datetime NULL,
  `inserted_user_displayname` varchar(255) NULL,
  `updated_at` datetime NULL,
  `inserted_user_id` varchar(50) NULL
);

CREATE TABLE `et_document_stc` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `vtype` int NULL,
  `vid` int NULL,
  `IMM_PK` int NULL,
  `IMM_Type_FK` int NULL,
  `qty` decimal(18,4) NULL,
  `IMM_Model_Number` varchar(255) NULL,
  `IMM_Part_Number` varchar(255) NULL,
  `updated_at` datetime NULL,
  `item_name` varchar(255) NULL
);

CREATE TABLE `et_document_tasks` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `vtype` int NULL,
  `vid` int NULL,
  `instruction` text NULL,
  `taskorder` int NULL,
  `completed` tinyint(1) NULL,
  `type` varchar(50) NULL,
  `response_text` text NULL,
  `response_selection` text NULL,
  `meter_reading` decimal(18,4) NULL,
  `code` varchar(100) NULL,
  `version` varchar(50) NULL,
  `completed_timedate` datetime NULL,
  `completed_user_PK` int NULL,
  `completed_user` varchar(255) NULL,
  `asset_pk` int NULL,
  `asset_name` varchar(255) NULL,
  `asset_type` varchar(255) NULL,
  `PD_PK` int NULL,
  `PD_Description` varchar(255) NULL,
  `task_comment` text NULL,
  `FK_task_action_PK` int NULL,
  `survey_type_id` int NULL,
  `approval_status` int NULL,
  `approval_remark` text NULL,
  `approval_datetime` datetime NULL,
  `approved_by_id` int NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `et_document_users` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `vtype` int NULL,
  `vid` int NULL,
  `user_id` int NULL,
  `workunits` decimal(18,4) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `et_inv_material_instance` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `IMM_FK` int NULL,
  `IMI_Serial_No` varchar(255) NULL,
  `IMI_Measure_Quantity` decimal(18,4) NULL,
  `IMI_Unit_Of_Measure` varchar(50) NULL,
  `IMI__Supplier` varchar(255) NULL,
  `IMI_Owner_FK` int NULL,
  `IMI_Warehouse_FK` int NULL,
  `IMI_Pick_Location` varchar(255) NULL,
  `IMI_Status_FK` int NULL,
  `IMI_From_Status_FK` int NULL,
  `IMI_Activity_FK` int NULL,
  `IMI_WO_FK` int NULL,
  `IMI_Transfer_Source` varchar(255) NULL,
  `IMI_Datetime` datetime NULL,
  `IMI_Split_Qty` decimal(18,4) NULL,
  `IMI_Comment` text NULL,
  `IMI_User_Name` varchar(255) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `et_request` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `site_p_pk` int NULL,
  `site_l_pk` int NULL,
  `request_type_pk` int NULL,
  `category_pk` int NULL,
  `request_description_type_id` int NULL,
  `organization_pk` int NULL,
  `priority_pk` int NULL,
  `severity_pk` int NULL,
  `owner_pk` int NULL,
  `project_pk` int NULL,
  `status_pk` int NULL,
  `cancellation_reason_id` int NULL,
  `rejection_reason_id` int NULL,
  `completion_code_id` int NULL,
  `cancellation_remark` text NULL,
  `rejection_remark` text NULL,
  `pending_remark` text NULL,
  `completion_remark` text NULL,
  `description` text NULL,
  `tt_id` varchar(100) NULL,
  `req_user_id` varchar(255) NULL,
  `user_id` varchar(255) NULL,
  `assigned_to_id` int NULL,
  `sla` decimal(18,4) NULL,
  `sla_transit` decimal(18,4) NULL,
  `sla_clock_start` datetime NULL,
  `service_impact` tinyint(1) NULL,
  `closure_type` int NULL,
  `completion_minute` int NULL,
  `date_requested` datetime NULL,
  `date_logged` datetime NULL,
  `date_confirmed` datetime NULL,
  `date_due` datetime NULL,
  `date_resolved` datetime NULL,
  `date_closed` datetime NULL,
  `date_assigned` datetime NULL,
  `date_rejected` datetime NULL,
  `date_arrived` datetime NULL,
  `updated_at` datetime NULL,
  `snag_description` text NULL,
  `req_priority_name` varchar(255) NULL
);

CREATE TABLE `et_request_noc_ticket` (
  `request_id` int NULL,
  `customer` varchar(255) NULL,
  `incident_id` varchar(100) NULL,
  `site_id` varchar(100) NULL,
  `service` varchar(255) NULL,
  `impacted_configuration_item` varchar(255) NULL,
  `tt_status` varchar(100) NULL,
  `priority` varchar(100) NULL,
  `service_impact` tinyint(1) NULL,
  `category` varchar(255) NULL,
  `impact` varchar(255) NULL,
  `description` text NULL,
  `incident_start_time` varchar(50) NULL,
  `estimated_restoration_time` varchar(50) NULL,
  `actual_restoration_time` varchar(50) NULL,
  `incident_manger` varchar(255) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `et_request_noc_ticket_status` (
  `request_id` int NULL,
  `status_date` datetime NULL,
  `remark` text NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `et_snag` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `document_type` int NULL,
  `document_id` int NULL,
  `document_type_name` varchar(100) NULL,
  `vno` int NULL,
  `description` text NULL,
  `status` int NULL DEFAULT 1,
  `user_id` int NULL,
  `site_l_id` int NULL,
  `category_pk` int NULL,
  `sub_category_pk` int NULL,
  `priority_pk` int NULL,
  `priority_id` int NULL,
  `sla_minutes` decimal(18,4) NULL,
  `assigned_date` datetime NULL,
  `closed_date` datetime NULL,
  `date_requested` datetime NULL,
  `date_logged` datetime NULL,
  `date_confirmed` datetime NULL,
  `date_due` datetime NULL,
  `date_resolved` datetime NULL,
  `date_rejected` datetime NULL,
  `date_arrived` datetime NULL,
  `closure_type` int NULL,
  `cancellation_reason_id` int NULL,
  `rejection_reason_id` int NULL,
  `cancellation_remark` text NULL,
  `rejection_remark` text NULL,
  `pending_remark` text NULL,
  `completion_minute` int NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `et_survey` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `vtype` int NULL,
  `vid` int NULL,
  `site_l_pk` int NULL,
  `user_id` int NULL,
  `survey_template_id` int NULL,
  `status` int NULL,
  `date_created` datetime NULL,
  `date_scheduled` datetime NULL,
  `date_due` datetime NULL,
  `date_started` datetime NULL,
  `date_closed` datetime NULL,
  `date_assigned` datetime NULL,
  `date_rejected` datetime NULL,
  `date_arrived` datetime NULL,
  `cancellation_reason_id` int NULL,
  `rejection_reason_id` int NULL,
  `completion_code_id` int NULL,
  `cancellation_remark` text NULL,
  `rejection_remark` text NULL,
  `pending_remark` text NULL,
  `completion_remark` text NULL,
  `closure_type` int NULL,
  `completion_minute` int NULL,
  `approval_status` int NULL,
  `approval_remark` text NULL,
  `approval_datetime` datetime NULL,
  `approved_by_id` int NULL,
  `updated_at` datetime NULL,
  `survey_status_name` varchar(50) NULL
);

CREATE TABLE `et_survey_values` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `survey_template_id` int NULL,
  `document_type` int NULL,
  `document_id` int NULL,
  `user_id` int NULL,
  `survey_values` longtext NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `et_udf` (
  `master_type` int NULL,
  `master_id` int NULL,
  `udf_value_1` varchar(255) NULL,
  `udf_value_2` varchar(255) NULL,
  `udf_value_3` varchar(255) NULL,
  `udf_value_4` varchar(255) NULL,
  `udf_value_5` varchar(255) NULL,
  `udf_value_6` varchar(255) NULL,
  `udf_value_7` varchar(255) NULL,
  `udf_value_8` varchar(255) NULL,
  `udf_value_9` varchar(255) NULL,
  `udf_value_10` varchar(255) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `et_user_documents` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `user_pk` int NULL,
  `document_type_pk` int NULL,
  `date_issued` date NULL,
  `date_expiry` date NULL,
  `issuing_authority` varchar(255) NULL,
  `attachment` varchar(1000) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `et_users_status` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `PK_User` int NULL,
  `Status` varchar(100) NULL,
  `Status_id` int NULL,
  `Status_date` datetime NULL,
  `Latitude` decimal(18,8) NULL,
  `Longitude` decimal(18,8) NULL,
  `updated_at` datetime NULL,
  `workorder_id` int NULL
);

CREATE TABLE `et_vehicles_history` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `User_PK` int NULL,
  `Vehicle_PK` int NULL,
  `updated_at` datetime NULL,
  `vehicle_name` varchar(255) NULL,
  `remark` varchar(255) NULL
);

CREATE TABLE `et_work_order` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `vtype` int NULL,
  `vno` int NULL,
  `tag` varchar(255) NULL,
  `description` text NULL,
  `instructions` text NULL,
  `template_name` varchar(255) NULL,
  `Discarded_Template` varchar(255) NULL,
  `frequency` int NULL,
  `frequency_template` tinyint(1) NULL,
  `duration_default` int NULL,
  `filepath` varchar(1000) NULL,
  `work_order_pk_template` int NULL,
  `against_wo_id` int NULL,
  `Request_PK` int NULL,
  `Company_PK` int NULL,
  `Department_PK` int NULL,
  `Sub_Department_PK` int NULL,
  `Site_PK` int NULL,
  `Site_L_PK` int NULL,
  `Project_PK` int NULL,
  `PD_PK` int NULL,
  `Business_Category_PK` int NULL,
  `WO_Category` varchar(255) NULL,
  `wo_category_pk` int NULL,
  `wo_status_pk` int NULL,
  `status` varchar(50) NULL,
  `created_by_user_pk` int NULL,
  `closure_type` int NULL,
  `Date_Created` datetime NULL,
  `Date_Created_End` datetime NULL,
  `Date_Scheduled` datetime NULL,
  `Date_Scheduled_End` datetime NULL,
  `Date_Started` datetime NULL,
  `Date_Started_End` datetime NULL,
  `Date_Due` datetime NULL,
  `Date_Due_End` datetime NULL,
  `Date_Closed` datetime NULL,
  `Date_Closed_End` datetime NULL,
  `date_assigned` datetime NULL,
  `date_rejected` datetime NULL,
  `date_arrived` datetime NULL,
  `date_approved` datetime NULL,
  `cancellation_reason_id` int NULL,
  `rejection_reason_id` int NULL,
  `completion_code_id` int NULL,
  `cancellation_remark` text NULL,
  `rejection_remark` text NULL,
  `pending_remark` text NULL,
  `completion_remark` text NULL,
  `completion_minute` int NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `et_work_order_scheduled` (
  `work_order_pk_template` int NULL,
  `Site_L_PK` int NULL,
  `closed_by_user_pk` int NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_ast_asset` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `Country_FK` int NULL,
  `Asset__Type_FK` int NULL,
  `Asset_Group` varchar(255) NULL,
  `Asset_SubGroup` varchar(255) NULL,
  `Asset_Manufacturer` varchar(255) NULL,
  `Asset_Group_ID` int NULL,
  `Asset_SubGroup_ID` int NULL,
  `Asset_Manufacturer_ID` int NULL,
  `Asset_Supplier` varchar(255) NULL,
  `Asset_Model_Number` varchar(255) NULL,
  `Asset_Part_Number` varchar(255) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_ast_group` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_ast_sub_group` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `group_id` int NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_ast_types` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_business_categories` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_cancellation_reason` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_candidate_status` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_company` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `Country_PK` int NULL,
  `Company_Contact_Inf1` varchar(255) NULL,
  `Company_Location_Inf1` varchar(255) NULL,
  `Company_Property1` varchar(255) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_completion_code` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_country` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `Short_Name` varchar(50) NULL,
  `Location_Inf` varchar(255) NULL,
  `Contact_Inf` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_currencies` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_departments` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `strict_wo_list` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_designations` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_inv_activity` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_inv_category` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_inv_item` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `IMM_ERP_Code` varchar(100) NULL,
  `IMM_Country_FK` int NULL,
  `IMM_Type_FK` int NULL,
  `IMM_Category_FK` int NULL,
  `IMM_Manufacturer_FK` int NULL,
  `IMM_Scope` varchar(255) NULL,
  `IMM_Model_Number` varchar(255) NULL,
  `IMM_Part_Number` varchar(255) NULL,
  `IMM_Applicability` varchar(255) NULL,
  `IMM_Minimum_Stock_Level` decimal(18,4) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_inv_manufacturers` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_inv_status` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_inv_type` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_inv_warehouses` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `Inv_Warehouse_Address` varchar(255) NULL,
  `Inv_WH_Latitude` decimal(18,8) NULL,
  `Inv_WH_Longitude` decimal(18,8) NULL,
  `Inv_WH_Type` varchar(50) NULL,
  `Vendor_Name` varchar(255) NULL,
  `Booking_Type` varchar(100) NULL,
  `Fleet_no` varchar(100) NULL,
  `Customer` varchar(255) NULL,
  `Project` varchar(255) NULL,
  `Area` varchar(255) NULL,
  `Department` varchar(255) NULL,
  `Vehicle_Make` varchar(100) NULL,
  `Vehicle_Model` varchar(100) NULL,
  `Vehicle_Colour` varchar(50) NULL,
  `Vehicle_Description` varchar(255) NULL,
  `Vehicle_Type` varchar(100) NULL,
  `Contract_Start_Date` datetime NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_origins` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_proficiency` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_project_deliverables` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `Projects_FK` int NULL,
  `Unit_Of_Deliverable_FK` int NULL,
  `currencies_FK` int NULL,
  `Site_FK` int NULL,
  `Rate` decimal(18,4) NULL,
  `Deliverable_Quantity` int NULL,
  `Due_Date` datetime NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_projects` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `Business_Category_FK` int NULL,
  `Company_FK` int NULL,
  `owner_pk` int NULL,
  `Project_Start_Date` date NULL,
  `Project_End_Date` date NULL,
  `strict_wo_list` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_rejection_reason` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_req_category` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_req_description_type` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `category_id` int NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_req_organization` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_req_priority` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `SLA_Hours` decimal(18,4) NULL,
  `SLA_TransitHours` decimal(18,4) NULL,
  `service_impact` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_req_severity` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_req_types` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_site_categories` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_site_info` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `Site_PK` int NULL,
  `expirydate` datetime NULL,
  `fileattachment` varchar(1000) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_site_logical` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `Site_P_PK` int NULL,
  `candidate_status_pk` int NULL,
  `Gen2` varchar(255) NULL,
  `Gen3` varchar(255) NULL,
  `LTE` varchar(255) NULL,
  `L_latitude` decimal(18,8) NULL,
  `L_longitude` decimal(18,8) NULL,
  `GID` varchar(100) NULL,
  `DPAS_Code` varchar(100) NULL,
  `Sub_Area` varchar(255) NULL,
  `L_Address` varchar(500) NULL,
  `L_Road_Access` varchar(255) NULL,
  `PAT_Date` varchar(50) NULL,
  `Building_Name` varchar(255) NULL,
  `Floor_Number` varchar(50) NULL,
  `Room_Type` varchar(100) NULL,
  `Site_Boundary` varchar(255) NULL,
  `Shared` varchar(50) NULL,
  `ETC_Site_ID` varchar(100) NULL,
  `L_Access_Procedure` text NULL,
  `Site_Priority` varchar(50) NULL,
  `Entry_Key` varchar(100) NULL,
  `EKMS` varchar(100) NULL,
  `HONEYWELL` varchar(100) NULL,
  `MANUAL_KEY` varchar(100) NULL,
  `ACCESS_CARD` varchar(100) NULL,
  `PRIORITY` varchar(50) NULL,
  `Cabinet_Location` varchar(255) NULL,
  `Power_Source` varchar(255) NULL,
  `Account_Number` varchar(100) NULL,
  `Meter_Number` varchar(100) NULL,
  `Counter` varchar(100) NULL,
  `Room_Maintenance_Scope` varchar(255) NULL,
  `RFS_Date` varchar(50) NULL,
  `GPON_Migration_Date` varchar(50) NULL,
  `GPON_Migration_Planned` varchar(100) NULL,
  `PERMIT` varchar(255) NULL,
  `SECURITY` varchar(255) NULL,
  `ROOM_DIMENSION` varchar(100) NULL,
  `RAISED_FLOOR` varchar(100) NULL,
  `STANDBY_OULET` varchar(100) NULL,
  `CONTACT_DETAILS` varchar(500) NULL,
  `PROJECT_TYPE` varchar(100) NULL,
  `REMARKS_CANCELLED_SITES` text NULL,
  `Store_Manager` varchar(255) NULL,
  `Mobile_Number` varchar(50) NULL,
  `Email` varchar(255) NULL,
  `Store_Timing` varchar(100) NULL,
  `FM_Company_Name` varchar(255) NULL,
  `FM_Company_Contact` varchar(255) NULL,
  `Security_Number_Email` varchar(255) NULL,
  `Remarks` text NULL,
  `ring_number` varchar(100) NULL,
  `moc_id` varchar(100) NULL,
  `owner_access_ring_id` varchar(100) NULL,
  `candidate_code` varchar(100) NULL,
  `L_Site_Type` varchar(100) NULL,
  `site_l_created_by_user` varchar(255) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_site_owners` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_site_physical` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `Owner_PK` int NULL,
  `Country` int NULL,
  `Site_Category` varchar(255) NULL,
  `Site_Type` varchar(255) NULL,
  `Latitude` decimal(18,8) NULL,
  `Longitude` decimal(18,8) NULL,
  `Region` varchar(255) NULL,
  `Area` varchar(255) NULL,
  `Address` varchar(500) NULL,
  `Road_access` varchar(255) NULL,
  `Access_Procedure` text NULL,
  `Notes` text NULL,
  `site_p_created_by_user` varchar(255) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_snag_priority` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `SLA_minutes` decimal(18,4) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_sub_departments` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `strict_wo_list` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_survey` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `description` varchar(255) NULL,
  `json_data` longtext NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_unit_deliverable` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `UOD_Default_Rate` decimal(18,4) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_user_document_rules` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `department_pk` int NULL,
  `sub_department_pk` int NULL,
  `designation_pk` int NULL,
  `proficiency_pk` int NULL,
  `user_document_type_pk` int NULL,
  `function` varchar(255) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_user_document_types` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `warning_period` int NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_user_group` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_user_rights` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `user_id` int NULL,
  `right_type` int NULL,
  `master_id` int NULL,
  `updated_at` datetime NULL,
  `right_type_name` varchar(100) NULL
);

CREATE TABLE `mst_users` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Userid` varchar(100) NULL,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `company` int NULL,
  `department_id` int NULL,
  `department_name` varchar(255) NULL,
  `subdepartment_id` int NULL,
  `subdepartment_name` varchar(255) NULL,
  `designation_id` int NULL,
  `designation_name` varchar(255) NULL,
  `user_group_id` int NULL,
  `origin` int NULL,
  `main_proficiency_id` int NULL,
  `alt_proficiency_id` int NULL,
  `country_fk` int NULL,
  `project_pk` int NULL,
  `fenlavio_email` varchar(255) NULL,
  `passport_no` varchar(100) NULL,
  `function` varchar(255) NULL,
  `cc_mobile_no_1` varchar(10) NULL,
  `mobile_no_1` varchar(50) NULL,
  `cc_mobile_no_2` varchar(10) NULL,
  `mobile_no_2` varchar(50) NULL,
  `visa__no` varchar(100) NULL,
  `id_no` varchar(100) NULL,
  `car_license_plate_import` varchar(100) NULL,
  `car_license_plate` int NULL,
  `location` varchar(255) NULL,
  `team` varchar(100) NULL,
  `active_on_shift` tinyint(1) NULL,
  `assistance_required` tinyint(1) NULL,
  `apk_version` varchar(50) NULL,
  `gcm_registration_id` varchar(500) NULL,
  `notification_settings` text NULL,
  `use_tracking` tinyint(1) NULL,
  `tracking_timeout` int NULL,
  `uuid` varchar(100) NULL,
  `allow_sms` tinyint(1) NULL,
  `allow_mail` tinyint(1) NULL,
  `allow_push` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_wo_category` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_wo_task` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `type` varchar(50) NULL,
  `type_value` int NULL,
  `response_text` text NULL,
  `response_selection` text NULL,
  `code` varchar(100) NULL,
  `version` varchar(50) NULL,
  `meter_reading` decimal(18,4) NULL,
  `asset_pk` int NULL,
  `asset_name` varchar(255) NULL,
  `PD_PK` int NULL,
  `PD_Description` varchar(255) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_wo_task_action` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `websecurityusers` (
  `userid` varchar(100) NULL,
  `Password` varchar(255) NULL,
  `updated_at` datetime NULL,
  `guid` varchar(36) NULL,
  `PasswordFormat` int NULL,
  `PasswordSalt` varchar(255) NULL,
  `CreateDate` datetime NULL,
  `ExpiryDate` datetime NULL,
  `Email` varchar(255) NULL,
  `PasswordQuestion` varchar(255) NULL,
  `PasswordAnswer` varchar(255) NULL,
  `LastLoginDate` datetime NULL,
  `LastLockoutDate` datetime NULL,
  `Comment` varchar(255) NULL
);

CREATE TABLE `mst_req_status` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_wo_status` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_ast_document_types` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

CREATE TABLE `mst_user_status` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `name` varchar(255) NULL,
  `inactive` tinyint(1) NULL,
  `updated_at` datetime NULL
);

-- Written by Save_ActionLog on sign-in, sign-out and saves.
CREATE TABLE `et_action_log` (
  `id` int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `updated_at` datetime NULL,
  `user_id` int NULL,
  `document_id` int NULL,
  `document_type` int NULL,
  `action_datetime` datetime NULL,
  `action_type` int NULL,
  `action_type_name` varchar(100) NULL,
  `error_code` varchar(100) NULL,
  `description` text NULL,
  `reference_no` varchar(100) NULL
);

-- Distance in kilometres between two points given as longitude and latitude (GetUserSelectionList).
CREATE FUNCTION `fn_calc_distance`(lon1 double, lat1 double, lon2 double, lat2 double) RETURNS double DETERMINISTIC
RETURN 6371 * 2 * ASIN(SQRT(POWER(SIN(RADIANS(lat2 - lat1) / 2), 2) + COS(RADIANS(lat1)) * COS(RADIANS(lat2)) * POWER(SIN(RADIANS(lon2 - lon1) / 2), 2)));

-- A user's documents as "type: expiry" text (GetUserSelectionList).
CREATE FUNCTION `GetUserDocument`(p_user_id int) RETURNS text READS SQL DATA
RETURN (SELECT GROUP_CONCAT(CONCAT(IFNULL(t.name, ''), ': ', IFNULL(DATE_FORMAT(d.date_expiry, '%Y-%m-%d'), '')) SEPARATOR ', ')
        FROM et_user_documents d LEFT OUTER JOIN mst_user_document_types t ON t.id = d.document_type_pk
        WHERE d.user_pk = p_user_id);
