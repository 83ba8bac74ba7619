/*
 * Entity for a user's extra details, holding joining and end dates and remaining days, linked back
 * to a single tblUserQ.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tblUserDetailsQ
    {
        public int UserId { get; set; }
        public Nullable<System.DateTime> JoiningDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public Nullable<int> RemainingDays { get; set; }
    
        public virtual tblUserQ tblUserQ { get; set; }
    }
}
