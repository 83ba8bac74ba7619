/*
 * Entity for one test taken by a user: start and end times, status and archive strings, score,
 * type and per-word timing flag, plus links to its user and test words.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    using System.Collections.Generic;
    
    public partial class tblTest
    {
        /// <summary>
        /// Starts with an empty HashSet so tblTestWords can be used on a new instance without a
        /// null check.
        /// </summary>
        public tblTest()
        {
            this.tblTestWords = new HashSet<tblTestWord>();
        }
    
        public Nullable<int> UserId { get; set; }
        public int TestId { get; set; }
        public Nullable<System.DateTime> StartTime { get; set; }
        public Nullable<System.DateTime> EndTime { get; set; }
        public string Status { get; set; }
        public string IsArchived { get; set; }
        public Nullable<int> Score { get; set; }
        public string TestType { get; set; }
        public Nullable<bool> IsPerWordTime { get; set; }
        public Nullable<int> sharedTest_UID { get; set; }
    
        public virtual tblUser tblUser { get; set; }
        public virtual ICollection<tblTestWord> tblTestWords { get; set; }
    }
}
