/*
 * Entity class holding a nullable user id and a nullable UId value under its own key.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tbl_TestCompleted
    {
        public int TestCompleted_Id { get; set; }
        public Nullable<int> TestCompleted_UserId { get; set; }
        public Nullable<int> TestCompleted_UId { get; set; }
    }
}
