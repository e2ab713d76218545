/*
 * Entity Framework Core context over a SQLite file that exposes six DbSet tables. Either
 * constructor stores a System.Data.SQLite connection and builds m_databaseFileName. That shorter
 * string holds only the data source and password, and OnConfiguring passes it to UseSqlite.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SQLite;
using System.Drawing;
using Microsoft.EntityFrameworkCore;
using static LanleVel.Specification.DataDefinitions;

namespace LanleVel.Specification
{
    public class DataContextConnection : DbContext
    {
        private SQLiteConnection theconnection;

        private string m_databaseFileName;

        public DataContextConnection(SQLiteConnection connection)
        {
            this.theconnection = connection;
            // Only DataSource and Password are copied from the given string, so "Data
            // Source=a.db;Version=3;Password=x" becomes "Data Source=a.db;Password=x;". A null
            // connection throws here.
            var source = new SQLiteConnectionStringBuilder(connection.ConnectionString);
            this.m_databaseFileName = "Data Source=" + source.DataSource + ";Password=" + source.Password + ";";
        }

        public DbSet<ProjectInformation> ProjectData { get; set; }
        public DbSet<ItemData> Items { get; set; }
        public DbSet<DiscountData> Discounts { get; set; }
        public DbSet<OptionData> PartOptions { get; set; }
        public DbSet<AttributeData> AttibuteData { get; set; }
        public DbSet<SwatchData> SwatchData { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite(m_databaseFileName);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Stops Entity Framework from treating System.Drawing.Image as an entity type when a
            // mapped class exposes one.
            modelBuilder.Ignore<System.Drawing.Image>();
        }

        public DataContextConnection(string fullDatabaseName)
        {
            string databaseConnString = "Data Source=" + fullDatabaseName + ";Version=3;Compress=True;Password=DATABASE_PASSWORD_PLACEHOLDER;";
            this.theconnection = new SQLiteConnection(databaseConnString, true);
            this.m_databaseFileName = "Data Source=" + fullDatabaseName + ";Password=DATABASE_PASSWORD_PLACEHOLDER;";
        }
    }
}
