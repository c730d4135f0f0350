/*
 * Defines the request shape for a project: SSProjectInfo bundles client and user ids, one project,
 * one sample, one filter set, and lists of panelists, quotas and qualifications. Its constructor
 * creates the three lists empty so callers can add to them at once, while project, projectsample
 * and filter stay null until assigned. SSProjectFilters holds ranges as from/to integer pairs and
 * multi-value ids as strings. Quota and qualification rows each describe a field name, a logical
 * operator and a value list.
 */
using PMSBL.Entity;
using System;
using System.Collections.Generic;
using System.Web;

namespace RenroTra.Models
{
    public class SSProjectInfo
    {
        /// <summary>
        /// Starting the lists empty rather than null lets callers add to or enumerate them without
        /// null checks, though assigning null through a setter replaces them.
        /// </summary>
        public SSProjectInfo()
        {
            panel = new List<SSPanel>();
            quota = new List<SSQuota>();
            qualification = new List<SSQualification>();
        }
        public int clientId { get; set; }
        public int userId { get; set; }
        public SSProject project { get; set; }
        public SSProjectSample projectsample { get; set; }
        public List<SSPanel> panel { get; set; }
        public List<SSQuota> quota { get; set; }
        public List<SSQualification> qualification { get; set; }
        public SSProjectFilters filter { get; set; }
    }

    public class SSProjectFilters
    {
        /// <summary>
        /// Speciality and subspeciality are single Int32 values, whereas the country, state, city,
        /// drug, condition and continent ids are strings.
        /// </summary>
        public Int32 SpecialityIds { get; set; }
        public Int32 SubSpecialityIds { get; set; }
        public string CountryIds { get; set; }
        public string StateIds { get; set; }
        public string CityIds { get; set; }
        public string DrugIds { get; set; }
        public string MedicalConditionIds { get; set; }
        public string ContinentIds { get; set; }
        public Int32 ExperienceFrom { get; set; }
        public Int32 ExperienceTo { get; set; }
        public Int32 AgeFrom { get; set; }
        public Int32 AgeTo { get; set; }
        /// <summary>
        /// Each patient group has a bool flag plus an age from/to pair, and the pair is stored
        /// whether or not the flag is set.
        /// </summary>
        public bool ChildrenPatient { get; set; }
        public Int32 ChildrenPatientAgeFrom { get; set; }
        public Int32 ChildrenPatientAgeTo { get; set; }
        public bool AllPatient { get; set; }
        public Int32 AllPatientAgeFrom { get; set; }
        public Int32 AllPatientAgeTo { get; set; }
        public bool MalePatient { get; set; }
        public Int32 MalePatientAgeFrom { get; set; }
        public Int32 MalePatientAgeTo { get; set; }
        public bool FemalePatient { get; set; }
        public Int32 FemalePatientAgeFrom { get; set; }
        public Int32 FemalePatientAgeTo { get; set; }
    }
    public class SSProject
    {
        public string ProjectName { get; set; }
        public Int32 MarketId { get; set; }
        public Int32 TotalCompletesNeeded { get; set; }
        public Int64 ActualSurveyLength { get; set; }
        public string SurveyTopic { get; set; }
        public string SurveyLength { get; set; }
        public Int32 ProjectGroupID { get; set; }
        /// <summary>
        /// Dates are strings, so nothing here parses them or checks that StartDate comes before
        /// EndDate.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string IncedentRates { get; set; }
        public string SurveyUrl { get; set; }
        public decimal TotalProjectCost { get; set; }
        public int AccountEntityId { get; set; }
    }


    public class SSProjectSample
    {
        public string SampleName { get; set; }
        public int SampleSize { get; set; }
        public int NumberNeeded { get; set; }
        public string TargetList { get; set; }
        public int PanelId { get; set; }
    }

    public class SSPanel
    {
        public Int64 PanelistId { get; set; }
        public string UniqueId { get; set; }
    }

    public class SSQuota
    {
        public string Type { get; set; }
        /// <summary>
        /// Quotapercent is a string, while Completes is an integer count.
        /// </summary>
        public string Quotapercent { get; set; }

        public Int32 Completes { get; set; }
        public string FieldName { get; set; }
        public string LogicalOperator { get; set; }
        public string ValueList { get; set; }
    }

    public class SSQualification
    {
        public string FieldName { get; set; }
        public string LogicalOperator { get; set; }
        public string ValueList { get; set; }
        public string Type { get; set; }

    }
}
