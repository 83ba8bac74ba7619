/*
 * Entity for a user's note with a free-text category, title and content. tblUser navigates to the
 * owning user.
 */
namespace sybevik.Models.Wordutupia
{
    using System;
    
    public partial class tblNote
    {
        public Nullable<int> UserId { get; set; }
        public int NoteId { get; set; }
        public string Category { get; set; }
        public string Title { get; set; }
        public string NoteContent { get; set; }
    
        public virtual tblUser tblUser { get; set; }
    }
}
