/*
 * Entity for one test: owner, type, start and end times, status text, an archive flag stored as a
 * string, a nullable score, a per-word-time flag and a sharedTest_UId. The user and the test's
 * words are navigation properties.
 */
namespace sybevik.Models.Quester
{
    using System;
    using System.Collections.Generic;
    
    public partial class tblTestsQ
    {
        public tblTestsQ()
        {
            // Starts with an empty set, so words can be added before the entity is saved or
            // loaded.
            this.tblTestWordsQs = new HashSet<tblTestWordsQ>();
        }
    
        public Nullable<int> UserId { get; set; }
        public string TestType { get; set; }
        public int TestId { get; set; }
        public Nullable<System.DateTime> StartTime { get; set; }
        public Nullable<System.DateTime> EndTime { get; set; }
        public string Status { get; set; }
        public string IsArchived { get; set; }
        public Nullable<int> Score { get; set; }
        public Nullable<bool> IsPerWordTime { get; set; }
        public Nullable<int> sharedTest_UId { get; set; }
    
        public virtual tblUserQ tblUserQ { get; set; }
        public virtual ICollection<tblTestWordsQ> tblTestWordsQs { get; set; }
    }
}
