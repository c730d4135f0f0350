/*
 * Plain data holder of panel selection criteria. Location, speciality, medical condition and drug
 * selections each arrive as one string of ids. Experience, age and patient-age limits are
 * double-valued From/To pairs.
 */
namespace RenroTra.Models
{
    public class SSFilter
    {
        public string ContinentIds { get; set; }

        public string CountryIds { get; set; }

        public string StateIds { get; set; }

        public string CityIds { get; set; }

        public string SpecialityIds { get; set; }

        public string SubSpecialityIds { get; set; }

        public double ExperienceFrom { get; set; }

        public double ExperienceTo { get; set; }

        public double AgeFrom { get; set; }

        public double AgeTo { get; set; }

        public double MalePatientAgeFrom { get; set; }

        public double MalePatientAgeTo { get; set; }

        public double FemalePatientAgeFrom { get; set; }

        public double FemalePatientAgeTo { get; set; }

        public double ChildrenPatientAgeFrom { get; set; }

        public double ChildrenPatientAgeTo { get; set; }

        /// <summary>
        /// Each of these four flags has its own From/To age range, and no code here ties a flag to
        /// its range or checks a From against its To.
        /// </summary>
        public bool AllPatient { get; set; }

        public bool MalePatient { get; set; }

        public bool FemalePatient { get; set; }

        public bool ChildrenPatient { get; set; }

        public double AllPatientAgeFrom { get; set; }

        public double AllPatientAgeTo { get; set; }

        public string MedicalConditionIds { get; set; }

        public string DrugIds { get; set; }
    }
}
