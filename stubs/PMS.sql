-- Tables of the PMSBL stand-in (PMSBL.cs).
CREATE TABLE IF NOT EXISTS "Users" (
    "Id" serial PRIMARY KEY,
    "FirstName" varchar(100),
    "LastName" varchar(100),
    "Email" varchar(200),
    "Password" varchar(500),
    "RoleName" varchar(50),
    "UniqueID" varchar(100),
    "IsActive" boolean NOT NULL
);

CREATE TABLE IF NOT EXISTS "Specialty" (
    "ID" serial PRIMARY KEY,
    "AnswerChoiceText" varchar(200) NOT NULL
);

CREATE TABLE IF NOT EXISTS "SubSpecialty" (
    "ID" serial PRIMARY KEY,
    "QuestionId" integer NOT NULL,
    "AnswerChoiceText" varchar(200) NOT NULL
);

CREATE TABLE IF NOT EXISTS "Panelist" (
    "panelistid" serial PRIMARY KEY,
    "FirstName" varchar(100),
    "LastName" varchar(100),
    "State" varchar(100),
    "ZipCode" varchar(20),
    "Country" varchar(100),
    "City" varchar(100),
    "NPINo" varchar(50),
    "MENo" varchar(50),
    "Speciality" integer,
    "SubSpecAnsID" integer,
    "SubSpeQuestionID" integer,
    "MobileNo" varchar(50),
    "MarketId" integer,
    "Email" varchar(200),
    "Status" varchar(50) NOT NULL DEFAULT 'Active'
);

CREATE TABLE IF NOT EXISTS "Bid" (
    "HsBidID" integer PRIMARY KEY,
    "OpportunityName" varchar(500),
    "ComparedFile" varchar(500),
    "BidStatus" integer,
    "RFPMailSent" timestamp
);

CREATE TABLE IF NOT EXISTS "BidFollowUp" (
    "Id" serial PRIMARY KEY,
    "HsBidID" integer NOT NULL REFERENCES "Bid",
    "FollowUp" text,
    "CreatedDate" timestamp NOT NULL DEFAULT now()
);
