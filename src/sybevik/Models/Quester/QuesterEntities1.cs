/*
 * Entity Framework 6 context that exposes each Quester table as a DbSet of its entity class,
 * opened through the "QuesterEntities1" connection string. The model is not built from these
 * classes in code. OnModelCreating throws, and EF reaches it only when the connection string
 * carries no model metadata.
 */
namespace sybevik.Models.Quester
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class QuesterEntities1 : DbContext
    {
        /// <summary>
        /// The name= form makes EF look the string up in the config file and fail if it is not
        /// there.
        /// </summary>
        public QuesterEntities1()
            : base("name=QuesterEntities1")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// The sets are virtual, so a derived context or a test double can replace them.
        /// </summary>
        public virtual DbSet<tblCategoryQ> tblCategoryQs { get; set; }
        public virtual DbSet<tblNotesQ> tblNotesQs { get; set; }
        public virtual DbSet<tblSubCategoryQ> tblSubCategoryQs { get; set; }
        public virtual DbSet<tblTestsQ> tblTestsQs { get; set; }
        public virtual DbSet<tblUserQ> tblUserQs { get; set; }
        public virtual DbSet<tblWordsQ> tblWordsQs { get; set; }
        public virtual DbSet<tbl_LastSharedTestQ> tbl_LastSharedTestQ { get; set; }
        public virtual DbSet<tbl_LastSharedWordsQ> tbl_LastSharedWordsQ { get; set; }
        public virtual DbSet<tbl_PaymentsQ> tbl_PaymentsQ { get; set; }
        public virtual DbSet<tbl_ReviewWordQ> tbl_ReviewWordQ { get; set; }
        public virtual DbSet<tbl_SharedTestQ> tbl_SharedTestQ { get; set; }
        public virtual DbSet<tbl_SharedWordsQ> tbl_SharedWordsQ { get; set; }
        public virtual DbSet<tbl_TestCompletedQ> tbl_TestCompletedQ { get; set; }
        public virtual DbSet<tblExamNotesQ> tblExamNotesQs { get; set; }
        public virtual DbSet<tblRandomDefinitionsQ> tblRandomDefinitionsQs { get; set; }
        public virtual DbSet<tblRandomWordsQ> tblRandomWordsQs { get; set; }
        public virtual DbSet<tblTestWordsQ> tblTestWordsQs { get; set; }
        public virtual DbSet<tblUserDetailsQ> tblUserDetailsQs { get; set; }
    }
}
