using Microsoft.EntityFrameworkCore;
using SidusisCoverage.Model.SQL;
using System.Configuration;

namespace SidusisCoverage.Database
{
  public class SidusisCoverageContext : DbContext
  {
    /// <summary>
    /// The database file name is fixed; only its folder comes from the DatabaseFolder app setting.
    /// </summary>
    string destination = ConfigurationManager.AppSettings["DatabaseFolder"] + "\\SidusisCoverage2.db3";

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
      // Runs for every context instance, so each one opens the same SQLite file.
      optionsBuilder.UseSqlite($"Data Source={destination}");
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
      // Only ADDRESS_DIFFERENCE gets its key and table name set here; the other entities rely on
      // EF Core conventions or attributes.
      modelBuilder.Entity<ADDRESS_DIFFERENCE>(entity =>
      {
        entity.HasKey(e => e.ID);
        entity.ToTable("ADDRESS_DIFFERENCE");
      });
    }

    public DbSet<ADDRESS_REFERENCE> ADDRESS_REFERENCE { get; set; }
    public DbSet<ADDRESS_SIDUSIS> ADDRESS_SIDUSIS { get; set; }
    public virtual DbSet<COVERAGE_TYPE> COVERAGE_TYPE { get; set; }
    public virtual DbSet<MEDIUM_TRANSMISYJNE> MEDIUM_TRANSMISYJNE { get; set; }
    public virtual DbSet<CAPACITY> CAPACITY { get; set; }
    public virtual DbSet<SERVICE> SERVICE { get; set; }
    public virtual DbSet<OPERATOR> OPERATOR { get; set; }
    public virtual DbSet<TECHNOLOGY_FIBER> TECHNOLOGY_FIBER { get; set; }
    public virtual DbSet<TECHNOLOGY_CABLE> TECHNOLOGY_CABLE { get; set; }
    public virtual DbSet<TECHNOLOGY_RADIO> TECHNOLOGY_RADIO { get; set; }
    public virtual DbSet<WHOLESALE> WHOLESALE { get; set; }
    public DbSet<TERYT_VOIVODESHIP> TERYT_VOIVODESHIP { get; set; }
    public DbSet<TERYT_COUNTY> TERYT_COUNTY { get; set; }
    public DbSet<TERYT_MUNICIPALITY> TERYT_MUNICIPALITY { get; set; }
    public DbSet<TERYT_CITY> TERYT_CITY { get; set; }
    public DbSet<TERYT_STREET> TERYT_STREET { get; set; }
    public DbSet<CONFIG> CONFIG { get; set; }
    public virtual DbSet<ADDRESS_DIFFERENCE> ADDRESS_DIFFERENCE { get; set; }
  }
}
