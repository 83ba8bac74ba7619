/*
 * Entity with its own id, an optional user id and an optional UId, all prefixed TestCompleted_.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tbl_TestCompletedQ
    {
        public int TestCompleted_Id { get; set; }
        public Nullable<int> TestCompleted_UserId { get; set; }
        public Nullable<int> TestCompleted_UId { get; set; }
    }
}
