/*
 * Entity pairing a word id with a definition text for a user, with a link to that user.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tblRandomDefinitionsQ
    {
        public Nullable<int> UserId { get; set; }
        public int WordId { get; set; }
        public string Definition { get; set; }
    
        public virtual tblUserQ tblUserQ { get; set; }
    }
}
