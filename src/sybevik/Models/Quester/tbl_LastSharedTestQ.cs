/*
 * Entity with its own id plus an optional user id and word id, all prefixed LastSharedTest_.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tbl_LastSharedTestQ
    {
        public int LastSharedTest_Id { get; set; }
        public Nullable<int> LastSharedTest_UserId { get; set; }
        public Nullable<int> LastSharedTest_WordId { get; set; }
    }
}
