/*
 * Entity class for a user row. It holds account and profile fields plus navigation collections to
 * the user's notes, tests, random definitions, random words, words and detail rows. The
 * constructor gives each collection an empty HashSet, so code can add to a new user's collections
 * without a null check. The virtual properties let Entity Framework override them in proxies for
 * lazy loading.
 */
namespace sybevik.Models.Wordutupia
{
    using System.Collections.Generic;
    
    public partial class tblUser
    {
        public tblUser()
        {
            this.tblNotes = new HashSet<tblNote>();
            this.tblTests = new HashSet<tblTest>();
            this.tblRandomDefinitions = new HashSet<tblRandomDefinition>();
            this.tblRandomWords = new HashSet<tblRandomWord>();
            this.tblWords = new HashSet<tblWord>();
            this.tblUserDetails = new HashSet<tblUserDetail>();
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
    
        public virtual ICollection<tblNote> tblNotes { get; set; }
        public virtual ICollection<tblTest> tblTests { get; set; }
        public virtual ICollection<tblRandomDefinition> tblRandomDefinitions { get; set; }
        public virtual ICollection<tblRandomWord> tblRandomWords { get; set; }
        public virtual ICollection<tblWord> tblWords { get; set; }
        public virtual ICollection<tblUserDetail> tblUserDetails { get; set; }
    }
}
