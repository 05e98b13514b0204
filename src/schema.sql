-- The local database that the handheld receives by synchronisation: the tables and columns that
-- the business layer reads and writes. One statement per command, as SQL Server Compact runs them.
CREATE TABLE _cgSupports (_cgSupportsOid INT PRIMARY KEY, _ID NVARCHAR(30), _STREETNAME NVARCHAR(50), _HOUSENUM FLOAT, _LightArmCode NVARCHAR(50), _PoleCode NVARCHAR(50), _ArmCode NVARCHAR(50));
CREATE TABLE _cgSupports_cgEvents (_cgEventsOid INT PRIMARY KEY, _cgSupportsOid INT, _Activity NVARCHAR(30), _Completed INT, _WhenEnded NVARCHAR(20), _WhenStarted NVARCHAR(20), _Who NVARCHAR(40), _WorkOrder NVARCHAR(50), _Why NVARCHAR(50), _Notes NTEXT, _FixtureID NVARCHAR(30), inserted INT, updated INT);
CREATE TABLE _cgSupports_cgInspections (_cgInspectionsOid INT PRIMARY KEY, _cgSupportsOid INT, _Rating NVARCHAR(50), _OCI FLOAT, _InspectedBy NVARCHAR(40), _Date NVARCHAR(20), inserted INT, updated INT);
CREATE TABLE _cgSupports_cgInspections_cgSurveyCategories (_cgSurveyCategoriesOid INT PRIMARY KEY, _cgInspectionsOid INT, _ConditionCategory NVARCHAR(50), _Index FLOAT, _Rating NVARCHAR(50), _Notes NTEXT, inserted INT, updated INT);
CREATE TABLE _cgSupports_cgAttachments (_cgAttachmentsOid INT PRIMARY KEY, _cgSupportsOid INT, _Attachment NVARCHAR(254), _FileDateTime NVARCHAR(30), _Notes NTEXT, captured INT, inserted INT, updated INT);
CREATE TABLE _cgActivities (_cgActivitiesOid INT PRIMARY KEY, _Activity NVARCHAR(30), _AppliesToSupports INT);
CREATE TABLE _cgRoutes (_cgRoutesOid INT PRIMARY KEY, _STREETNAME NVARCHAR(50));
CREATE TABLE _cgLightFixturesLookup (_cgLightFixturesOid INT PRIMARY KEY, _ID NVARCHAR(30), _FixtureCode NVARCHAR(50));
CREATE TABLE _cgLightFixtures (_cgLightFixturesOid INT PRIMARY KEY, _ID NVARCHAR(30), _FixtureCode NVARCHAR(50));
CREATE TABLE _cgWorkOrders (_cgWorkOrdersOid INT PRIMARY KEY, _ID NVARCHAR(50), _HOUSENUM FLOAT, _STREETNAME NVARCHAR(50), _Issue NVARCHAR(255), _Priority NVARCHAR(50), _AssignedTo NVARCHAR(50), _Department NVARCHAR(50), _Activity NVARCHAR(30), _StartDateActual NVARCHAR(20), _StopDateActual NVARCHAR(20), _Status NVARCHAR(50));
CREATE TABLE cgWho (Who NVARCHAR(40));
CREATE TABLE cgSupportWhy (Why NVARCHAR(50));
CREATE TABLE cgSupportOverallRatings (Rating NVARCHAR(50));
CREATE TABLE cgSupportConditionCategories (ConditionCategory NVARCHAR(50));
CREATE TABLE cgSupportTypes (Type NVARCHAR(50));
CREATE TABLE cgBaseTypes (BaseType NVARCHAR(50));
CREATE TABLE cgSupportPoleCodes (Code NVARCHAR(50));
CREATE TABLE cgSupportArmCodes (Code NVARCHAR(50));
CREATE TABLE cgSupportLightArmCodes (Code NVARCHAR(50));
