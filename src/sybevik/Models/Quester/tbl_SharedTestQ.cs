/*
 * Entity for a test shared between users. It holds owner and recipient ids, a word id, a title,
 * password text, approval and per-word-time flags, optional minute and second values, a date, and
 * a sharedTest_UId that tblTestsQ also carries.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tbl_SharedTestQ
    {
        public int sharedTest_Id { get; set; }
        public Nullable<int> user_Id { get; set; }
        public Nullable<int> sharedTest_UserId { get; set; }
        public Nullable<int> sharedTest_WordId { get; set; }
        public string sharedTest_Title { get; set; }
        public string sharedTest_Password { get; set; }
        /// <summary>
        /// The two bool flags are required, while the other value-type columns are nullable.
        /// </summary>
        public bool sharedTest_IsApproved { get; set; }
        public bool sharedTest_IsPerWordTime { get; set; }
        public Nullable<int> sharedTest_Min { get; set; }
        public Nullable<int> sharedTest_Sec { get; set; }
        public Nullable<int> sharedTest_UId { get; set; }
        public Nullable<System.DateTime> sharedTest_Date { get; set; }
    }
}
