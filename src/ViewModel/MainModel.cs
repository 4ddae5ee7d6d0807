using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using SidusisCoverage.DAL;
using SidusisCoverage.Model;
using SidusisCoverage.SQL.MODEL;
using SidusisCoverage.Utils;
using SidusisCoverage.Utils.MapCsv;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SidusisCoverage.ViewModel
{
    /// <summary>
    /// Data of the main window: reference addresses, coverage points and the reference addresses
    /// that no point covers, under the filters of commune, city and street; kept in DatabaseFile.
    /// </summary>
    public class MainModel : ConfigurationModel
    {
        /// <summary>
        /// The one CSV configuration of the reference and coverage files, read and written.
        /// </summary>
        private static readonly CsvConfiguration csvConfiguration = new CsvConfiguration(CultureInfo.InvariantCulture);

        private ObservableCollection<BAZA_ADRESOWA> bazaAdresowaList = new ObservableCollection<BAZA_ADRESOWA>();
        private ObservableCollection<ZASIEG_SIECI> networkCoverageList = new ObservableCollection<ZASIEG_SIECI>();
        private ObservableCollection<BAZA_ADRESOWA> notNetworkCoverageList = new ObservableCollection<BAZA_ADRESOWA>();
        private ObservableCollection<CommunePartial> communePartialList = new ObservableCollection<CommunePartial>();
        private List<string> communeList = new List<string>();
        private List<string> cityList = new List<string>();
        private List<string> streetList = new List<string>();
        private string communeSelected;
        private string citySelected;
        private string streetSelected;
        private bool addressReferenceIsHidden;
        private bool sidusisAddressIsNew;
        private string licenseDate;
        private bool isDemo;

        public ObservableCollection<BAZA_ADRESOWA> BazaAdresowaList { get => bazaAdresowaList; set => Set(ref bazaAdresowaList, value); }
        public ObservableCollection<ZASIEG_SIECI> NetworkCoverageList { get => networkCoverageList; set => Set(ref networkCoverageList, value); }
        public ObservableCollection<BAZA_ADRESOWA> NotNetworkCoverageList { get => notNetworkCoverageList; set => Set(ref notNetworkCoverageList, value); }
        public ObservableCollection<CommunePartial> CommunePartialList { get => communePartialList; set => Set(ref communePartialList, value); }
        public ObservableCollection<MapMarker> MarkersForMap { get; } = new ObservableCollection<MapMarker>();
        public List<string> CommuneList { get => communeList; set => Set(ref communeList, value); }
        public List<string> CityList { get => cityList; set => Set(ref cityList, value); }
        public List<string> StreetList { get => streetList; set => Set(ref streetList, value); }
        /// <summary>The chosen commune; a change clears the city and the street chosen under it.</summary>
        public string CommuneSelected { get => communeSelected; set { if (value == communeSelected) return; Set(ref communeSelected, value); CitySelected = null; } }
        /// <summary>The chosen city; a change clears the street chosen under it.</summary>
        public string CitySelected { get => citySelected; set { if (value == citySelected) return; Set(ref citySelected, value); StreetSelected = null; } }
        public string StreetSelected { get => streetSelected; set => Set(ref streetSelected, value); }
        /// <summary>"Tylko ukryte": the reference list shows only hidden addresses.</summary>
        public bool AddressReferenceIsHidden { get => addressReferenceIsHidden; set => Set(ref addressReferenceIsHidden, value); }
        /// <summary>"Tylko nowe": the coverage list shows only points added since the last export.</summary>
        public bool SidusisAddressIsNew { get => sidusisAddressIsNew; set => Set(ref sidusisAddressIsNew, value); }
        public string LicenseDate { get => licenseDate; set => Set(ref licenseDate, value); }
        public bool IS_DEMO { get => isDemo; set => Set(ref isDemo, value); }

        private MainContext NewMainContext() => new MainContext(DatabaseFile);

        #region reference addresses
        private static List<T> CsvRead<T, TMap>(string filename) where TMap : ClassMap<T>
        {
            using (var reader = new StreamReader(filename))
            using (var csv = new CsvReader(reader, csvConfiguration))
            {
                csv.Context.RegisterClassMap<TMap>();
                return csv.GetRecords<T>().ToList();
            }
        }

        /// <summary>
        /// Writes the records and returns how many were written.
        /// </summary>
        private static int CsvWrite<T, TMap>(string filename, IEnumerable<T> records) where TMap : ClassMap<T>
        {
            var list = records.ToList();
            using (var writer = new StreamWriter(filename))
            using (var csv = new CsvWriter(writer, csvConfiguration))
            {
                csv.Context.RegisterClassMap<TMap>();
                csv.WriteRecords(list);
            }
            return list.Count;
        }

        private int Insert<T>(IEnumerable<T> records) where T : class
        {
            using (var context = NewMainContext())
            {
                context.ChangeTracker.AutoDetectChangesEnabled = false;
                context.AddRange(records);
                return context.SaveChanges();
            }
        }

        public void AddressReferenceRemove()
        {
            using (var context = NewMainContext())
                context.BAZA_ADRESOWA.ExecuteDelete();
        }

        /// <summary>
        /// Stores every row of the reference file (the format AddressReferenceSave writes).
        /// </summary>
        public int AddressReferenceImport(string filename) =>
            Insert(CsvRead<BAZA_ADRESOWA, AddressReferenceWriteMap>(filename));

        /// <summary>
        /// The communes of the reference file, none ticked yet.
        /// </summary>
        public void CommuneSelectedList(string filename)
        {
            CommunePartialList = new ObservableCollection<CommunePartial>(CsvRead<BAZA_ADRESOWA, AddressReferenceWriteMap>(filename)
                .Select(o => o.GMINA).Distinct().OrderBy(o => o).Select(o => new CommunePartial { NAME = o }));
        }

        /// <summary>
        /// Stores the rows of the reference file that lie in the named communes.
        /// </summary>
        public int AddressReferencePartialImport(string filename, List<string> communes) =>
            Insert(CsvRead<BAZA_ADRESOWA, AddressReferenceWriteMap>(filename).Where(o => communes.Contains(o.GMINA)));

        /// <summary>
        /// Writes the addresses under the current filters, hidden ones left out; returns how many.
        /// </summary>
        public int AddressReferenceSave(string filename)
        {
            using (var context = NewMainContext())
                return CsvWrite<BAZA_ADRESOWA, AddressReferenceWriteMap>(filename, Filtered(context.BAZA_ADRESOWA).Where(o => !o.ISHIDDEN));
        }

        private int Hide(IEnumerable<BAZA_ADRESOWA> items, bool hidden)
        {
            var ids = items.Select(o => o.ID).ToList();
            using (var context = NewMainContext())
                return context.BAZA_ADRESOWA.Where(o => ids.Contains(o.ID)).ExecuteUpdate(o => o.SetProperty(p => p.ISHIDDEN, hidden));
        }

        public int AddressReferenceHiddenRestore(List<BAZA_ADRESOWA> items) => Hide(items, false);

        /// <summary>
        /// Hides the addresses, so they leave the differences, and takes them off the list of them.
        /// </summary>
        public int DifferenceItemsDelete(List<BAZA_ADRESOWA> items)
        {
            int count = Hide(items, true);
            var ids = items.Select(o => o.ID).ToHashSet();
            NotNetworkCoverageList = new ObservableCollection<BAZA_ADRESOWA>(NotNetworkCoverageList.Where(o => !ids.Contains(o.ID)));
            return count;
        }
        #endregion

        #region coverage points
        public void SidusisAddressDelete()
        {
            using (var context = NewMainContext())
                context.ZASIEG_SIECI.ExecuteDelete();
        }

        /// <summary>
        /// Stores every point of the coverage file, read by position after its header line; the
        /// commune's name comes from the reference addresses of the same TERC code.
        /// </summary>
        public void SidusisAddressImport(string filename)
        {
            var records = CsvRead<ZASIEG_SIECI, AddressSidusisReadMap>(filename);
            using (var context = NewMainContext())
            {
                var communes = context.BAZA_ADRESOWA.Select(o => new { o.KOD_GMINY, o.GMINA }).Distinct().AsEnumerable()
                    .GroupBy(o => Code(o.KOD_GMINY)).ToDictionary(o => o.Key, o => o.First().GMINA);
                foreach (var record in records)
                    record.GMINA = communes.GetValueOrDefault(Code(record.KOD_GMINY));
            }
            Insert(records);
            RefreshData(DATA_TYPE.SIDUSIS);
        }

        private int Store(List<ZASIEG_SIECI> items)
        {
            using (var context = NewMainContext())
            {
                context.UpdateRange(items);
                return context.SaveChanges();
            }
        }

        public int SidusisAddressUpdate(List<ZASIEG_SIECI> items) => Store(items);

        public int SidusisAddressDeleteItems(List<ZASIEG_SIECI> items)
        {
            using (var context = NewMainContext())
            {
                context.RemoveRange(items);
                return context.SaveChanges();
            }
        }

        /// <summary>
        /// Writes the points under the current filters in the coverage format; returns how many.
        /// </summary>
        public int SidusisAddressSave(string filename)
        {
            using (var context = NewMainContext())
                return CsvWrite<ZASIEG_SIECI, AddressSidusisWriteMap>(filename, SidusisFiltered(context));
        }

        /// <summary>
        /// Clears the new-point mark of the points written to the file.
        /// </summary>
        public void SidusisAddressUpdateNew(string filename)
        {
            var written = CsvRead<ZASIEG_SIECI, AddressSidusisReadMap>(filename).Select(o => o.IDENTYFIKATOR).ToList();
            using (var context = NewMainContext())
                context.ZASIEG_SIECI.Where(o => o.IS_NEW && written.Contains(o.IDENTYFIKATOR))
                    .ExecuteUpdate(o => o.SetProperty(p => p.IS_NEW, false));
        }
        #endregion

        #region differences
        /// <summary>
        /// The place an address names by its codes: city, street and house number. A point covers
        /// an address when both give the same key.
        /// </summary>
        private static string AddressKey(ADDRESS_POINT address) =>
            $"{Code(address.KOD_MIEJSCOWOSC)}|{Code(address.KOD_ULICA)}|{address.NR_DOMU?.Replace(" ", string.Empty).ToUpperInvariant()}";

        /// <summary>
        /// A TERYT code without the leading zeros that some files drop.
        /// </summary>
        private static string Code(string code) => code?.Trim().TrimStart('0') ?? string.Empty;

        private List<BAZA_ADRESOWA> NotCovered(MainContext context)
        {
            var covered = context.ZASIEG_SIECI.AsNoTracking().AsEnumerable().Select(AddressKey).ToHashSet();
            return Filtered(context.BAZA_ADRESOWA).Where(o => !o.ISHIDDEN).AsEnumerable().Where(o => !covered.Contains(AddressKey(o))).ToList();
        }

        public void DifferenceSave(string filename) =>
            CsvWrite<BAZA_ADRESOWA, AddressReferenceWriteMap>(filename, NotNetworkCoverageList);

        /// <summary>
        /// Writes the points under the current filters that no reference address matches.
        /// </summary>
        public void DifferenceInSidusisNotReferenceSave(string filename)
        {
            using (var context = NewMainContext())
            {
                var referenced = context.BAZA_ADRESOWA.AsNoTracking().AsEnumerable().Select(AddressKey).ToHashSet();
                CsvWrite<ZASIEG_SIECI, AddressSidusisWriteMap>(filename, SidusisFiltered(context).AsEnumerable().Where(o => !referenced.Contains(AddressKey(o))));
            }
        }

        public void DifferenceItemsAdd(ZASIEG_SIECI item) => Insert(new[] { item });

        public void ConfigurationLastIdentityUpdate(int last)
        {
            using (var context = NewMainContext())
                context.CONFIG.Where(o => o.ID == Configura.ID).ExecuteUpdate(o => o.SetProperty(p => p.IDENTYFIKATOR_LAST, last));
        }
        #endregion

        #region filters and lists
        private IQueryable<T> Filtered<T>(IQueryable<T> query) where T : ADDRESS_POINT
        {
            query = query.AsNoTracking();
            if (!string.IsNullOrEmpty(CommuneSelected)) query = query.Where(o => o.GMINA == CommuneSelected);
            if (!string.IsNullOrEmpty(CitySelected)) query = query.Where(o => o.MIEJSCOWOSC == CitySelected);
            if (!string.IsNullOrEmpty(StreetSelected)) query = query.Where(o => o.ULICA == StreetSelected);
            return query;
        }

        private IQueryable<ZASIEG_SIECI> SidusisFiltered(MainContext context) =>
            Filtered(context.ZASIEG_SIECI).Where(o => !SidusisAddressIsNew || o.IS_NEW);

        /// <summary>
        /// Reads the list that the type names again, under the current filters and toggles;
        /// ALL and ADDRESS_AND_SIDUSIS read the lists their names say.
        /// </summary>
        public void RefreshData(DATA_TYPE type)
        {
            using (var context = NewMainContext())
            {
                if (type == DATA_TYPE.ADDRESS || type == DATA_TYPE.ADDRESS_AND_SIDUSIS || type == DATA_TYPE.ALL)
                    BazaAdresowaList = new ObservableCollection<BAZA_ADRESOWA>(Filtered(context.BAZA_ADRESOWA).Where(o => !AddressReferenceIsHidden || o.ISHIDDEN));
                if (type == DATA_TYPE.SIDUSIS || type == DATA_TYPE.ADDRESS_AND_SIDUSIS || type == DATA_TYPE.ALL)
                    NetworkCoverageList = new ObservableCollection<ZASIEG_SIECI>(SidusisFiltered(context));
                if (type == DATA_TYPE.DIFFERENCE || type == DATA_TYPE.ALL)
                    NotNetworkCoverageList = new ObservableCollection<BAZA_ADRESOWA>(NotCovered(context));
                FilterListsRead(context);
            }
        }

        /// <summary>
        /// The communes in the data, the cities of the chosen commune, the streets of the chosen city.
        /// </summary>
        private void FilterListsRead(MainContext context)
        {
            var places = context.BAZA_ADRESOWA.Select(o => new { o.GMINA, o.MIEJSCOWOSC, o.ULICA })
                .Union(context.ZASIEG_SIECI.Select(o => new { o.GMINA, o.MIEJSCOWOSC, o.ULICA })).ToList();
            CommuneList = places.Select(o => o.GMINA).Where(o => !string.IsNullOrEmpty(o)).Distinct().OrderBy(o => o).ToList();
            CityList = places.Where(o => o.GMINA == CommuneSelected).Select(o => o.MIEJSCOWOSC).Where(o => !string.IsNullOrEmpty(o)).Distinct().OrderBy(o => o).ToList();
            StreetList = places.Where(o => o.GMINA == CommuneSelected && o.MIEJSCOWOSC == CitySelected).Select(o => o.ULICA)
                .Where(o => !string.IsNullOrEmpty(o)).Distinct().OrderBy(o => o).ToList();
        }

        public void FilterApprove() => RefreshData(DATA_TYPE.ALL);

        public void DeleteFilter()
        {
            CommuneSelected = CitySelected = StreetSelected = null;
            RefreshData(DATA_TYPE.ALL);
        }

        public string CurrentFilterProperties() =>
            $"GMINA:\t{CommuneSelected}\r\nMIEJS.:\t{CitySelected}\r\nULICA:\t{StreetSelected}";

        /// <summary>
        /// The condition of the chosen commune, city and street, with parameters in place of the
        /// values, and a message naming them.
        /// </summary>
        public string AddressReferenceDeleteConditionCreate(out string message)
        {
            var parts = new List<string>();
            if (!string.IsNullOrEmpty(CommuneSelected)) parts.Add("GMINA = @gmina");
            if (!string.IsNullOrEmpty(CitySelected)) parts.Add("MIEJSCOWOSC = @miejscowosc");
            if (!string.IsNullOrEmpty(StreetSelected)) parts.Add("ULICA = @ulica");
            message = $"GMINA: {CommuneSelected}\r\nMIEJSCOWOŚĆ: {CitySelected}\r\nULICA: {StreetSelected}";
            return string.Join(" AND ", parts);
        }

        /// <summary>
        /// Deletes the reference addresses that meet the condition, the chosen values passed as
        /// its parameters.
        /// </summary>
        public int FilterDataRemoveFromDatabase(string condition)
        {
            if (string.IsNullOrEmpty(condition)) return 0;
            var parameters = new[] { new SqliteParameter("@gmina", CommuneSelected), new SqliteParameter("@miejscowosc", CitySelected),
                new SqliteParameter("@ulica", StreetSelected) }.Where(o => condition.Contains(o.ParameterName));
            using (var context = NewMainContext())
#pragma warning disable EF1003 // the condition holds column names and parameter names only
                return context.Database.ExecuteSqlRaw("DELETE FROM BAZA_ADRESOWA WHERE " + condition, parameters);
#pragma warning restore EF1003
        }
        #endregion
    }
}
