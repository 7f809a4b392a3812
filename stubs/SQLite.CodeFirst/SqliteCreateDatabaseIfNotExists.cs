// Stand-in for the SQLite.CodeFirst package, which NuGet does not serve here: written from the
// Demo's calls, it creates the tables of a context's model in a SQLite database.
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;

namespace SQLite.CodeFirst
{
    /// <summary>
    /// Creates the tables of the model when the database has none, then calls Seed.
    /// </summary>
    public class SqliteCreateDatabaseIfNotExists<TContext> : IDatabaseInitializer<TContext> where TContext : DbContext
    {
        private readonly DbModelBuilder modelBuilder;

        public SqliteCreateDatabaseIfNotExists(DbModelBuilder modelBuilder)
        {
            this.modelBuilder = modelBuilder;
        }

        public void InitializeDatabase(TContext context)
        {
            var tables = modelBuilder.Build(context.Database.Connection).StoreModel.Container.EntitySets.ToList();
            string script = string.Join(";\n", tables.Select(CreateTableSql));
            if (MustCreate(context, tables, script))
            {
                context.Database.ExecuteSqlCommand(script);
                Seed(context);
            }
        }

        /// <summary>
        /// True when the tables are to be created.
        /// </summary>
        protected virtual bool MustCreate(TContext context, IList<EntitySet> tables, string script)
        {
            return context.Database.SqlQuery<long>("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%'").Single() == 0;
        }

        protected virtual void Seed(TContext context)
        {
        }

        protected static string TableName(EntitySet table)
        {
            return "[" + (table.Table ?? table.Name) + "]";
        }

        private static string CreateTableSql(EntitySet table)
        {
            var keys = table.ElementType.KeyProperties;
            // A single integer identity key becomes SQLite's rowid, so it numbers itself.
            bool rowId = keys.Count == 1 && keys[0].StoreGeneratedPattern == StoreGeneratedPattern.Identity;
            var columns = table.ElementType.Properties.Select(p => "[" + p.Name + "] "
                + (rowId && keys.Contains(p) ? "INTEGER PRIMARY KEY"
                    : p.TypeName + (p.MaxLength < int.MaxValue && !p.IsMaxLength ? "(" + p.MaxLength + ")" : "") + (p.Nullable ? "" : " NOT NULL")));
            if (!rowId)
            {
                columns = columns.Concat(new[] { "PRIMARY KEY (" + string.Join(", ", keys.Select(k => "[" + k.Name + "]")) + ")" });
            }
            return "CREATE TABLE " + TableName(table) + " (" + string.Join(", ", columns) + ")";
        }
    }
}
