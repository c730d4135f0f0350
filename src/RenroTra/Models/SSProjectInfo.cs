/*
 * Data shapes for a project request. SSProjectInfo bundles client and user identifiers with one
 * project, one sample, lists of qualifications, quotas and panels, and a filter.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace RenroTra.Models
{
    public class SSProjectInfo
    {
        public string clientId { get; set; }
        public string userId { get; set; }
        public SSProject project { get; set; }
        public SSProjectsample projectsample { get; set; }
        /// <summary>
        /// Nothing initialises these lists, so each stays null when it is not set.
        /// </summary>
        public List<SSQualification> qualification { get; set; }
        public List<SSQuota> quota { get; set; }
        public List<SSPanel> panel { get; set; }
        public SSFilter filter { get; set; }

    }

    public class SSProject
    {
        public string ProjectName { get; set; }
        public int MarketId { get; set; }
        public int SurveyLength { get; set; }
        public int TotalCompletesNeeded { get; set; }
        public double TotalProjectCost { get; set; }
        public string SurveyTopic { get; set; }
        public string SurveyUrl { get; set; }
        public int ActualSurveyLength { get; set; }
        public int ProjectGroupID { get; set; }
        public int IncedentRates { get; set; }
        /// <summary>
        /// These dates are nullable, so they can be absent. The numeric fields cannot be absent and
        /// default to zero.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int AccountEntityId { get; set; }
    }

    public class SSProjectsample
    {
        public int PanelId { get; set; }
        public string SampleName { get; set; }
        public int SampleSize { get; set; }
        public int NumberNeeded { get; set; }

    }

    public class SSQualification
    {
        public String Type { get; set; }
        public String FieldName { get; set; }
        public String LogicalOperator { get; set; }
        /// <summary>
        /// All values are held as one string, not as a collection.
        /// </summary>
        public String ValueList { get; set; }
    }
}
