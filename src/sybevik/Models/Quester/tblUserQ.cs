/*
 * Entity for one user: login name and password text, names, email, registration mode, status and
 * company. It has collections of the user's notes, tests, random definitions, random words and
 * words, plus a single details reference.
 */
namespace sybevik.Models.Quester
{
    using System.Collections.Generic;
    
    public partial class tblUserQ
    {
        public tblUserQ()
        {
            // All five collections start empty so a new user can take children without null
            // checks. tblUserDetailsQ is left null.
            this.tblNotesQs = new HashSet<tblNotesQ>();
            this.tblTestsQs = new HashSet<tblTestsQ>();
            this.tblRandomDefinitionsQs = new HashSet<tblRandomDefinitionsQ>();
            this.tblRandomWordsQs = new HashSet<tblRandomWordsQ>();
            this.tblWordsQs = new HashSet<tblWordsQ>();
        }
    
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ForeName { get; set; }
        public string SurName { get; set; }
        public string Email { get; set; }
        public string RegMode { get; set; }
        public string Status { get; set; }
        public string Company { get; set; }
    
        public virtual ICollection<tblNotesQ> tblNotesQs { get; set; }
        public virtual ICollection<tblTestsQ> tblTestsQs { get; set; }
        public virtual ICollection<tblRandomDefinitionsQ> tblRandomDefinitionsQs { get; set; }
        public virtual ICollection<tblRandomWordsQ> tblRandomWordsQs { get; set; }
        public virtual ICollection<tblWordsQ> tblWordsQs { get; set; }
        public virtual tblUserDetailsQ tblUserDetailsQ { get; set; }
    }
}
