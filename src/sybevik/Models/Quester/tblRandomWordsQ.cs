/*
 * Entity pairing a word id with word text for a user, with a link to that user.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tblRandomWordsQ
    {
        public Nullable<int> UserId { get; set; }
        public int WordId { get; set; }
        public string Word { get; set; }
    
        public virtual tblUserQ tblUserQ { get; set; }
    }
}
