/*
 * Plain status container whose six settable properties carry no logic; the empty constructor
 * leaves the booleans false and the strings null until they are set.
 */
namespace lormevex.TalnoRen.Domain.Models
{
    public class AppServerStatus
    {
        #region Constructors

        public AppServerStatus()
        {
        }

        #endregion Constructors

        #region Properties

        public bool AppOffline { get; set; }

        public bool IsScheduled { get; set; }

        public string StatusHeadline { get; set; }

        public string ScheduledDownTime { get; set; }

        public bool ShowAlert { get; set; }

        public string AlertMessage { get; set; }

        #endregion Properties
    }
}
