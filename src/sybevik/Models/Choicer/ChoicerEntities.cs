namespace sybevik.Models.Choicer
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class ChoicerEntities : DbContext
    {
        /// <summary>
        /// Reads the connection string named ChoicerEntities from the application configuration.
        /// </summary>
        public ChoicerEntities()
            : base("name=ChoicerEntities")
        {
        }
    
        /// <summary>
        /// The model comes from a database-first mapping, so building it from code is refused.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<tblCategoryC> tblCategoryCs { get; set; }
        public virtual DbSet<tblWordsC> tblWordsCs { get; set; }
    }
}
