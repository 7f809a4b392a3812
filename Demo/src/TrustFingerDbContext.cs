using System.Data.Entity;
using SQLite.CodeFirst;

namespace Demo
{
    public class TrustFingerDbContext : DbContext
    {
        /// <summary>
        /// Connects through the setting named "trustfinger", which must exist in the app config.
        /// </summary>
        public TrustFingerDbContext()
            : base("trustfinger")
        {

        }

        public virtual DbSet<EnrollUser> EnrollUser { get; set; }

        /// <summary>
        /// An existing database file is left as is, so a changed model does not rebuild its tables.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // create the database only if it does not exist yet
            Database.SetInitializer(new SqliteCreateDatabaseIfNotExists<TrustFingerDbContext>(modelBuilder));
        }
    }

    /// <summary>
    /// Drops and rebuilds the database when the model changes, wiping enrolled users; no seed data
    /// is added.
    /// </summary>
    public class TrustFingerDbInitializer : SqliteDropCreateDatabaseWhenModelChanges<TrustFingerDbContext>
    {
        public TrustFingerDbInitializer(DbModelBuilder modelBuilder) : base(modelBuilder) { }

        protected override void Seed(TrustFingerDbContext context)
        {
        }
    }
}
