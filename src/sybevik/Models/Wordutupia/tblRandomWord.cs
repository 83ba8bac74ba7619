/*
 * Entity for one row of a user's shuffled word list, linked to its owning tblUser.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tblRandomWord
    {
        public Nullable<int> UserId { get; set; }
        public int WordId { get; set; }
        public string Word { get; set; }
    
        public virtual tblUser tblUser { get; set; }
    }
}
