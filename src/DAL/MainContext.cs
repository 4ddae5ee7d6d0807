using Microsoft.EntityFrameworkCore;
using SidusisCoverage.Database;
using SidusisCoverage.SQL.MODEL;

namespace SidusisCoverage.DAL
{
    /// <summary>
    /// The main window's database (the file MainWindow names): the schema of the other screens
    /// plus the reference addresses and coverage points of the main window, and its operators.
    /// </summary>
    public class MainContext : SidusisCoverageContext
    {
        public MainContext(string file) : base(file)
        {
        }

        public DbSet<BAZA_ADRESOWA> BAZA_ADRESOWA { get; set; }
        public DbSet<ZASIEG_SIECI> ZASIEG_SIECI { get; set; }
        public DbSet<SQL.MODEL.OPERATOR> OPERATORS { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // The table of operators holds the main window's type here.
            modelBuilder.Ignore<Model.SQL.OPERATOR>();
            modelBuilder.Entity<SQL.MODEL.OPERATOR>().ToTable("DICT_OPERATOR");
            base.OnModelCreating(modelBuilder);
        }
    }
}
