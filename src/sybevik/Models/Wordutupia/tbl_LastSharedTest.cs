/*
 * Entity class pairing a nullable user id with a nullable word id under its own key.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tbl_LastSharedTest
    {
        public int LastSharedTest_Id { get; set; }
        public Nullable<int> LastSharedTest_UserId { get; set; }
        public Nullable<int> LastSharedTest_WordId { get; set; }
    }
}
