/*
 * Entity class for a user's membership period: joining and end dates, remaining days, and a link
 * back to its tblUser through the nullable UserId.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tblUserDetail
    {
        public Nullable<int> UserId { get; set; }
        public Nullable<System.DateTime> JoiningDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public Nullable<int> RemainingDays { get; set; }
        public int UserDetailsId { get; set; }
    
        public virtual tblUser tblUser { get; set; }
    }
}
