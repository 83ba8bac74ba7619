/*
 * Records that a user marked a word as a favourite, with the date it was added.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tblFavWord
    {
        public int Id { get; set; }
        public int WordId { get; set; }
        public int UserId { get; set; }
        public System.DateTime AddToFavouriteDate { get; set; }
    }
}
