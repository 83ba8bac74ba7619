/*
 * Entity Framework database-first context that exposes one DbSet per mapped table. The constructor
 * passes "name=wordutipiaEntities", so the connection string and model metadata must come from
 * that named entry in the application config. OnModelCreating throws
 * UnintentionalCodeFirstException, so the context never builds a model from the classes by Code
 * First conventions. If the named entry is missing its model metadata, creating the model fails
 * with that exception instead.
 */
namespace sybevik.Models.Wordutupia
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class wordutipiaEntities : DbContext
    {
        public wordutipiaEntities()
            : base("name=wordutipiaEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// DbContext sets each of these DbSet properties when the context is constructed, so
        /// queries can use them right away.
        /// </summary>
        public DbSet<tblFavWord> tblFavWords { get; set; }
        public DbSet<tblNote> tblNotes { get; set; }
        public DbSet<tblPuzzleDetail> tblPuzzleDetails { get; set; }
        public DbSet<tblPuzzlesHistory> tblPuzzlesHistories { get; set; }
        public DbSet<tblSkipWord> tblSkipWords { get; set; }
        public DbSet<tblTest> tblTests { get; set; }
        public DbSet<tblUser> tblUsers { get; set; }
        public DbSet<tblWord> tblWords { get; set; }
        public DbSet<tbl_ContactUs> tbl_ContactUs { get; set; }
        public DbSet<tbl_LastSharedTest> tbl_LastSharedTest { get; set; }
        public DbSet<tbl_LastSharedWords> tbl_LastSharedWords { get; set; }
        public DbSet<tbl_News> tbl_News { get; set; }
        public DbSet<tbl_NewsImages> tbl_NewsImages { get; set; }
        public DbSet<tbl_Payments> tbl_Payments { get; set; }
        public DbSet<tbl_ReviewWord> tbl_ReviewWord { get; set; }
        public DbSet<tbl_SharedTest> tbl_SharedTest { get; set; }
        public DbSet<tbl_SharedWords> tbl_SharedWords { get; set; }
        public DbSet<tbl_TestCompleted> tbl_TestCompleted { get; set; }
        public DbSet<tblCategory> tblCategories { get; set; }
        public DbSet<tblExamNote> tblExamNotes { get; set; }
        public DbSet<tblRandomDefinition> tblRandomDefinitions { get; set; }
        public DbSet<tblRandomWord> tblRandomWords { get; set; }
        public DbSet<tblTestWord> tblTestWords { get; set; }
        public DbSet<tblUserDetail> tblUserDetails { get; set; }
    }
}
