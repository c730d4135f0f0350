-- Alranex_stage on PostgreSQL: the tables of Alranex_stageModel and each stored procedure as a function.
CREATE COLLATION IF NOT EXISTS "CaseInsensitive" (provider = icu, locale = 'und-u-ks-level2', deterministic = false);

CREATE TABLE IF NOT EXISTS "ExternalUser" (
    "Id" serial PRIMARY KEY,
    "FirstName" varchar(100) COLLATE "CaseInsensitive" NOT NULL,
    "LastName" varchar(100),
    "Password" varchar(100) NOT NULL,
    "Createddate" timestamp DEFAULT now(),
    "IsActive" boolean NOT NULL DEFAULT true
);

CREATE TABLE IF NOT EXISTS "ProjectFilter" (
    "Id" serial PRIMARY KEY,
    "ProjectGroupID" integer NOT NULL,
    "AgeFrom" integer NOT NULL,
    "AgeTo" integer NOT NULL,
    "AllPatient" boolean NOT NULL,
    "AllPatientAgeFrom" integer NOT NULL,
    "AllPatientAgeTo" integer NOT NULL,
    "ChildrenPatient" boolean NOT NULL,
    "ChildrenPatientAgeFrom" integer NOT NULL,
    "ChildrenPatientAgeTo" integer NOT NULL,
    "CityIds" text,
    "ContinentIds" text,
    "CountryIds" text,
    "DrugIds" text,
    "ExperienceFrom" integer NOT NULL,
    "ExperienceTo" integer NOT NULL,
    "FemalePatient" boolean NOT NULL,
    "FemalePatientAgeFrom" integer NOT NULL,
    "FemalePatientAgeTo" integer NOT NULL,
    "MalePatient" boolean NOT NULL,
    "MalePatientAgeFrom" integer NOT NULL,
    "MalePatientAgeTo" integer NOT NULL,
    "MedicalConditionIds" text,
    "SpecialityIds" text,
    "StateIds" text,
    "SubSpecialityIds" text
);

CREATE TABLE IF NOT EXISTS "Project" (
    "ProjectId" smallserial PRIMARY KEY,
    "ProjectName" text,
    "MarketId" integer,
    "SurveyLength" smallint,
    "TotalCompletesNeeded" integer,
    "SurveyTopic" text,
    "ActualSurveyLength" smallint,
    "ProjectGroupID" integer,
    "StartDate" timestamp,
    "EndDate" timestamp,
    "IncedentRates" smallint,
    "SurveyURL" text,
    "ClientId" integer,
    "UserId" text,
    "IsBidGroupId" boolean,
    "AccountEntityId" integer
);

CREATE TABLE IF NOT EXISTS "ProjectSample" (
    "SampleId" serial PRIMARY KEY,
    "SampleName" text,
    "ProjectId" smallint REFERENCES "Project",
    "SampleSize" integer,
    "NumberNeeded" integer,
    "PanelId" integer
);

CREATE TABLE IF NOT EXISTS "Qualification" (
    "Id" serial PRIMARY KEY,
    "FieldName" text,
    "SampleID" integer REFERENCES "ProjectSample",
    "LogicalOperator" text,
    "ValueList" text,
    "Type" text
);

CREATE TABLE IF NOT EXISTS "Quota" (
    "Id" serial PRIMARY KEY,
    "Type" text,
    "Quota" numeric(18, 2),
    "Completes" integer,
    "FieldName" text,
    "SampleID" integer REFERENCES "ProjectSample",
    "LogicalOperator" text,
    "ValueList" text
);

CREATE TABLE IF NOT EXISTS "ProjectPanelist" (
    "Id" serial PRIMARY KEY,
    "PanelistId" text,
    "ProjectId" smallint REFERENCES "Project",
    "SampleId" integer REFERENCES "ProjectSample",
    "UniqueId" text,
    "SurveyURL" text,
    "ResponseNeeded" integer,
    "CostPerInterview" numeric(18, 2)
);

-- A rate card row with neither VendorId nor ClientId is the general rate card.
CREATE TABLE IF NOT EXISTS "RateCard" (
    "Id" serial PRIMARY KEY,
    "IR" integer NOT NULL,
    "LOI" integer NOT NULL,
    "Speciality" integer NOT NULL,
    "MarketId" integer NOT NULL,
    "VendorId" integer,
    "ClientId" integer,
    "CPI" integer NOT NULL
);

CREATE SEQUENCE IF NOT EXISTS "BidIdentity";

CREATE OR REPLACE FUNCTION "API_HSCreateProject"("ProjectName" text, "MarketId" integer, "SurveyLength" smallint, "TotalCompletesNeeded" integer, "SurveyTopic" text, "ActualSurveyLength" smallint, "ProjectGroupID" integer, "StartDate" timestamp, "EndDate" timestamp, "IncedentRates" smallint, "SurveyURL" text, "ClientId" integer, "UserId" text, "IsBidGroupId" boolean)
RETURNS smallint LANGUAGE sql AS $$
    INSERT INTO "Project" ("ProjectName", "MarketId", "SurveyLength", "TotalCompletesNeeded", "SurveyTopic", "ActualSurveyLength", "ProjectGroupID", "StartDate", "EndDate", "IncedentRates", "SurveyURL", "ClientId", "UserId", "IsBidGroupId")
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14) RETURNING "ProjectId";
$$;

CREATE OR REPLACE FUNCTION "API_HSProjectSave"("ProjectName" text, "MarketId" integer, "SurveyLength" smallint, "TotalCompletesNeeded" integer, "SurveyTopic" text, "ActualSurveyLength" smallint, "ProjectGroupID" integer, "StartDate" timestamp, "EndDate" timestamp, "IncedentRates" smallint, "SurveyURL" text, "IsBidGroupId" boolean, "AccountEntityId" integer)
RETURNS smallint LANGUAGE sql AS $$
    INSERT INTO "Project" ("ProjectName", "MarketId", "SurveyLength", "TotalCompletesNeeded", "SurveyTopic", "ActualSurveyLength", "ProjectGroupID", "StartDate", "EndDate", "IncedentRates", "SurveyURL", "IsBidGroupId", "AccountEntityId")
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13) RETURNING "ProjectId";
$$;

CREATE OR REPLACE FUNCTION "API_ProjectSampleSave"("SampleName" text, "ProjectId" integer, "SampleSize" integer, "NumberNeeded" integer, "PanelId" integer)
RETURNS integer LANGUAGE sql AS $$
    INSERT INTO "ProjectSample" ("SampleName", "ProjectId", "SampleSize", "NumberNeeded", "PanelId") VALUES ($1, $2, $3, $4, $5) RETURNING "SampleId";
$$;

CREATE OR REPLACE FUNCTION "API_QualificationSave"("FieldName" text, "SampleID" integer, "LogicalOperator" text, "ValueList" text, "Type" text)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO "Qualification" ("FieldName", "SampleID", "LogicalOperator", "ValueList", "Type") VALUES ($1, $2, $3, $4, $5);
$$;

CREATE OR REPLACE FUNCTION "API_QuotaSave"("Type" text, "Quota" numeric, "Completes" integer, "FieldName" text, "SampleID" integer, "LogicalOperator" text, "ValueList" text)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO "Quota" ("Type", "Quota", "Completes", "FieldName", "SampleID", "LogicalOperator", "ValueList") VALUES ($1, $2, $3, $4, $5, $6, $7);
$$;

CREATE OR REPLACE FUNCTION "API_PanelistSave"("PanelistId" text, "ProjectId" integer, "SampleId" integer, "UniqueId" text, "SurveyURL" text, "ResponseNeeded" integer, "CostPerInterview" numeric)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO "ProjectPanelist" ("PanelistId", "ProjectId", "SampleId", "UniqueId", "SurveyURL", "ResponseNeeded", "CostPerInterview") VALUES ($1, $2, $3, $4, $5, $6, $7);
$$;

CREATE OR REPLACE FUNCTION "API_Ratecardget"("IR" integer, "LOI" integer, "Speciality" integer, "MarketId" integer)
RETURNS integer LANGUAGE sql AS $$
    SELECT "CPI" FROM "RateCard" WHERE "IR" = $1 AND "LOI" = $2 AND "Speciality" = $3 AND "MarketId" = $4 AND "VendorId" IS NULL AND "ClientId" IS NULL LIMIT 1;
$$;

CREATE OR REPLACE FUNCTION "API_GetVendorRatecard"("IR" integer, "LOI" integer, "Speciality" integer, "MarketId" integer, "VendorId" integer)
RETURNS integer LANGUAGE sql AS $$
    SELECT "CPI" FROM "RateCard" WHERE "IR" = $1 AND "LOI" = $2 AND "Speciality" = $3 AND "MarketId" = $4 AND "VendorId" = $5 LIMIT 1;
$$;

CREATE OR REPLACE FUNCTION "API_GetClientRatecard"("IR" integer, "LOI" integer, "Speciality" integer, "MarketId" integer, "ClientId" integer)
RETURNS integer LANGUAGE sql AS $$
    SELECT "CPI" FROM "RateCard" WHERE "IR" = $1 AND "LOI" = $2 AND "Speciality" = $3 AND "MarketId" = $4 AND "ClientId" = $5 LIMIT 1;
$$;

CREATE OR REPLACE FUNCTION "API_GetBidIdentity"()
RETURNS integer LANGUAGE sql AS $$
    SELECT nextval('"BidIdentity"')::integer;
$$;
