/*
 * Records that a user put a word on the skip list, with the date it was added.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tblSkipWord
    {
        public int Id { get; set; }
        public int WordId { get; set; }
        public int UserId { get; set; }
        public System.DateTime AddToSkipDate { get; set; }
    }
}
