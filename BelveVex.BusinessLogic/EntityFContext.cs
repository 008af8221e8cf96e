/*
 * EF6 context over the Category, Product and Customer tables. Its static constructor registers an
 * initializer, so the first use of the context migrates the database to the latest migration known
 * to Configuration.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using BelveVex.BusinessLogic.Entities;
using BelveVex.BusinessLogic.Migrations;

namespace BelveVex.BusinessLogic
{
    public class EntityFContext : DbContext
    {
        static EntityFContext()
        {
            // A static constructor runs once per process, before the first instance exists, so any
            // context opened afterwards first applies pending migrations.
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<EntityFContext, Configuration>());
        }

        public DbSet<Category> Categories { get; set; }
        public DbSet<Product> Products { get; set; }
        public DbSet<Customer> Customers { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The model must stay the one that the First migration's snapshot records
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            modelBuilder.Conventions.Remove<ForeignKeyIndexConvention>();
        }
    }
}
