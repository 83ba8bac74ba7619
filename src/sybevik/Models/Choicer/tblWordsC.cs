namespace sybevik.Models.Choicer
{
    using System;
    
    public partial class tblWordsC
    {
        /// <summary>
        /// A question: Word holds the question text, IsFav the flag 'Yes' or 'No'.
        /// </summary>
        public Nullable<int> UserId { get; set; }
        public int WordId { get; set; }
        public string Word { get; set; }
        public string IsFav { get; set; }
        public Nullable<int> CategoryId { get; set; }
    }
}
