/*
 * Lets the user walk the TERYT hierarchy of voivodeship, county, municipality, city and street and
 * store a chosen subset of it. Each level's list is built only from the ticked items of the level
 * above, either by one server call per ticked parent or by grouping the reference addresses
 * already stored, and every built item is ticked when its code is in the matching Selected list.
 * The Selected lists mirror the stored TERYT tables and are refilled by RefreshData after each
 * insert or delete; deletes run Cascade to remove stored children whose parent is gone, then
 * TicksRead rebuilds the visible lists.
 */
using CsvHelper;
using Microsoft.EntityFrameworkCore;
using SidusisCoverage.Client;
using SidusisCoverage.Database;
using SidusisCoverage.Enums;
using SidusisCoverage.Helper.Csv.Maps;
using SidusisCoverage.Model.SQL;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SidusisCoverage.ViewModel
{
    /// <summary>
    /// Screen View/DictionaryView: the TERYT dictionary, level by level, from the SIDUSIS server
    /// (CONFIG.API_IS_USE) or from the reference-address files. What is ticked is stored in the
    /// TERYT tables with its parent's code and shown under "Wybrane ...".
    /// </summary>
    public class DictionaryViewModel : NotifyModel
    {
        /// <summary>
        /// The voivodeships of TERYT, for the reference files, which name none.
        /// </summary>
        private static readonly string[] voivodeshipNames = { "DOLNOŚLĄSKIE", "KUJAWSKO-POMORSKIE", "LUBELSKIE", "LUBUSKIE",
            "ŁÓDZKIE", "MAŁOPOLSKIE", "MAZOWIECKIE", "OPOLSKIE", "PODKARPACKIE", "PODLASKIE", "POMORSKIE", "ŚLĄSKIE",
            "ŚWIĘTOKRZYSKIE", "WARMIŃSKO-MAZURSKIE", "WIELKOPOLSKIE", "ZACHODNIOPOMORSKIE" };

        /// <summary>
        /// The levels of the dictionary, from the top.
        /// </summary>
        private static readonly DATA_TYPE[] levels = { DATA_TYPE.TERYT, DATA_TYPE.COUNTY, DATA_TYPE.MUNICIPALITY, DATA_TYPE.CITY, DATA_TYPE.STREET };

        /// <summary>
        /// Candidates shown at each level; each is replaced by a new collection rather than edited,
        /// so bound views get a property change.
        /// </summary>
        private ObservableCollection<TERYT_VOIVODESHIP> voivodeships = new ObservableCollection<TERYT_VOIVODESHIP>();
        private ObservableCollection<TERYT_COUNTY> counties = new ObservableCollection<TERYT_COUNTY>();
        private ObservableCollection<TERYT_MUNICIPALITY> municipalities = new ObservableCollection<TERYT_MUNICIPALITY>();
        private ObservableCollection<TERYT_CITY> cities = new ObservableCollection<TERYT_CITY>();
        private ObservableCollection<TERYT_STREET> streets = new ObservableCollection<TERYT_STREET>();
        /// <summary>
        /// Copies of the stored selection, refilled from the database by RefreshData; the tick of
        /// every candidate is derived from these.
        /// </summary>
        private ObservableCollection<TERYT_VOIVODESHIP> selectedVoivodeships = new ObservableCollection<TERYT_VOIVODESHIP>();
        private ObservableCollection<TERYT_COUNTY> selectedCounties = new ObservableCollection<TERYT_COUNTY>();
        private ObservableCollection<TERYT_MUNICIPALITY> selectedMunicipalities = new ObservableCollection<TERYT_MUNICIPALITY>();
        private ObservableCollection<TERYT_CITY> selectedCities = new ObservableCollection<TERYT_CITY>();
        private ObservableCollection<TERYT_STREET> selectedStreets = new ObservableCollection<TERYT_STREET>();

        public ObservableCollection<TERYT_VOIVODESHIP> Voivodeships { get => voivodeships; set => Set(ref voivodeships, value); }
        public ObservableCollection<TERYT_COUNTY> Counties { get => counties; set => Set(ref counties, value); }
        public ObservableCollection<TERYT_MUNICIPALITY> Municipalities { get => municipalities; set => Set(ref municipalities, value); }
        public ObservableCollection<TERYT_CITY> Cities { get => cities; set => Set(ref cities, value); }
        public ObservableCollection<TERYT_STREET> Streets { get => streets; set => Set(ref streets, value); }
        public ObservableCollection<TERYT_VOIVODESHIP> SelectedVoivodeships { get => selectedVoivodeships; set => Set(ref selectedVoivodeships, value); }
        public ObservableCollection<TERYT_COUNTY> SelectedCounties { get => selectedCounties; set => Set(ref selectedCounties, value); }
        public ObservableCollection<TERYT_MUNICIPALITY> SelectedMunicipalities { get => selectedMunicipalities; set => Set(ref selectedMunicipalities, value); }
        public ObservableCollection<TERYT_CITY> SelectedCities { get => selectedCities; set => Set(ref selectedCities, value); }
        public ObservableCollection<TERYT_STREET> SelectedStreets { get => selectedStreets; set => Set(ref selectedStreets, value); }

        /// <summary>
        /// The voivodeships, ticked where a selection of them is stored.
        /// </summary>
        public async Task Load(CONFIG configuration)
        {
            // Without the server the codes come from the array position: index 0 gives CODE 2,
            // index 6 (MAZOWIECKIE) gives 14, index 15 gives 32, matching what Terc / 100000
            // yields for reference rows.
            var list = configuration.API_IS_USE ? (await RestClient.Voivodeships()).results
                : voivodeshipNames.Select((name, i) => new TERYT_VOIVODESHIP { CODE = 2 * (i + 1), NAME = name }).ToList();
            // The stored selection is read first so the ticks below reflect the database, not an
            // earlier state of the screen.
            RefreshData(DATA_TYPE.TERYT);
            foreach (var item in list)
                item.ISSELECTED = SelectedVoivodeships.Any(o => o.CODE == item.CODE);
            Voivodeships = new ObservableCollection<TERYT_VOIVODESHIP>(list);
        }

        #region from the server
        public async Task GetCounties()
        {
            var list = new List<TERYT_COUNTY>();
            // One awaited call per ticked voivodeship, one after another; a failing call throws
            // and leaves Counties as it was.
            foreach (var parent in Voivodeships.Where(o => o.ISSELECTED))
                foreach (var item in (await RestClient.Counties(parent.CODE)).results)
                    list.Add(County(item.CODE, item.NAME, parent));
            // Assigned only after every call has returned, so views see one complete new list.
            Counties = new ObservableCollection<TERYT_COUNTY>(list);
        }

        public async Task GetMunicipalities()
        {
            var list = new List<TERYT_MUNICIPALITY>();
            foreach (var parent in Counties.Where(o => o.ISSELECTED))
                foreach (var item in (await RestClient.Municipalities(parent.CODE)).results)
                    list.Add(Municipality(item.CODE, item.NAME, parent));
            Municipalities = new ObservableCollection<TERYT_MUNICIPALITY>(list);
        }

        public async Task GetCities()
        {
            var list = new List<TERYT_CITY>();
            foreach (var parent in Municipalities.Where(o => o.ISSELECTED))
                foreach (var item in (await RestClient.Cities(parent.CODE)).results)
                {
                    // Cities are built here rather than through a helper; the tick matches the
                    // city code alone.
                    item.MUNICIPALITY = parent;
                    item.MUNICIPALITY_CODE = parent.CODE;
                    item.ISSELECTED = SelectedCities.Any(o => o.CODE == item.CODE);
                    list.Add(item);
                }
            Cities = new ObservableCollection<TERYT_CITY>(list);
        }

        public async Task GetStreets()
        {
            var list = new List<TERYT_STREET>();
            // Streets are fetched only for ticked cities, and Street ticks an item only where both
            // code and city match a stored row.
            foreach (var parent in Cities.Where(o => o.ISSELECTED))
                foreach (var item in (await RestClient.Streets(parent.CODE)).results)
                    list.Add(Street(item.CODE, item.NAME, parent));
            Streets = new ObservableCollection<TERYT_STREET>(list);
        }

        /// <summary>
        /// Drops from the lists and the stored selection what lost its ticked parent; at the
        /// level named (TERYT for voivodeships) what is no longer ticked goes too.
        /// </summary>
        public Task RefreshDictionary(DATA_TYPE level)
        {
            // Voivodeship and county codes are simply the ticked ones; municipalities and cities
            // also need a ticked parent, so unticking county 201 drops its municipalities from the
            // code list and, through them, their cities.
            var voivodeships = Voivodeships.Where(o => o.ISSELECTED).Select(o => o.CODE).ToList();
            var counties = Counties.Where(o => o.ISSELECTED).Select(o => o.CODE).ToList();
            var municipalities = Municipalities.Where(o => o.ISSELECTED && counties.Contains(o.COUNTIES_CODE)).Select(o => o.CODE).ToList();
            var cities = Cities.Where(o => o.ISSELECTED && municipalities.Contains(o.MUNICIPALITY_CODE)).Select(o => o.CODE).ToList();
            using (var context = new SidusisCoverageContext())
            {
                // Only the named level is trimmed directly; rows under it go in Cascade once their
                // parent rows are gone.
                if (level == DATA_TYPE.TERYT)
                    context.TERYT_VOIVODESHIP.Where(o => !voivodeships.Contains(o.CODE)).ExecuteDelete();
                if (level == DATA_TYPE.COUNTY)
                    context.TERYT_COUNTY.Where(o => !counties.Contains(o.CODE)).ExecuteDelete();
                if (level == DATA_TYPE.MUNICIPALITY)
                    context.TERYT_MUNICIPALITY.Where(o => !municipalities.Contains(o.CODE)).ExecuteDelete();
                if (level == DATA_TYPE.CITY)
                    context.TERYT_CITY.Where(o => !cities.Contains(o.CODE)).ExecuteDelete();
            }
            // The Counties list itself is kept; only the lists below it lose items whose parent
            // code fell out of the lists above.
            Municipalities = new ObservableCollection<TERYT_MUNICIPALITY>(Municipalities.Where(o => counties.Contains(o.COUNTIES_CODE)));
            Cities = new ObservableCollection<TERYT_CITY>(Cities.Where(o => municipalities.Contains(o.MUNICIPALITY_CODE)));
            Streets = new ObservableCollection<TERYT_STREET>(Streets.Where(o => cities.Contains(o.CITY_CODE)));
            Cascade();
            return Task.CompletedTask;
        }
        #endregion

        #region from the reference files
        /// <summary>
        /// Stores the rows of the reference files in the folder that lie in the voivodeship.
        /// </summary>
        public Task ReferenceFileRead(TERYT_VOIVODESHIP voivodeship, string folder)
        {
            var rows = new List<ADDRESS_REFERENCE>();
            // Only the folder's own .csv files are read, and all matching rows are gathered in
            // memory before one bulk insert.
            foreach (var file in Directory.GetFiles(folder, "*.csv"))
                using (var reader = new StreamReader(file))
                using (var csv = new CsvReader(reader, CultureInfo.InvariantCulture))
                {
                    csv.Context.RegisterClassMap<AddressReferenceMap>();
                    // KOD_GMINY "1465011" parses to 1465011, and 1465011 / 100000 = 14, so the row
                    // is kept only when voivodeship.CODE is 14; a non-numeric code throws and
                    // stops the read.
                    rows.AddRange(csv.GetRecords<ADDRESS_REFERENCE>().Where(o => Terc(o) / 100000 == voivodeship.CODE));
                }
            SqliteQuery.ReferenceAddressInsertBulk(rows);
            return Task.CompletedTask;
        }

        /// <summary>
        /// TERC of the municipality, WWPPGGR: voivodeship, county, municipality and its kind.
        /// </summary>
        private static int Terc(ADDRESS_REFERENCE address) => int.Parse(address.KOD_GMINY);

        /// <summary>
        /// Each Get...File call reads the whole stored reference table again.
        /// </summary>
        private static List<ADDRESS_REFERENCE> References()
        {
            using (var context = new SidusisCoverageContext())
                return context.ADDRESS_REFERENCE.AsNoTracking().ToList();
        }

        public Task GetCountiesFile()
        {
            var rows = References();
            // County codes are TERC / 1000, so 1465011 gives 1465; the name is made from the code
            // padded to four digits, as "POWIAT 0201" for 201.
            Counties = new ObservableCollection<TERYT_COUNTY>(Voivodeships.Where(o => o.ISSELECTED).SelectMany(parent =>
                rows.Select(Terc).Where(o => o / 100000 == parent.CODE).Select(o => o / 1000).Distinct()
                    .Select(code => County(code, $"POWIAT {code:0000}", parent))));
            return Task.CompletedTask;
        }

        public Task GetMunicipalitiesFile()
        {
            var rows = References();
            // Municipalities are grouped by the full seven-digit TERC, so two codes differing only
            // in the last digit become two entries; each takes the GMINA of its group's first row.
            Municipalities = new ObservableCollection<TERYT_MUNICIPALITY>(Counties.Where(o => o.ISSELECTED).SelectMany(parent =>
                rows.Where(o => Terc(o) / 1000 == parent.CODE).GroupBy(Terc).Select(o => Municipality(o.Key, o.First().GMINA, parent))));
            return Task.CompletedTask;
        }

        public Task GetCitiesFile()
        {
            var rows = References();
            // Localities are grouped by KOD_MIEJSCOWOSC as a number within each ticked
            // municipality; HAS_STREETS and HAS_NO_STREETS are both true when some rows have a
            // street code and some do not.
            Cities = new ObservableCollection<TERYT_CITY>(Municipalities.Where(o => o.ISSELECTED).SelectMany(parent =>
                rows.Where(o => Terc(o) == parent.CODE).GroupBy(o => int.Parse(o.KOD_MIEJSCOWOSC)).Select(o => new TERYT_CITY
                {
                    CODE = o.Key, NAME = o.First().MIEJSCOWOSC, MUNICIPALITY = parent, MUNICIPALITY_CODE = parent.CODE,
                    HAS_STREETS = o.Any(a => !string.IsNullOrEmpty(a.KOD_ULICA)), HAS_NO_STREETS = o.Any(a => string.IsNullOrEmpty(a.KOD_ULICA)),
                    ISSELECTED = SelectedCities.Any(s => s.CODE == o.Key)
                })));
            return Task.CompletedTask;
        }

        public Task GetStreetsFile()
        {
            var rows = References();
            // Rows without a street code are skipped; grouping under each city keeps equal street
            // codes of different cities apart.
            Streets = new ObservableCollection<TERYT_STREET>(Cities.Where(o => o.ISSELECTED).SelectMany(parent =>
                rows.Where(o => int.Parse(o.KOD_MIEJSCOWOSC) == parent.CODE && !string.IsNullOrEmpty(o.KOD_ULICA))
                    .GroupBy(o => int.Parse(o.KOD_ULICA)).Select(o => Street(o.Key, o.First().ULICA, parent))));
            return Task.CompletedTask;
        }

        /// <summary>
        /// The lists come from the files the same way they come from the server.
        /// </summary>
        public Task RefreshDictionaryFile(DATA_TYPE level) => RefreshDictionary(level);
        #endregion

        #region items with their parents
        /// <summary>
        /// The parent's code is copied onto the item; RefreshDictionary and TicksRead filter the
        /// lists by these copied codes.
        /// </summary>
        private TERYT_COUNTY County(int code, string name, TERYT_VOIVODESHIP parent) => new TERYT_COUNTY
        {
            CODE = code, NAME = name, VOIVODESHIP = parent, VOIDESHIP_CODE = parent.CODE,
            ISSELECTED = SelectedCounties.Any(o => o.CODE == code)
        };

        /// <summary>
        /// The voivodeship code is taken from the county, so a municipality carries the codes of
        /// both ancestors.
        /// </summary>
        private TERYT_MUNICIPALITY Municipality(int code, string name, TERYT_COUNTY parent) => new TERYT_MUNICIPALITY
        {
            CODE = code, NAME = name, COUNTIES = parent, COUNTIES_CODE = parent.CODE, VOIVODESHIP_CODE = parent.VOIDESHIP_CODE,
            ISSELECTED = SelectedMunicipalities.Any(o => o.CODE == code)
        };

        /// <summary>
        /// The tick needs code and city together, the same pair that StreetDelete uses to identify
        /// a stored street.
        /// </summary>
        private TERYT_STREET Street(int code, string name, TERYT_CITY parent) => new TERYT_STREET
        {
            CODE = code, NAME = name, CITY_CODE = parent.CODE,
            ISSELECTED = SelectedStreets.Any(o => o.CODE == code && o.CITY_CODE == parent.CODE)
        };
        #endregion

        #region selection
        /// <summary>
        /// Each Add ticks the item, stores it through SqliteQuery and rereads all five stored
        /// levels; the visible lists are not rebuilt, so only this item's tick changes.
        /// </summary>
        public Task VoivodeshipAdd(TERYT_VOIVODESHIP item)
        {
            item.ISSELECTED = true;
            SqliteQuery.VoivodeshipInsert(item);
            RefreshData(DATA_TYPE.TERYT);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Cascade later removes a stored county whose VOIDESHIP_CODE names no stored voivodeship.
        /// </summary>
        public Task CountyAdd(TERYT_COUNTY item)
        {
            item.ISSELECTED = true;
            SqliteQuery.CountyInsert(item);
            RefreshData(DATA_TYPE.TERYT);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Likewise a stored municipality survives Cascade only while its COUNTIES_CODE names a
        /// stored county.
        /// </summary>
        public Task MunicipalityAdd(TERYT_MUNICIPALITY item)
        {
            item.ISSELECTED = true;
            SqliteQuery.MunicipalityInsert(item);
            RefreshData(DATA_TYPE.TERYT);
            return Task.CompletedTask;
        }

        /// <summary>
        /// A stored city survives Cascade only while its MUNICIPALITY_CODE names a stored
        /// municipality.
        /// </summary>
        public Task CityAdd(TERYT_CITY item)
        {
            item.ISSELECTED = true;
            SqliteQuery.CityInsert(item);
            RefreshData(DATA_TYPE.TERYT);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Streets are the lowest level, so no other stored row depends on a stored street.
        /// </summary>
        public Task StreetAdd(TERYT_STREET item)
        {
            item.ISSELECTED = true;
            SqliteQuery.StreetInsert(item);
            RefreshData(DATA_TYPE.TERYT);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Removes the stored voivodeship and what hangs under it.
        /// </summary>
        public Task VoivodeshipDelete(TERYT_VOIVODESHIP item)
        {
            // ExecuteDelete removes the row in the database at once without loading it; Cascade
            // then clears what hung under it.
            using (var context = new SidusisCoverageContext())
                context.TERYT_VOIVODESHIP.Where(o => o.CODE == item.CODE).ExecuteDelete();
            Cascade();
            TicksRead(DATA_TYPE.TERYT);
            return Task.CompletedTask;
        }

        public Task CountyDelete(TERYT_COUNTY item)
        {
            using (var context = new SidusisCoverageContext())
                context.TERYT_COUNTY.Where(o => o.CODE == item.CODE).ExecuteDelete();
            Cascade();
            TicksRead(DATA_TYPE.COUNTY);
            return Task.CompletedTask;
        }

        public Task MunicipalityDelete(TERYT_MUNICIPALITY item)
        {
            using (var context = new SidusisCoverageContext())
                context.TERYT_MUNICIPALITY.Where(o => o.CODE == item.CODE).ExecuteDelete();
            Cascade();
            TicksRead(DATA_TYPE.MUNICIPALITY);
            return Task.CompletedTask;
        }

        public Task CityDelete(TERYT_CITY item)
        {
            using (var context = new SidusisCoverageContext())
                context.TERYT_CITY.Where(o => o.CODE == item.CODE).ExecuteDelete();
            Cascade();
            TicksRead(DATA_TYPE.CITY);
            return Task.CompletedTask;
        }

        public Task StreetDelete(TERYT_STREET item)
        {
            // A street row is identified by code and city together, so equal street codes under
            // other cities stay.
            using (var context = new SidusisCoverageContext())
                context.TERYT_STREET.Where(o => o.CODE == item.CODE && o.CITY_CODE == item.CITY_CODE).ExecuteDelete();
            Cascade();
            TicksRead(DATA_TYPE.STREET);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Removes the stored items whose parent is no longer stored, level by level, and reads
        /// the selection again.
        /// </summary>
        private void Cascade()
        {
            using (var context = new SidusisCoverageContext())
            {
                // Each level's code list is read after the deletion above it, so orphans go down
                // in one pass: removing voivodeship 2 drops its counties, then their
                // municipalities, cities and streets.
                var voivodeships = context.TERYT_VOIVODESHIP.Select(o => o.CODE).ToList();
                context.TERYT_COUNTY.Where(o => !voivodeships.Contains(o.VOIDESHIP_CODE)).ExecuteDelete();
                var counties = context.TERYT_COUNTY.Select(o => o.CODE).ToList();
                context.TERYT_MUNICIPALITY.Where(o => !counties.Contains(o.COUNTIES_CODE)).ExecuteDelete();
                var municipalities = context.TERYT_MUNICIPALITY.Select(o => o.CODE).ToList();
                context.TERYT_CITY.Where(o => !municipalities.Contains(o.MUNICIPALITY_CODE)).ExecuteDelete();
                var cities = context.TERYT_CITY.Select(o => o.CODE).ToList();
                context.TERYT_STREET.Where(o => !cities.Contains(o.CITY_CODE)).ExecuteDelete();
            }
            // The Selected lists are read again so they match the tables after the deletions.
            RefreshData(DATA_TYPE.TERYT);
        }

        /// <summary>
        /// After a removal at the level, its list and the lists below it tick only what is stored,
        /// and what lost its stored parent leaves them. They are new lists, so that the views read
        /// the ticks again; the lists above keep theirs.
        /// </summary>
        private void TicksRead(DATA_TYPE level)
        {
            // Position in levels: TERYT gives 0 and runs every block, STREET gives 4 and only
            // reticks streets; a level missing from the array gives -1 and behaves like TERYT.
            int from = Array.IndexOf(levels, level);
            if (from <= 0)
            {
                foreach (var o in Voivodeships) o.ISSELECTED = SelectedVoivodeships.Any(s => s.CODE == o.CODE);
                Voivodeships = new ObservableCollection<TERYT_VOIVODESHIP>(Voivodeships);
                // Counties keep only those whose voivodeship is still stored, before the county
                // block reticks them.
                Counties = new ObservableCollection<TERYT_COUNTY>(Counties.Where(o => SelectedVoivodeships.Any(s => s.CODE == o.VOIDESHIP_CODE)));
            }
            if (from <= 1)
            {
                foreach (var o in Counties) o.ISSELECTED = SelectedCounties.Any(s => s.CODE == o.CODE);
                Counties = new ObservableCollection<TERYT_COUNTY>(Counties);
                // Municipalities keep only those whose county is still stored.
                Municipalities = new ObservableCollection<TERYT_MUNICIPALITY>(Municipalities.Where(o => SelectedCounties.Any(s => s.CODE == o.COUNTIES_CODE)));
            }
            if (from <= 2)
            {
                foreach (var o in Municipalities) o.ISSELECTED = SelectedMunicipalities.Any(s => s.CODE == o.CODE);
                Municipalities = new ObservableCollection<TERYT_MUNICIPALITY>(Municipalities);
                Cities = new ObservableCollection<TERYT_CITY>(Cities.Where(o => SelectedMunicipalities.Any(s => s.CODE == o.MUNICIPALITY_CODE)));
            }
            if (from <= 3)
            {
                foreach (var o in Cities) o.ISSELECTED = SelectedCities.Any(s => s.CODE == o.CODE);
                Cities = new ObservableCollection<TERYT_CITY>(Cities);
                Streets = new ObservableCollection<TERYT_STREET>(Streets.Where(o => SelectedCities.Any(s => s.CODE == o.CITY_CODE)));
            }
            // Streets are reticked on every call, matching code and city.
            foreach (var o in Streets) o.ISSELECTED = SelectedStreets.Any(s => s.CODE == o.CODE && s.CITY_CODE == o.CITY_CODE);
            Streets = new ObservableCollection<TERYT_STREET>(Streets);
        }

        /// <summary>
        /// Reads the stored selection again.
        /// </summary>
        public void RefreshData(DATA_TYPE level)
        {
            using (var context = new SidusisCoverageContext())
            {
                // Each of the five stored tables is read in full, untracked and ordered by NAME,
                // replacing the Selected collections.
                SelectedVoivodeships = new ObservableCollection<TERYT_VOIVODESHIP>(context.TERYT_VOIVODESHIP.AsNoTracking().OrderBy(o => o.NAME));
                SelectedCounties = new ObservableCollection<TERYT_COUNTY>(context.TERYT_COUNTY.AsNoTracking().OrderBy(o => o.NAME));
                SelectedMunicipalities = new ObservableCollection<TERYT_MUNICIPALITY>(context.TERYT_MUNICIPALITY.AsNoTracking().OrderBy(o => o.NAME));
                SelectedCities = new ObservableCollection<TERYT_CITY>(context.TERYT_CITY.AsNoTracking().OrderBy(o => o.NAME));
                SelectedStreets = new ObservableCollection<TERYT_STREET>(context.TERYT_STREET.AsNoTracking().OrderBy(o => o.NAME));
            }
        }
        #endregion
    }
}
