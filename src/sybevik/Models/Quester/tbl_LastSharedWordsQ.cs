/*
 * Entity with its own id plus an optional user id and word id, all prefixed LastSharedWords_.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tbl_LastSharedWordsQ
    {
        public int LastSharedWords_Id { get; set; }
        public Nullable<int> LastSharedWords_UserId { get; set; }
        public Nullable<int> LastSharedWords_WordId { get; set; }
    }
}
