/*
 * Entity for one row of a user's shuffled definition list, linked to its owning tblUser.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tblRandomDefinition
    {
        public Nullable<int> UserId { get; set; }
        public int WordId { get; set; }
        public string Definition { get; set; }
    
        public virtual tblUser tblUser { get; set; }
    }
}
