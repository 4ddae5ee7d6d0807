/*
 * Backs the main window's configuration screen against the database file named in DatabaseFile.
 * ConfigurationRead fills Configura, then the inherited dictionaries and the operator list, and
 * every later read or write opens a fresh MainContext on the same file. OperatorDefault is both
 * the default operator found on reading and the operator being edited, saved or removed, so it
 * must be set before OperatorSave or OperatorDelete.
 */
using Microsoft.EntityFrameworkCore;
using SidusisCoverage.DAL;
using SidusisCoverage.Database;
using SidusisCoverage.Model.SQL;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace SidusisCoverage.ViewModel
{
    /// <summary>
    /// Configuration window of the main window: the configuration row, the operators and the
    /// dictionary defaults of the main window's database (DatabaseFile).
    /// </summary>
    public class ConfigurationModel : SidusisDictionaryModel
    {
        private CONFIG configura;
        private ObservableCollection<SQL.MODEL.OPERATOR> @operator;
        private SQL.MODEL.OPERATOR operatorDefault;

        public string DatabaseFile { get; set; }
        public CONFIG Configura { get => configura; set => Set(ref configura, value); }
        public ObservableCollection<SQL.MODEL.OPERATOR> Operator { get => @operator; set => Set(ref @operator, value); }
        public SQL.MODEL.OPERATOR OperatorDefault { get => operatorDefault; set => Set(ref operatorDefault, value); }

        /// <summary>
        /// Whatever the base class opens through this factory reads the same file as the rest of
        /// this screen.
        /// </summary>
        protected override SidusisCoverageContext NewContext() => new MainContext(DatabaseFile);

        /// <summary>
        /// Reads the configuration row, then the dictionaries and the operators.
        /// </summary>
        public void ConfigurationRead()
        {
            using (var context = new MainContext(DatabaseFile))
                Configura = context.CONFIG.AsNoTracking().First();
            SidusisDictionaryLoad();
        }

        public override void SidusisDictionaryLoad()
        {
            base.SidusisDictionaryLoad();
            Operator = OperatorItemsRead();
        }

        public void ConfigurationSave()
        {
            using (var context = new MainContext(DatabaseFile))
            {
                // Update on a detached row marks every column modified, so the whole configuration
                // is written back by its ID.
                context.Update(Configura);
                context.SaveChanges();
            }
        }

        public static bool ValidateModel(CONFIG configuration, out string errors) =>
            ConfigurationViewModel.ValidateModel(configuration, out errors);

        /// <summary>
        /// OPERATOR here is the Model.SQL type; the main window's operators derive from it and pass
        /// the same checks.
        /// </summary>
        public static bool ValidateOperatorModel(OPERATOR item, out string errors) =>
            OperatorViewModel.ValidateOperatorModel(item, out errors);

        /// <summary>
        /// The stored operators; the default one becomes OperatorDefault.
        /// </summary>
        public ObservableCollection<SQL.MODEL.OPERATOR> OperatorItemsRead()
        {
            using (var context = new MainContext(DatabaseFile))
            {
                var list = new ObservableCollection<SQL.MODEL.OPERATOR>(context.OPERATORS.AsNoTracking().OrderBy(o => o.IDENTYFIKATOR));
                OperatorDefault = list.FirstOrDefault(o => o.ISDEFAULT);
                return list;
            }
        }

        /// <summary>
        /// Stores OperatorDefault; a default operator takes the flag from any other.
        /// </summary>
        public Task OperatorSave()
        {
            using (var context = new MainContext(DatabaseFile))
            {
                // ExecuteUpdate runs at once, before SaveChanges: with A default and B being saved
                // as default, A loses the flag even if saving B then fails.
                if (OperatorDefault.ISDEFAULT)
                    context.OPERATORS.Where(o => o.ISDEFAULT && o.ID != OperatorDefault.ID)
                        .ExecuteUpdate(o => o.SetProperty(p => p.ISDEFAULT, false));
                // An operator whose ID is still 0 is inserted by Update and gets its key on
                // SaveChanges, which the next step reads.
                context.Update(OperatorDefault);
                context.SaveChanges();
            }
            int id = OperatorDefault.ID;
            Operator = OperatorItemsRead();
            // Reselecting from the new list makes OperatorDefault one of its items; First throws
            // if the saved row is not found.
            OperatorDefault = Operator.First(o => o.ID == id);
            return Task.CompletedTask;
        }

        public Task OperatorDelete()
        {
            using (var context = new MainContext(DatabaseFile))
            {
                context.Remove(OperatorDefault);
                context.SaveChanges();
            }
            // Re-reading also resets OperatorDefault to the stored default, or null when none
            // carries the flag.
            Operator = OperatorItemsRead();
            return Task.CompletedTask;
        }
    }
}
