namespace sybevik.Models.Choicer
{
    using System;
    
    public partial class tblCategoryC
    {
        /// <summary>
        /// A question category. CategoryId 1 is the choice for questions without a category.
        /// </summary>
        public int CategoryId { get; set; }
        public string Category { get; set; }
        public Nullable<int> UserId { get; set; }
    }
}
