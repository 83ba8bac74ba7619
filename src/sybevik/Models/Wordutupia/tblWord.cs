/*
 * Entity class for a word entry with its definition, phrase, hint, pronunciation and counters,
 * optionally owned by a user through the nullable UserId.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tblWord
    {
        public Nullable<int> UserId { get; set; }
        public int WordId { get; set; }
        public string Word { get; set; }
        public string Phrase { get; set; }
        public string Hint { get; set; }
        /// <summary>
        /// IsTestWord, IsFav, IsSkip and IsShared are strings rather than bools, so code must
        /// compare against their exact stored text.
        /// </summary>
        public string IsTestWord { get; set; }
        public string IsFav { get; set; }
        public string IsSkip { get; set; }
        public Nullable<int> Appearance { get; set; }
        public Nullable<int> TWrongAppearance { get; set; }
        public Nullable<int> Score { get; set; }
        public string Definition { get; set; }
        public string IsShared { get; set; }
        public string AdditionalInfo { get; set; }
        public Nullable<int> CategoryId { get; set; }
        public string Pronunciation { get; set; }
    
        public virtual tblUser tblUser { get; set; }
    }
}
