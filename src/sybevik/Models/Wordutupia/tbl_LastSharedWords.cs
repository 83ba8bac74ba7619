/*
 * Entity class holding a nullable user id and word id pair under its own key.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tbl_LastSharedWords
    {
        public int LastSharedWords_Id { get; set; }
        public Nullable<int> LastSharedWords_UserId { get; set; }
        public Nullable<int> LastSharedWords_WordId { get; set; }
    }
}
