/*
 * Entity class for sharing one word between two user ids, with a password and a nullable approval
 * flag.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tbl_SharedWords
    {
        public int SharedWords_Id { get; set; }
        public Nullable<int> user_Id { get; set; }
        public Nullable<int> SharedUser_Id { get; set; }
        public Nullable<bool> SharedWords_IsApproved { get; set; }
        public Nullable<int> Word_Id { get; set; }
        public string SharedWords_Password { get; set; }
    }
}
