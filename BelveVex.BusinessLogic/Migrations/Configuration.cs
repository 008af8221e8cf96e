/*
 * Migration settings for EntityFContext: with automatic migrations off, the schema changes only
 * through explicit migration classes.
 */
using System.Data.Entity.Migrations;

namespace BelveVex.BusinessLogic.Migrations
{
    public sealed class Configuration : DbMigrationsConfiguration<EntityFContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
        }
    }
}
