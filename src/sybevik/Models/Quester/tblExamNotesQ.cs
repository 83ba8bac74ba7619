/*
 * Entity for an exam note: an id, optional user and exam ids, a title and content, with no
 * navigation properties.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tblExamNotesQ
    {
        public Nullable<int> UserId { get; set; }
        public int ExamNoteId { get; set; }
        public Nullable<int> ExamId { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
    }
}
