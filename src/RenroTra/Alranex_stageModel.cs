/*
 * Holds one row of the API_GetSurveyUpdates result. The context's API_GetSurveyUpdates method has
 * EF create one instance per returned row and fill these properties from that row's columns; the
 * nullable properties take null for database NULLs.
 */
namespace RenroTra
{
    using System;
    
    public partial class API_GetSurveyUpdates_Result
    {
        /// <summary>
        /// ID is the only non-nullable value-type property here, so a row with a NULL ID fails when
        /// it is materialized.
        /// </summary>
        public int ID { get; set; }
        public Nullable<int> PanelistId { get; set; }
        public string UniqueId { get; set; }
        public Nullable<short> ProjectId { get; set; }
        public Nullable<int> SampleId { get; set; }
        public Nullable<System.DateTime> StartTime { get; set; }
        public Nullable<System.DateTime> EndTime { get; set; }
        public Nullable<byte> RemindersSent { get; set; }
        public Nullable<byte> PanelistSurveyStatus { get; set; }
        public Nullable<bool> IsSpeedster { get; set; }
        public string SurveyURL { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<short> EmailStatus { get; set; }
        public string PanelStationUrl { get; set; }
        public Nullable<bool> IsClickedWhenPaused { get; set; }
        public Nullable<bool> PausedToLiveMailSent { get; set; }
        public string BrowserNameVersion { get; set; }
        public string BrowserExtraInfo { get; set; }
        public Nullable<bool> IsMobilebrowser { get; set; }
        public Nullable<System.DateTime> ProposedTime { get; set; }
    }
}
