/*
 * Connects the application to the database through Entity Framework. Alranex_stageEntities takes
 * its model from the metadata named in the Alranex_stageEntities connection string, exposes two
 * entity sets, and wraps each stored procedure in a typed method. Every wrapper follows the same
 * path: it turns each argument into a named ObjectParameter, sending a typed null when the
 * argument is null, then passes the procedure name and those parameters to the underlying
 * ObjectContext. Procedures that return rows give back an ObjectResult that is read as it is
 * enumerated; the others return the int that ExecuteFunction reports.
 */
namespace RenroTra
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    
    public partial class Alranex_stageEntities : DbContext
    {
        /// <summary>
        /// Passes "name=Alranex_stageEntities" to the base, so EF requires a connection string with
        /// exactly that name in the configuration file and throws if it is missing, rather than
        /// treating the text as a database name; renaming the entry means changing this string as
        /// well.
        /// </summary>
        public Alranex_stageEntities()
            : base("name=Alranex_stageEntities")
        {
        }
    
        /// <summary>
        /// Runs only when EF tries to build the model from the classes in code. Throwing
        /// UnintentionalCodeFirstException shuts off that path, so the context works only when the
        /// connection string supplies the mapping metadata.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// The DbContext base assigns these sets when the context is constructed, which is why they
        /// need public setters; because they are virtual, a test double can replace them.
        /// </summary>
        public virtual DbSet<ExternalUser> ExternalUsers { get; set; }
        /// <summary>
        /// Changes made through this set are tracked like those in ExternalUsers and are written
        /// only on SaveChanges.
        /// </summary>
        public virtual DbSet<ProjectFilter> ProjectFilters { get; set; }
    
        /// <summary>
        /// Runs the API_GetSurveyUpdates function import and maps each returned row to
        /// API_GetSurveyUpdates_Result. The ObjectResult can be enumerated only once, so a caller
        /// that needs the rows twice should copy them first, for example with ToList.
        /// </summary>
        public virtual ObjectResult<API_GetSurveyUpdates_Result> API_GetSurveyUpdates(string userName, Nullable<int> groupID)
        {
            // A null userName still produces a parameter, typed as string with no value, so the
            // procedure always receives both arguments and sees a database NULL.
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            // This parameter is named "groupID", and parameter names must match those of the
            // function import in the model, so its casing cannot be changed on this side alone.
            var groupIDParameter = groupID.HasValue ?
                new ObjectParameter("groupID", groupID) :
                new ObjectParameter("groupID", typeof(int));
    
            // Casting to IObjectContextAdapter reaches the ObjectContext behind this DbContext,
            // which is the object that owns ExecuteFunction.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<API_GetSurveyUpdates_Result>("API_GetSurveyUpdates", userNameParameter, groupIDParameter);
        }
    
        /// <summary>
        /// Calls API_PanelistSave with seven values and returns the int from ExecuteFunction. That
        /// int is the affected-row count the provider reports, not a value the procedure selects.
        /// </summary>
        public virtual int API_PanelistSave(string panelistId, Nullable<int> projectId, Nullable<int> sampleId, string uniqueId, string surveyURL, Nullable<int> responseNeeded, Nullable<decimal> costPerInterview)
        {
            var panelistIdParameter = panelistId != null ?
                new ObjectParameter("PanelistId", panelistId) :
                new ObjectParameter("PanelistId", typeof(string));
    
            // Example: a projectId of 12 with a null sampleId sends ProjectId = 12, and SampleId
            // as an int parameter holding NULL.
            var projectIdParameter = projectId.HasValue ?
                new ObjectParameter("ProjectId", projectId) :
                new ObjectParameter("ProjectId", typeof(int));
    
            var sampleIdParameter = sampleId.HasValue ?
                new ObjectParameter("SampleId", sampleId) :
                new ObjectParameter("SampleId", typeof(int));
    
            var uniqueIdParameter = uniqueId != null ?
                new ObjectParameter("UniqueId", uniqueId) :
                new ObjectParameter("UniqueId", typeof(string));
    
            var surveyURLParameter = surveyURL != null ?
                new ObjectParameter("SurveyURL", surveyURL) :
                new ObjectParameter("SurveyURL", typeof(string));
    
            var responseNeededParameter = responseNeeded.HasValue ?
                new ObjectParameter("ResponseNeeded", responseNeeded) :
                new ObjectParameter("ResponseNeeded", typeof(int));
    
            // costPerInterview is sent as a decimal; a null amount goes as a typed NULL, not as 0.
            var costPerInterviewParameter = costPerInterview.HasValue ?
                new ObjectParameter("CostPerInterview", costPerInterview) :
                new ObjectParameter("CostPerInterview", typeof(decimal));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("API_PanelistSave", panelistIdParameter, projectIdParameter, sampleIdParameter, uniqueIdParameter, surveyURLParameter, responseNeededParameter, costPerInterviewParameter);
        }
    
        /// <summary>
        /// Saves a sample through API_ProjectSampleSave and returns the procedure's single column
        /// as nullable ints, one per row. A caller that wants one value takes the first element,
        /// which may itself be null.
        /// </summary>
        public virtual ObjectResult<Nullable<int>> API_ProjectSampleSave(string sampleName, Nullable<int> projectId, Nullable<int> sampleSize, Nullable<int> numberNeeded, Nullable<int> panelId)
        {
            var sampleNameParameter = sampleName != null ?
                new ObjectParameter("SampleName", sampleName) :
                new ObjectParameter("SampleName", typeof(string));
    
            var projectIdParameter = projectId.HasValue ?
                new ObjectParameter("ProjectId", projectId) :
                new ObjectParameter("ProjectId", typeof(int));
    
            var sampleSizeParameter = sampleSize.HasValue ?
                new ObjectParameter("SampleSize", sampleSize) :
                new ObjectParameter("SampleSize", typeof(int));
    
            // sampleSize and numberNeeded are sent as separate int parameters, and nothing here
            // checks how they relate to each other.
            var numberNeededParameter = numberNeeded.HasValue ?
                new ObjectParameter("NumberNeeded", numberNeeded) :
                new ObjectParameter("NumberNeeded", typeof(int));
    
            var panelIdParameter = panelId.HasValue ?
                new ObjectParameter("PanelId", panelId) :
                new ObjectParameter("PanelId", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("API_ProjectSampleSave", sampleNameParameter, projectIdParameter, sampleSizeParameter, numberNeededParameter, panelIdParameter);
        }
    
        /// <summary>
        /// Sends a field name, a sample id, operator text, a value list and a type, each as its
        /// value or a typed NULL. The strings pass through unchanged, so the caller must build
        /// valueList in whatever format the procedure expects.
        /// </summary>
        public virtual int API_QualificationSave(string fieldName, Nullable<int> sampleID, string logicalOperator, string valueList, string type)
        {
            var fieldNameParameter = fieldName != null ?
                new ObjectParameter("FieldName", fieldName) :
                new ObjectParameter("FieldName", typeof(string));
    
            var sampleIDParameter = sampleID.HasValue ?
                new ObjectParameter("SampleID", sampleID) :
                new ObjectParameter("SampleID", typeof(int));
    
            var logicalOperatorParameter = logicalOperator != null ?
                new ObjectParameter("LogicalOperator", logicalOperator) :
                new ObjectParameter("LogicalOperator", typeof(string));
    
            var valueListParameter = valueList != null ?
                new ObjectParameter("ValueList", valueList) :
                new ObjectParameter("ValueList", typeof(string));
    
            var typeParameter = type != null ?
                new ObjectParameter("Type", type) :
                new ObjectParameter("Type", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("API_QualificationSave", fieldNameParameter, sampleIDParameter, logicalOperatorParameter, valueListParameter, typeParameter);
        }
    
        /// <summary>
        /// Takes the same inputs as API_QualificationSave plus a decimal quota and an int completes
        /// count. Its parameter order differs and starts with Type, but each value is bound by its
        /// name.
        /// </summary>
        public virtual int API_QuotaSave(string type, Nullable<decimal> quota, Nullable<int> completes, string fieldName, Nullable<int> sampleID, string logicalOperator, string valueList)
        {
            var typeParameter = type != null ?
                new ObjectParameter("Type", type) :
                new ObjectParameter("Type", typeof(string));
    
            // Because quota is decimal, a fractional value such as 12.5 is passed as it is, while
            // completes stays an int.
            var quotaParameter = quota.HasValue ?
                new ObjectParameter("Quota", quota) :
                new ObjectParameter("Quota", typeof(decimal));
    
            var completesParameter = completes.HasValue ?
                new ObjectParameter("Completes", completes) :
                new ObjectParameter("Completes", typeof(int));
    
            var fieldNameParameter = fieldName != null ?
                new ObjectParameter("FieldName", fieldName) :
                new ObjectParameter("FieldName", typeof(string));
    
            var sampleIDParameter = sampleID.HasValue ?
                new ObjectParameter("SampleID", sampleID) :
                new ObjectParameter("SampleID", typeof(int));
    
            var logicalOperatorParameter = logicalOperator != null ?
                new ObjectParameter("LogicalOperator", logicalOperator) :
                new ObjectParameter("LogicalOperator", typeof(string));
    
            var valueListParameter = valueList != null ?
                new ObjectParameter("ValueList", valueList) :
                new ObjectParameter("ValueList", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("API_QuotaSave", typeParameter, quotaParameter, completesParameter, fieldNameParameter, sampleIDParameter, logicalOperatorParameter, valueListParameter);
        }
    
        /// <summary>
        /// Reads a rate-card value from four int inputs and yields nullable ints. Example: iR 30,
        /// lOI 15, a null speciality and marketId 1 send IR=30, LOI=15, Speciality=NULL and
        /// MarketId=1.
        /// </summary>
        public virtual ObjectResult<Nullable<int>> API_Ratecardget(Nullable<int> iR, Nullable<int> lOI, Nullable<int> speciality, Nullable<int> marketId)
        {
            var iRParameter = iR.HasValue ?
                new ObjectParameter("IR", iR) :
                new ObjectParameter("IR", typeof(int));
    
            var lOIParameter = lOI.HasValue ?
                new ObjectParameter("LOI", lOI) :
                new ObjectParameter("LOI", typeof(int));
    
            var specialityParameter = speciality.HasValue ?
                new ObjectParameter("Speciality", speciality) :
                new ObjectParameter("Speciality", typeof(int));
    
            var marketIdParameter = marketId.HasValue ?
                new ObjectParameter("MarketId", marketId) :
                new ObjectParameter("MarketId", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("API_Ratecardget", iRParameter, lOIParameter, specialityParameter, marketIdParameter);
        }
    
        /// <summary>
        /// Passes fourteen values to API_HSCreateProject and returns the procedure's single column
        /// as nullable shorts. surveyLength, actualSurveyLength and incedentRates are shorts, so
        /// callers holding int values must cast them, and values above 32767 do not fit.
        /// </summary>
        public virtual ObjectResult<Nullable<short>> API_HSCreateProject(string projectName, Nullable<int> marketId, Nullable<short> surveyLength, Nullable<int> totalCompletesNeeded, string surveyTopic, Nullable<short> actualSurveyLength, Nullable<int> projectGroupID, Nullable<System.DateTime> startDate, Nullable<System.DateTime> endDate, Nullable<short> incedentRates, string surveyURL, Nullable<int> clientId, string userId, Nullable<bool> isBidGroupId)
        {
            var projectNameParameter = projectName != null ?
                new ObjectParameter("ProjectName", projectName) :
                new ObjectParameter("ProjectName", typeof(string));
    
            var marketIdParameter = marketId.HasValue ?
                new ObjectParameter("MarketId", marketId) :
                new ObjectParameter("MarketId", typeof(int));
    
            var surveyLengthParameter = surveyLength.HasValue ?
                new ObjectParameter("SurveyLength", surveyLength) :
                new ObjectParameter("SurveyLength", typeof(short));
    
            var totalCompletesNeededParameter = totalCompletesNeeded.HasValue ?
                new ObjectParameter("TotalCompletesNeeded", totalCompletesNeeded) :
                new ObjectParameter("TotalCompletesNeeded", typeof(int));
    
            var surveyTopicParameter = surveyTopic != null ?
                new ObjectParameter("SurveyTopic", surveyTopic) :
                new ObjectParameter("SurveyTopic", typeof(string));
    
            var actualSurveyLengthParameter = actualSurveyLength.HasValue ?
                new ObjectParameter("ActualSurveyLength", actualSurveyLength) :
                new ObjectParameter("ActualSurveyLength", typeof(short));
    
            var projectGroupIDParameter = projectGroupID.HasValue ?
                new ObjectParameter("ProjectGroupID", projectGroupID) :
                new ObjectParameter("ProjectGroupID", typeof(int));
    
            // Dates are sent as DateTime parameters; a null startDate or endDate becomes a typed
            // NULL rather than DateTime.MinValue.
            var startDateParameter = startDate.HasValue ?
                new ObjectParameter("StartDate", startDate) :
                new ObjectParameter("StartDate", typeof(System.DateTime));
    
            var endDateParameter = endDate.HasValue ?
                new ObjectParameter("EndDate", endDate) :
                new ObjectParameter("EndDate", typeof(System.DateTime));
    
            var incedentRatesParameter = incedentRates.HasValue ?
                new ObjectParameter("IncedentRates", incedentRates) :
                new ObjectParameter("IncedentRates", typeof(short));
    
            var surveyURLParameter = surveyURL != null ?
                new ObjectParameter("SurveyURL", surveyURL) :
                new ObjectParameter("SurveyURL", typeof(string));
    
            var clientIdParameter = clientId.HasValue ?
                new ObjectParameter("ClientId", clientId) :
                new ObjectParameter("ClientId", typeof(int));
    
            // userId is sent as a string, while clientId above is an int.
            var userIdParameter = userId != null ?
                new ObjectParameter("UserId", userId) :
                new ObjectParameter("UserId", typeof(string));
    
            // isBidGroupId is a nullable bool, so the procedure can receive three distinct inputs:
            // null, true and false.
            var isBidGroupIdParameter = isBidGroupId.HasValue ?
                new ObjectParameter("IsBidGroupId", isBidGroupId) :
                new ObjectParameter("IsBidGroupId", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<short>>("API_HSCreateProject", projectNameParameter, marketIdParameter, surveyLengthParameter, totalCompletesNeededParameter, surveyTopicParameter, actualSurveyLengthParameter, projectGroupIDParameter, startDateParameter, endDateParameter, incedentRatesParameter, surveyURLParameter, clientIdParameter, userIdParameter, isBidGroupIdParameter);
        }
    
        /// <summary>
        /// Takes the same first eleven values as API_HSCreateProject, in the same order. It then
        /// takes isBidGroupId and accountEntityId in place of clientId and userId, and it also
        /// returns nullable shorts.
        /// </summary>
        public virtual ObjectResult<Nullable<short>> API_HSProjectSave(string projectName, Nullable<int> marketId, Nullable<short> surveyLength, Nullable<int> totalCompletesNeeded, string surveyTopic, Nullable<short> actualSurveyLength, Nullable<int> projectGroupID, Nullable<System.DateTime> startDate, Nullable<System.DateTime> endDate, Nullable<short> incedentRates, string surveyURL, Nullable<bool> isBidGroupId, Nullable<int> accountEntityId)
        {
            var projectNameParameter = projectName != null ?
                new ObjectParameter("ProjectName", projectName) :
                new ObjectParameter("ProjectName", typeof(string));
    
            var marketIdParameter = marketId.HasValue ?
                new ObjectParameter("MarketId", marketId) :
                new ObjectParameter("MarketId", typeof(int));
    
            var surveyLengthParameter = surveyLength.HasValue ?
                new ObjectParameter("SurveyLength", surveyLength) :
                new ObjectParameter("SurveyLength", typeof(short));
    
            var totalCompletesNeededParameter = totalCompletesNeeded.HasValue ?
                new ObjectParameter("TotalCompletesNeeded", totalCompletesNeeded) :
                new ObjectParameter("TotalCompletesNeeded", typeof(int));
    
            var surveyTopicParameter = surveyTopic != null ?
                new ObjectParameter("SurveyTopic", surveyTopic) :
                new ObjectParameter("SurveyTopic", typeof(string));
    
            var actualSurveyLengthParameter = actualSurveyLength.HasValue ?
                new ObjectParameter("ActualSurveyLength", actualSurveyLength) :
                new ObjectParameter("ActualSurveyLength", typeof(short));
    
            var projectGroupIDParameter = projectGroupID.HasValue ?
                new ObjectParameter("ProjectGroupID", projectGroupID) :
                new ObjectParameter("ProjectGroupID", typeof(int));
    
            var startDateParameter = startDate.HasValue ?
                new ObjectParameter("StartDate", startDate) :
                new ObjectParameter("StartDate", typeof(System.DateTime));
    
            var endDateParameter = endDate.HasValue ?
                new ObjectParameter("EndDate", endDate) :
                new ObjectParameter("EndDate", typeof(System.DateTime));
    
            var incedentRatesParameter = incedentRates.HasValue ?
                new ObjectParameter("IncedentRates", incedentRates) :
                new ObjectParameter("IncedentRates", typeof(short));
    
            var surveyURLParameter = surveyURL != null ?
                new ObjectParameter("SurveyURL", surveyURL) :
                new ObjectParameter("SurveyURL", typeof(string));
    
            var isBidGroupIdParameter = isBidGroupId.HasValue ?
                new ObjectParameter("IsBidGroupId", isBidGroupId) :
                new ObjectParameter("IsBidGroupId", typeof(bool));
    
            // accountEntityId has no counterpart in API_HSCreateProject.
            var accountEntityIdParameter = accountEntityId.HasValue ?
                new ObjectParameter("AccountEntityId", accountEntityId) :
                new ObjectParameter("AccountEntityId", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<short>>("API_HSProjectSave", projectNameParameter, marketIdParameter, surveyLengthParameter, totalCompletesNeededParameter, surveyTopicParameter, actualSurveyLengthParameter, projectGroupIDParameter, startDateParameter, endDateParameter, incedentRatesParameter, surveyURLParameter, isBidGroupIdParameter, accountEntityIdParameter);
        }
    
        /// <summary>
        /// Takes the same four inputs as API_Ratecardget plus vendorId, sends them to
        /// API_GetVendorRatecard, and returns the results as nullable ints.
        /// </summary>
        public virtual ObjectResult<Nullable<int>> API_GetVendorRatecard(Nullable<int> iR, Nullable<int> lOI, Nullable<int> speciality, Nullable<int> marketId, Nullable<int> vendorId)
        {
            var iRParameter = iR.HasValue ?
                new ObjectParameter("IR", iR) :
                new ObjectParameter("IR", typeof(int));
    
            var lOIParameter = lOI.HasValue ?
                new ObjectParameter("LOI", lOI) :
                new ObjectParameter("LOI", typeof(int));
    
            var specialityParameter = speciality.HasValue ?
                new ObjectParameter("Speciality", speciality) :
                new ObjectParameter("Speciality", typeof(int));
    
            var marketIdParameter = marketId.HasValue ?
                new ObjectParameter("MarketId", marketId) :
                new ObjectParameter("MarketId", typeof(int));
    
            var vendorIdParameter = vendorId.HasValue ?
                new ObjectParameter("VendorId", vendorId) :
                new ObjectParameter("VendorId", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("API_GetVendorRatecard", iRParameter, lOIParameter, specialityParameter, marketIdParameter, vendorIdParameter);
        }
    
        /// <summary>
        /// Takes no arguments and passes no parameters. Each call runs the procedure again, and the
        /// value arrives only when the ObjectResult is enumerated; its first element may be null.
        /// </summary>
        public virtual ObjectResult<Nullable<int>> API_GetBidIdentity()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("API_GetBidIdentity");
        }
    
        /// <summary>
        /// Mirrors API_GetVendorRatecard with clientId in place of vendorId. The name ClientId must
        /// match the parameter of the function import.
        /// </summary>
        public virtual ObjectResult<Nullable<int>> API_GetClientRatecard(Nullable<int> iR, Nullable<int> lOI, Nullable<int> speciality, Nullable<int> marketId, Nullable<int> clientId)
        {
            var iRParameter = iR.HasValue ?
                new ObjectParameter("IR", iR) :
                new ObjectParameter("IR", typeof(int));
    
            var lOIParameter = lOI.HasValue ?
                new ObjectParameter("LOI", lOI) :
                new ObjectParameter("LOI", typeof(int));
    
            var specialityParameter = speciality.HasValue ?
                new ObjectParameter("Speciality", speciality) :
                new ObjectParameter("Speciality", typeof(int));
    
            var marketIdParameter = marketId.HasValue ?
                new ObjectParameter("MarketId", marketId) :
                new ObjectParameter("MarketId", typeof(int));
    
            var clientIdParameter = clientId.HasValue ?
                new ObjectParameter("ClientId", clientId) :
                new ObjectParameter("ClientId", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("API_GetClientRatecard", iRParameter, lOIParameter, specialityParameter, marketIdParameter, clientIdParameter);
        }
    }
}
