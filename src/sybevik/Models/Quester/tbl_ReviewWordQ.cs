/*
 * Entity with its own id linking an optional user id to an optional word id.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tbl_ReviewWordQ
    {
        public int id { get; set; }
        public Nullable<int> user_id { get; set; }
        public Nullable<int> word_id { get; set; }
    }
}
