/*
 * Entity class for a shared test entry. It holds two user ids, a word id, a title and password,
 * approval and per-word-time flags, minute and second values, a UId value and a date. Only the key
 * and the two flags are non-nullable.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tbl_SharedTest
    {
        public int sharedTest_Id { get; set; }
        public Nullable<int> user_Id { get; set; }
        public Nullable<int> sharedTest_UserId { get; set; }
        public Nullable<int> sharedTest_WordId { get; set; }
        public string sharedTest_Title { get; set; }
        public string sharedTest_Password { get; set; }
        public bool sharedTest_IsApproved { get; set; }
        public bool sharedTest_IsPerWordTime { get; set; }
        public Nullable<int> sharedTest_Min { get; set; }
        public Nullable<int> sharedTest_Sec { get; set; }
        public Nullable<int> sharedTest_UId { get; set; }
        public Nullable<System.DateTime> sharedTest_Date { get; set; }
    }
}
