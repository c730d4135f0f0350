/*
 * Entity loaded and tracked through the context's ProjectFilters set. Every number and flag is a
 * non-nullable int or bool, so a NULL in any of those columns fails to load. The id lists are
 * plain strings whose format this class leaves to callers, and the paired From and To values are
 * separate ints with no check between them.
 */
namespace RenroTra
{
    public partial class ProjectFilter
    {
        public int Id { get; set; }
        public int ProjectGroupID { get; set; }
        public int AgeFrom { get; set; }
        public int AgeTo { get; set; }
        public bool AllPatient { get; set; }
        public int AllPatientAgeFrom { get; set; }
        public int AllPatientAgeTo { get; set; }
        public bool ChildrenPatient { get; set; }
        public int ChildrenPatientAgeFrom { get; set; }
        public int ChildrenPatientAgeTo { get; set; }
        public string CityIds { get; set; }
        public string ContinentIds { get; set; }
        public string CountryIds { get; set; }
        public string DrugIds { get; set; }
        public int ExperienceFrom { get; set; }
        public int ExperienceTo { get; set; }
        public bool FemalePatient { get; set; }
        public int FemalePatientAgeFrom { get; set; }
        public int FemalePatientAgeTo { get; set; }
        public bool MalePatient { get; set; }
        public int MalePatientAgeFrom { get; set; }
        public int MalePatientAgeTo { get; set; }
        public string MedicalConditionIds { get; set; }
        public string SpecialityIds { get; set; }
        public string StateIds { get; set; }
        public string SubSpecialityIds { get; set; }
    }
}
