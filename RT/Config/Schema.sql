-- The RT's tables, created when missing (the start runs this file). The daily data tables
-- "yyyyMMdd.<module>" are created by the data recorder as it writes them.
CREATE TABLE IF NOT EXISTS process_data_stat_per_run (
    process_guid text, module_name text, recipe_name text, wafer_guid text,
    process_begin_time timestamp, process_end_time timestamp,
    h2 double precision, ar double precision, pn2 double precision, hcl double precision,
    sih4 double precision, c2h4 double precision, tcs double precision, tma double precision,
    heater_power_consumption double precision);
CREATE TABLE IF NOT EXISTS tray_thickness_main (
    tray_number text, tray_coating_thickness double precision, tray_max_thickness double precision,
    create_time timestamp);
CREATE TABLE IF NOT EXISTS pm_thickness_data2 (startdate text, pm_name text, thickness double precision);
CREATE TABLE IF NOT EXISTS runtime_data2 ("Module" text, "Process_Seconds" bigint);
CREATE TABLE IF NOT EXISTS "user" ("No" serial, "UserName" text, "Role" text, "Password" text, "Notes" text);
CREATE TABLE IF NOT EXISTS stats_data_rf_pump (name text);
CREATE TABLE IF NOT EXISTS process_data (
    guid text, process_in text, recipe_name text, process_status text,
    process_begin_time timestamp, process_end_time timestamp, wafer_data_guid text);
CREATE TABLE IF NOT EXISTS wafer_data (wafer_id text, create_station text, create_slot text);
CREATE TABLE IF NOT EXISTS recipe_step_data (
    process_data_guid text, step_number text, step_name text,
    step_begin_time timestamp, step_end_time timestamp, step_time text);
CREATE TABLE IF NOT EXISTS recipe_edit_history (
    recipe_name text, chamber text, user_name text, edit_time timestamp, description text);
