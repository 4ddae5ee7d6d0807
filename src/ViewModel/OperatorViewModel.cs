using Microsoft.EntityFrameworkCore;
using SidusisCoverage.Client;
using SidusisCoverage.Database;
using SidusisCoverage.Model.REST.Json;
using SidusisCoverage.Model.SQL;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;

namespace SidusisCoverage.ViewModel
{
    /// <summary>
    /// Screen View/OperatorView: representatives of the operator, stored locally and sent to the
    /// SIDUSIS server. A representative with ONLINEID 0 is only local.
    /// </summary>
    public class OperatorViewModel : NotifyModel
    {
        private ObservableCollection<OPERATOR> operatorList = new ObservableCollection<OPERATOR>();
        private OPERATOR operatorDefault;
        private bool isEdit;

        public CONFIG Configuration { get; set; }
        public ObservableCollection<OPERATOR> OperatorList { get => operatorList; set => Set(ref operatorList, value); }
        public OPERATOR OperatorDefault { get => operatorDefault; set => Set(ref operatorDefault, value); }
        public bool IsEdit { get => isEdit; set => Set(ref isEdit, value); }

        public ObservableCollection<OPERATOR> OperatorItemsRead()
        {
            using (var context = new SidusisCoverageContext())
                return new ObservableCollection<OPERATOR>(context.OPERATOR.AsNoTracking().OrderBy(o => o.IDENTYFIKATOR));
        }

        public void OperatorSelection(object item)
        {
            OperatorDefault = item as OPERATOR;
        }

        /// <summary>
        /// Checks the attributes of the operator: identifier, and e-mail or phone.
        /// </summary>
        public static bool ValidateOperatorModel(OPERATOR item, out string errors)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(item, new ValidationContext(item), results, true);
            errors = string.Join("\r\n", results.Select(o => o.ErrorMessage));
            return results.Count == 0;
        }

        /// <summary>
        /// Stores OperatorDefault; a default operator takes the flag from any other.
        /// </summary>
        public Task OperatorSave()
        {
            if (OperatorDefault.ISDEFAULT)
                using (var context = new SidusisCoverageContext())
                    context.OPERATOR.Where(o => o.ISDEFAULT && o.IDENTYFIKATOR != OperatorDefault.IDENTYFIKATOR)
                        .ExecuteUpdate(o => o.SetProperty(p => p.ISDEFAULT, false));
            SqliteQuery.RepresentativeInsert(OperatorDefault);
            OperatorList = OperatorItemsRead();
            IsEdit = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Deletes the representative on the server, when it is there, and then locally.
        /// </summary>
        public async Task OperatorDelete()
        {
            if (OperatorDefault.ONLINEID != 0)
                await RestClient.RepresentativeDelete(OperatorDefault.ONLINEID);
            using (var context = new SidusisCoverageContext())
                context.OPERATOR.Where(o => o.IDENTYFIKATOR == OperatorDefault.IDENTYFIKATOR).ExecuteDelete();
            OperatorList = OperatorItemsRead();
            OperatorDefault = null;
        }

        /// <summary>
        /// Stores the server's representatives that are not stored yet.
        /// </summary>
        public async Task RepresentativesGetAsync()
        {
            var result = await RestClient.Representatives();
            foreach (var item in result.results)
                SqliteQuery.RepresentativeInsertFromFile(item);
            OperatorList = OperatorItemsRead();
        }

        /// <summary>
        /// Sends the rows not yet on the server, then stores what the server answered, with its id.
        /// </summary>
        public async Task RepresentativeSendApi(List<OPERATOR> records)
        {
            foreach (var item in records.Where(o => o.ONLINEID == 0))
            {
                var answer = await RestClient.RepresentativeAdd(RepresentativeJson.Convert(item));
                answer.ISDEFAULT = item.ISDEFAULT;
                SqliteQuery.RepresentativeInsert(answer);
            }
            OperatorList = OperatorItemsRead();
        }
    }
}
