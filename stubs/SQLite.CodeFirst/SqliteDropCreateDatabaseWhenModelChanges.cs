// Stand-in for the SQLite.CodeFirst package, which NuGet does not serve here: written from the
// Demo's calls, it re-creates the tables of a context's model in a SQLite database when the model changes.
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;

namespace SQLite.CodeFirst
{
    /// <summary>
    /// Creates the tables of the model, and drops and re-creates them when the model differs from
    /// the one they were created for; then calls Seed.
    /// </summary>
    public class SqliteDropCreateDatabaseWhenModelChanges<TContext> : SqliteCreateDatabaseIfNotExists<TContext> where TContext : DbContext
    {
        public SqliteDropCreateDatabaseWhenModelChanges(DbModelBuilder modelBuilder)
            : base(modelBuilder)
        {
        }

        protected override bool MustCreate(TContext context, IList<EntitySet> tables, string script)
        {
            var database = context.Database;
            database.ExecuteSqlCommand("CREATE TABLE IF NOT EXISTS [__ModelScript] ([Script] TEXT NOT NULL)");
            if (database.SqlQuery<string>("SELECT [Script] FROM [__ModelScript]").FirstOrDefault() == script)
            {
                return false;
            }
            foreach (var table in tables)
            {
                database.ExecuteSqlCommand("DROP TABLE IF EXISTS " + TableName(table));
            }
            database.ExecuteSqlCommand("DELETE FROM [__ModelScript]");
            database.ExecuteSqlCommand("INSERT INTO [__ModelScript] ([Script]) VALUES (@p0)", script);
            return true;
        }
    }
}
