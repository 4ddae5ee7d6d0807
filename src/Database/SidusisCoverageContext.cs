using Microsoft.EntityFrameworkCore;
using SidusisCoverage.Model.SQL;
using SidusisCoverage.Enums;
using System.Configuration;
using System.IO;
using System.Linq;

namespace SidusisCoverage.Database
{
  public class SidusisCoverageContext : DbContext
  {
    /// <summary>
    /// SidusisCoverage2.db3 in the folder of the DatabaseFolder app setting, unless the (string file)
    /// constructor names another file.
    /// </summary>
    string destination = ConfigurationManager.AppSettings["DatabaseFolder"] + "\\SidusisCoverage2.db3";

    public SidusisCoverageContext()
    {
      Create();
    }

    /// <summary>
    /// Opens another SQLite file (the main window's database) with the same schema.
    /// </summary>
    public SidusisCoverageContext(string file)
    {
      destination = file;
      Create();
    }

    /// <summary>
    /// On first use the folder, the file and its tables are created.
    /// </summary>
    private void Create()
    {
      string folder = Path.GetDirectoryName(destination);
      if (!string.IsNullOrEmpty(folder))
        Directory.CreateDirectory(folder);
      Database.EnsureCreated();
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
      // Runs for every context instance, and opens the SQLite file that instance was given.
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

      // A street's CODE may stand in other cities, but once in each (INSERT OR IGNORE relies on it).
      modelBuilder.Entity<TERYT_STREET>().HasIndex(e => new { e.CODE, e.CITY_CODE }).IsUnique();

      // Flags that the INSERTs in SqliteQuery leave out are stored as false.
      foreach (var property in modelBuilder.Model.GetEntityTypes().SelectMany(o => o.GetProperties()).Where(o => o.ClrType == typeof(bool)))
        property.SetDefaultValue(false);

      // The configuration row and the dictionaries of the SIDUSIS parameters.
      modelBuilder.Entity<CONFIG>().HasData(new CONFIG { ID = 1 });
      modelBuilder.Entity<COVERAGE_TYPE>().HasData(
        new COVERAGE_TYPE { ID = 1, NAME = "rzeczywisty", ISDEFAULT = true },
        new COVERAGE_TYPE { ID = 2, NAME = "teoretyczny", IS_DEFAULT_A = true });
      modelBuilder.Entity<MEDIUM_TRANSMISYJNE>().HasData(
        new MEDIUM_TRANSMISYJNE { ID = 1, NAME = "światłowodowe", TYPE = TECHNOLOGY_TYPE.FIBER, ISDEFAULT = true },
        new MEDIUM_TRANSMISYJNE { ID = 2, NAME = "kablowe współosiowe miedziane", TYPE = TECHNOLOGY_TYPE.CABLE },
        new MEDIUM_TRANSMISYJNE { ID = 3, NAME = "radiowe", TYPE = TECHNOLOGY_TYPE.RADIO });
      modelBuilder.Entity<TECHNOLOGY_FIBER>().HasData(
        new TECHNOLOGY_FIBER { ID = 1, NAME = "FTTH", ISDEFAULT = true }, new TECHNOLOGY_FIBER { ID = 2, NAME = "FTTB" });
      modelBuilder.Entity<TECHNOLOGY_CABLE>().HasData(
        new TECHNOLOGY_CABLE { ID = 1, NAME = "DOCSIS 3.0" }, new TECHNOLOGY_CABLE { ID = 2, NAME = "DOCSIS 3.1" });
      modelBuilder.Entity<TECHNOLOGY_RADIO>().HasData(
        new TECHNOLOGY_RADIO { ID = 1, NAME = "LTE" }, new TECHNOLOGY_RADIO { ID = 2, NAME = "WiFi" });
      modelBuilder.Entity<CAPACITY>().HasData(
        new CAPACITY { ID = 1, NAME = 1000, TYPE = TECHNOLOGY_TYPE.FIBER, ISDEFAULT_D = true },
        new CAPACITY { ID = 2, NAME = 300, TYPE = TECHNOLOGY_TYPE.FIBER, ISDEFAULT_U = true },
        new CAPACITY { ID = 3, NAME = 100, TYPE = TECHNOLOGY_TYPE.FIBER },
        new CAPACITY { ID = 4, NAME = 1000, TYPE = TECHNOLOGY_TYPE.CABLE },
        new CAPACITY { ID = 5, NAME = 500, TYPE = TECHNOLOGY_TYPE.CABLE },
        new CAPACITY { ID = 6, NAME = 50, TYPE = TECHNOLOGY_TYPE.CABLE },
        new CAPACITY { ID = 7, NAME = 100, TYPE = TECHNOLOGY_TYPE.RADIO },
        new CAPACITY { ID = 8, NAME = 30, TYPE = TECHNOLOGY_TYPE.RADIO },
        new CAPACITY { ID = 9, NAME = 10, TYPE = TECHNOLOGY_TYPE.RADIO });
      modelBuilder.Entity<WHOLESALE>().HasData(
        new WHOLESALE { ID = 1, NAME = "TAK", VALUE = true, ISDEFAULT_R = true },
        new WHOLESALE { ID = 2, NAME = "NIE", ISDEFAULT_W = true });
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
