/*
 * Entity for one puzzle session: owner, start and end times, a type string and an integer state,
 * with creation and modification dates. IsActive is an int here, not a bool.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tblPuzzlesHistory
    {
        public int PuzzleId { get; set; }
        public Nullable<int> UserId { get; set; }
        public Nullable<System.DateTime> StartDateTime { get; set; }
        public Nullable<System.DateTime> EndDatetime { get; set; }
        public string PuzzleType { get; set; }
        public Nullable<int> PuzzleState { get; set; }
        public Nullable<System.DateTime> CreatedDate { get; set; }
        public Nullable<System.DateTime> modifyDtae { get; set; }
        public Nullable<int> IsActive { get; set; }
    }
}
