/*
 * Entity for a category: an id, its name text and an optional owning user id.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tblCategoryQ
    {
        public int CategoryId { get; set; }
        public string Category { get; set; }
        public Nullable<int> UserId { get; set; }
    }
}
