-- Catalogue tables read by AlreTra.Models.DB.DatabaseConnection (SQLite).
CREATE TABLE IF NOT EXISTS heat_exchangers_counterflow (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    tech_sku TEXT,
    edge_dimension REAL NOT NULL,
    reference_point_1_of_air_pressure REAL NOT NULL,
    reference_point_1_of_air_velocity REAL NOT NULL,
    reference_point_2_of_air_pressure REAL NOT NULL,
    reference_point_2_of_air_velocity REAL NOT NULL,
    mass_flow_coefficient_of_temperature_efficiency REAL NOT NULL,
    maximum_temperature_efficiency REAL NOT NULL,
    reference_point_of_temperature_efficiency REAL NOT NULL,
    velocity_coefficient_of_temperature_efficiency REAL NOT NULL
);
CREATE TABLE IF NOT EXISTS heat_exchangers_counterflow_enthalpy (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    tech_sku TEXT,
    edge_dimension REAL NOT NULL,
    reference_point_1_of_air_pressure REAL NOT NULL,
    reference_point_1_of_air_velocity REAL NOT NULL,
    reference_point_2_of_air_pressure REAL NOT NULL,
    reference_point_2_of_air_velocity REAL NOT NULL,
    mass_flow_coefficient_of_temperature_efficiency REAL NOT NULL,
    maximum_temperature_efficiency REAL NOT NULL,
    reference_point_of_temperature_efficiency REAL NOT NULL,
    velocity_coefficient_of_temperature_efficiency REAL NOT NULL,
    mass_flow_coefficient_of_humidity_efficiency REAL NOT NULL,
    reference_point_of_humidity_efficiency REAL NOT NULL,
    velocity_coefficient_of_humidity_efficiency REAL NOT NULL
);
CREATE TABLE IF NOT EXISTS heat_exchangers_crossflow (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    tech_sku TEXT,
    edge_dimension REAL NOT NULL,
    reference_point_1_of_air_pressure REAL NOT NULL,
    reference_point_1_of_air_velocity REAL NOT NULL,
    reference_point_2_of_air_pressure REAL NOT NULL,
    reference_point_2_of_air_velocity REAL NOT NULL,
    mass_flow_coefficient_of_temperature_efficiency REAL NOT NULL,
    maximum_temperature_efficiency REAL NOT NULL,
    reference_point_of_temperature_efficiency REAL NOT NULL,
    velocity_coefficient_of_temperature_efficiency REAL NOT NULL
);
CREATE TABLE IF NOT EXISTS heat_exchangers_crossflow_enthalpy (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    tech_sku TEXT,
    edge_dimension REAL NOT NULL,
    reference_point_1_of_air_pressure REAL NOT NULL,
    reference_point_1_of_air_velocity REAL NOT NULL,
    reference_point_2_of_air_pressure REAL NOT NULL,
    reference_point_2_of_air_velocity REAL NOT NULL,
    mass_flow_coefficient_of_temperature_efficiency REAL NOT NULL,
    maximum_temperature_efficiency REAL NOT NULL,
    reference_point_of_temperature_efficiency REAL NOT NULL,
    velocity_coefficient_of_temperature_efficiency REAL NOT NULL,
    mass_flow_coefficient_of_humidity_efficiency REAL NOT NULL,
    reference_point_of_humidity_efficiency REAL NOT NULL,
    velocity_coefficient_of_humidity_efficiency REAL NOT NULL
);
CREATE TABLE IF NOT EXISTS heat_exchangers_rotary (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    tech_sku TEXT,
    rotation_speed REAL NOT NULL,
    rotor_diameter REAL NOT NULL,
    reference_point_of_efficiency_dry REAL NOT NULL,
    reference_point_1_of_air_pressure REAL NOT NULL,
    reference_point_1_of_air_velocity REAL NOT NULL,
    reference_point_2_of_air_pressure REAL NOT NULL,
    reference_point_2_of_air_velocity REAL NOT NULL
);
CREATE TABLE IF NOT EXISTS heat_exchangers_rotary_enthalpy (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    tech_sku TEXT,
    rotor_diameter REAL NOT NULL,
    reference_point_1_of_air_pressure REAL NOT NULL,
    reference_point_1_of_air_velocity REAL NOT NULL,
    reference_point_2_of_air_pressure REAL NOT NULL,
    reference_point_2_of_air_velocity REAL NOT NULL,
    reference_point_of_temperature_efficiency REAL NOT NULL,
    velocity_coefficient_of_temperature_efficiency REAL NOT NULL,
    mass_flow_coefficient_of_temperature_efficiency REAL NOT NULL,
    maximum_temperature_efficiency REAL NOT NULL,
    reference_point_of_humidity_efficiency REAL NOT NULL,
    velocity_coefficient_of_humidity_efficiency REAL NOT NULL,
    mass_flow_coefficient_of_humidity_efficiency REAL NOT NULL,
    max_reference_point_of_humidity_efficiency REAL NOT NULL,
    max_velocity_coefficient_of_humidity_efficiency REAL NOT NULL,
    max_mass_flow_coefficient_of_humidity_efficiency REAL NOT NULL
);
