/*
 * Entity for one word of a user, with its definition, phrase, hint and extra info. The Is… flags
 * are strings while check is a nullable bool. CategoryId and SubCategoryId match the category
 * entities by value only, with no navigation property.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tblWordsQ
    {
        public Nullable<int> UserId { get; set; }
        public int WordId { get; set; }
        public string Word { get; set; }
        public string Definition { get; set; }
        public string Phrase { get; set; }
        public string Hint { get; set; }
        public string IsTestWord { get; set; }
        public string IsFav { get; set; }
        public string IsSkip { get; set; }
        public Nullable<int> Appearance { get; set; }
        public Nullable<int> TWrongAppearance { get; set; }
        public Nullable<int> Score { get; set; }
        public string AdditionalInfo { get; set; }
        public Nullable<int> CategoryId { get; set; }
        public Nullable<int> SubCategoryId { get; set; }
        public string IsShared { get; set; }
        public Nullable<bool> check { get; set; }
    
        public virtual tblUserQ tblUserQ { get; set; }
    }
}
