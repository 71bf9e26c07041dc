/*
 * Holds a claim review's title and progress, deriving TemporaryTitle from Title on each
 * assignment.
 */
using System;

namespace lormevex.TalnoRen.Domain.Models
{
    public class ClaimReview
    {
        #region Properties

        public string Title
        {
            get { return _Title; }
            // Compares lowercased text, so "Complete" or "COMPLETE" gives "Completed Claims" while
            // "Completed" gives empty; a null value throws NullReferenceException after _Title is
            // stored.
            set
            {
                _Title = value;
                if (value.ToLower() == "Complete".ToLower())
                {
                    TemporaryTitle = "Completed Claims";
                }
                else
                {
                    TemporaryTitle = string.Empty;
                }

            }
        }

        public string TemporaryTitle { get; set; }

        private string _Title;

        public double ReviewProgress { get; set; }

        #endregion Properties
    }
}
