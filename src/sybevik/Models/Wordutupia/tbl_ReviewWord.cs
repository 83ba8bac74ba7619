/*
 * Entity class linking a nullable user id to a nullable word id.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tbl_ReviewWord
    {
        public int id { get; set; }
        public Nullable<int> user_id { get; set; }
        public Nullable<int> word_id { get; set; }
    }
}
