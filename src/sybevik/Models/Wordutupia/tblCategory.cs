/*
 * Holds one category row: its id, an optional owning user and its name.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tblCategory
    {
        public int CategoryId { get; set; }
        public Nullable<int> UserId { get; set; }
        public string Category { get; set; }
    }
}
