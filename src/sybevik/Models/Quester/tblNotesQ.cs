/*
 * Entity for one note: the owning user id, the category as text rather than an id, a title and
 * content, plus the owning user.
 */
namespace sybevik.Models.Quester
{
    using System;
    
    public partial class tblNotesQ
    {
        public Nullable<int> UserId { get; set; }
        public int NoteId { get; set; }
        public string Category { get; set; }
        public string Title { get; set; }
        public string NoteContent { get; set; }
    
        public virtual tblUserQ tblUserQ { get; set; }
    }
}
