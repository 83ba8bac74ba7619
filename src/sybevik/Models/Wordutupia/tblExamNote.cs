/*
 * Entity for a titled note with content, tied by nullable ids to a user and an exam.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tblExamNote
    {
        public Nullable<int> UserId { get; set; }
        public int ExamNoteId { get; set; }
        public Nullable<int> ExamId { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
    }
}
