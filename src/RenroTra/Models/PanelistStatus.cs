/*
 * Plain data holder for one panelist's survey status within a project group, with start and end
 * times and a paused-click flag kept as a string.
 */
using System;
using System.Web;

namespace RenroTra.Models
{
    public class PanelistStatus
    {
        public string SSProjectGroupId { get; set; }

        public string Id { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string PanelistSurveyStatus { get; set; }

        public string IsClickedWhenPaused { get; set; }
    }
}
