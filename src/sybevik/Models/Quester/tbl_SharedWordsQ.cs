/*
 * Entity for a word shared from one user to another, with a required approval flag and a password
 * string. Ids other than sharedWords_Id are nullable.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tbl_SharedWordsQ
    {
        public int sharedWords_Id { get; set; }
        public Nullable<int> user_Id { get; set; }
        public Nullable<int> SharedUser_Id { get; set; }
        public bool SharedWords_IsApproved { get; set; }
        public Nullable<int> Word_Id { get; set; }
        public string sharedWords_Password { get; set; }
    }
}
