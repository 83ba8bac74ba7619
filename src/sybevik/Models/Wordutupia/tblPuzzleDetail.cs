/*
 * Entity placing one word in a user's puzzle: its WordId, X and Y grid coordinates, a WordPosition
 * string and WordLength, with creation and modification dates and flags.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tblPuzzleDetail
    {
        public int ID { get; set; }
        public Nullable<int> PuzzleId { get; set; }
        public Nullable<int> UserId { get; set; }
        public Nullable<int> WordId { get; set; }
        public Nullable<int> Xposition { get; set; }
        public Nullable<int> Yposition { get; set; }
        public string WordPosition { get; set; }
        public Nullable<int> WordLength { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<System.DateTime> ModifiedDate { get; set; }
        /// <summary>
        /// Every flag is a nullable bool, so null is a third state alongside true and false.
        /// </summary>
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsPhrase { get; set; }
        public Nullable<bool> IsHint { get; set; }
        public Nullable<bool> IsDisplayed { get; set; }

    }
}
