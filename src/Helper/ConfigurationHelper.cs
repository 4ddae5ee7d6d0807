/*
 * Reads and saves the single configuration row, each call opening its own database context;
 * reading returns the first CONFIG row, or null when the table is empty.
 */
using Microsoft.EntityFrameworkCore;
using SidusisCoverage.Database;
using SidusisCoverage.Model.SQL;
using System.Linq;

namespace SidusisCoverage.Helper
{
    public class ConfigurationHelper
    {
        internal static CONFIG ConfigurationRead()
        {
            using (var context = new SidusisCoverageContext())
            {
                return context.CONFIG.FirstOrDefault();
            }
        }

        internal static void ConfigurationSave(CONFIG configuration)
        {
            using (var context = new SidusisCoverageContext())
            {
                // Marking the detached object Modified makes the save update every mapped column
                // of that row, not only the changed ones.
                context.Entry(configuration).State = EntityState.Modified;
                context.SaveChanges();
            }
        }
    }
}
