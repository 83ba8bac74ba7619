/*
 * Entity for a subcategory name and the CategoryId it sits under, with no navigation property.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tblSubCategoryQ
    {
        public int SubCategoryId { get; set; }
        public Nullable<int> CategoryId { get; set; }
        public string SubCategory { get; set; }
    }
}
