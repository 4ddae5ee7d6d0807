/*
 * Loads the SIDUSIS parameter dictionaries from the database that the subclass supplies through
 * NewContext, holds each one as a bindable list with one chosen value, and writes the choices back
 * as the rows' default flags. SidusisDictionaryLoad must run first: it fills the lists, takes the
 * flagged rows as the chosen values, and then calls TechnologyChange, which is the only method
 * that fills the downlink and uplink lists. TechnologyChange narrows the medium and both speeds to
 * the TYPE of the chosen technology, taking the speeds from the private capacity list, which holds
 * every type. DictionarySave sets the flags from the choices and updates every dictionary row in
 * one SaveChanges.
 */
using Microsoft.EntityFrameworkCore;
using SidusisCoverage.Database;
using SidusisCoverage.Model.SQL;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SidusisCoverage.ViewModel
{
    /// <summary>
    /// The dictionaries of the SIDUSIS parameters and the chosen value of each. The defaults are
    /// the rows flagged in the database; DictionarySave stores the chosen ones as the defaults.
    /// </summary>
    public abstract class SidusisDictionaryModel : NotifyModel
    {
        /// <summary>
        /// Every capacity of every technology type, sorted by NAME in descending order; Downlink
        /// and Uplink show only the subset for the current type, while DictionarySave flags across
        /// this whole list.
        /// </summary>
        private List<CAPACITY> capacity = new List<CAPACITY>();
        private ObservableCollection<MEDIUM_TRANSMISYJNE> transmissionMedia;
        private ObservableCollection<TECHNOLOGY> technology;
        private ObservableCollection<CAPACITY> downlink;
        private ObservableCollection<CAPACITY> uplink;
        private ObservableCollection<COVERAGE_TYPE> coverageType;
        private ObservableCollection<WHOLESALE> serviceWholesale;
        private ObservableCollection<WHOLESALE> serviceRetail;
        private MEDIUM_TRANSMISYJNE transmissionMediaDefault;
        private TECHNOLOGY technologyDefault;
        private CAPACITY downlinkDefault;
        private CAPACITY uplinkDefault;
        private COVERAGE_TYPE coverageTypeDefault;
        private WHOLESALE serviceWholesaleDefault;
        private WHOLESALE serviceRetailDefault;

        public ObservableCollection<MEDIUM_TRANSMISYJNE> TransmissionMedia { get => transmissionMedia; set => Set(ref transmissionMedia, value); }
        public ObservableCollection<TECHNOLOGY> Technology { get => technology; set => Set(ref technology, value); }
        public ObservableCollection<CAPACITY> Downlink { get => downlink; set => Set(ref downlink, value); }
        public ObservableCollection<CAPACITY> Uplink { get => uplink; set => Set(ref uplink, value); }
        public ObservableCollection<COVERAGE_TYPE> CoverageType { get => coverageType; set => Set(ref coverageType, value); }
        public ObservableCollection<WHOLESALE> ServiceWholesale { get => serviceWholesale; set => Set(ref serviceWholesale, value); }
        public ObservableCollection<WHOLESALE> ServiceRetail { get => serviceRetail; set => Set(ref serviceRetail, value); }
        public MEDIUM_TRANSMISYJNE TransmissionMediaDefault { get => transmissionMediaDefault; set => Set(ref transmissionMediaDefault, value); }
        public TECHNOLOGY TechnologyDefault { get => technologyDefault; set => Set(ref technologyDefault, value); }
        public CAPACITY DownlinkDefault { get => downlinkDefault; set => Set(ref downlinkDefault, value); }
        public CAPACITY UplinkDefault { get => uplinkDefault; set => Set(ref uplinkDefault, value); }
        public COVERAGE_TYPE CoverageTypeDefault { get => coverageTypeDefault; set => Set(ref coverageTypeDefault, value); }
        public WHOLESALE ServiceWholesaleDefault { get => serviceWholesaleDefault; set => Set(ref serviceWholesaleDefault, value); }
        public WHOLESALE ServiceRetailDefault { get => serviceRetailDefault; set => Set(ref serviceRetailDefault, value); }

        /// <summary>
        /// The database that holds the dictionaries.
        /// </summary>
        protected abstract SidusisCoverageContext NewContext();

        /// <summary>
        /// Reads every dictionary through one context, untracked. It must be called before
        /// TechnologyChange or DictionarySave, because those iterate collections that are null
        /// until this method fills them.
        /// </summary>
        public virtual void SidusisDictionaryLoad()
        {
            using (var context = NewContext())
            {
                TransmissionMedia = new ObservableCollection<MEDIUM_TRANSMISYJNE>(context.MEDIUM_TRANSMISYJNE.AsNoTracking());
                // The three technology tables are merged in memory in the order fiber, cable,
                // radio, typed as TECHNOLOGY so that the rows of all three can be concatenated.
                Technology = new ObservableCollection<TECHNOLOGY>(context.TECHNOLOGY_FIBER.AsNoTracking().AsEnumerable<TECHNOLOGY>()
                    .Concat(context.TECHNOLOGY_CABLE.AsNoTracking()).Concat(context.TECHNOLOGY_RADIO.AsNoTracking()));
                capacity = context.CAPACITY.AsNoTracking().OrderByDescending(o => o.NAME).ToList();
                CoverageType = new ObservableCollection<COVERAGE_TYPE>(context.COVERAGE_TYPE.AsNoTracking());
                // The list is loaded once and both collections hold the same row objects, so one
                // row carries the wholesale flag (ISDEFAULT_W) and the retail flag (ISDEFAULT_R).
                var wholesale = context.WHOLESALE.AsNoTracking().ToList();
                ServiceWholesale = new ObservableCollection<WHOLESALE>(wholesale);
                ServiceRetail = new ObservableCollection<WHOLESALE>(wholesale);
            }
            // Each chosen value starts as the first flagged row, or null when no row is flagged.
            // The speeds are taken from the full capacity list here, before any filtering by type.
            TransmissionMediaDefault = TransmissionMedia.FirstOrDefault(o => o.ISDEFAULT);
            CoverageTypeDefault = CoverageType.FirstOrDefault(o => o.ISDEFAULT);
            ServiceWholesaleDefault = ServiceWholesale.FirstOrDefault(o => o.ISDEFAULT_W);
            ServiceRetailDefault = ServiceRetail.FirstOrDefault(o => o.ISDEFAULT_R);
            DownlinkDefault = capacity.FirstOrDefault(o => o.ISDEFAULT_D);
            UplinkDefault = capacity.FirstOrDefault(o => o.ISDEFAULT_U);
            TechnologyDefault = Technology.FirstOrDefault(o => o.ISDEFAULT);
            // Fills Downlink and Uplink and reconciles the medium and the speeds with the chosen
            // technology. With no flagged technology it returns at once, and the speed lists stay
            // null.
            TechnologyChange();
        }

        /// <summary>
        /// Keeps the medium and the speeds within the group of the chosen technology: a medium of
        /// another group gives way to the group's medium, and the speed lists hold the group's
        /// speeds, keeping the chosen ones where the group has them.
        /// </summary>
        public void TechnologyChange()
        {
            // With no technology chosen, nothing is narrowed and the current lists and choices are
            // left as they are.
            if (TechnologyDefault == null) return;
            var type = TechnologyDefault.TYPE;
            // A medium whose TYPE differs from the technology's is replaced by the first medium of
            // that TYPE, or by null when there is none.
            if (TransmissionMediaDefault?.TYPE != type)
                TransmissionMediaDefault = TransmissionMedia.FirstOrDefault(o => o.TYPE == type);
            // The current choices are captured before the lists are rebuilt, so that they can be
            // found again by ID in the new lists.
            CAPACITY down = DownlinkDefault, up = UplinkDefault;
            Downlink = new ObservableCollection<CAPACITY>(capacity.Where(o => o.TYPE == type));
            // A separate collection with the same items, so that each selector has its own list.
            Uplink = new ObservableCollection<CAPACITY>(Downlink);
            // Fallback order: the previous choice if this type has it, then the type's ISDEFAULT_D
            // row, then the first row, which has the highest NAME in the descending sort. For
            // example, moving to a type that lacks the old downlink and has no flag picks its
            // top-named capacity; an empty list gives null.
            DownlinkDefault = Downlink.FirstOrDefault(o => o.ID == down?.ID) ?? Downlink.FirstOrDefault(o => o.ISDEFAULT_D) ?? Downlink.FirstOrDefault();
            // The same fallback as for the downlink, except that the last resort is the last row,
            // which has the lowest NAME.
            UplinkDefault = Uplink.FirstOrDefault(o => o.ID == up?.ID) ?? Uplink.FirstOrDefault(o => o.ISDEFAULT_U) ?? Uplink.LastOrDefault();
        }

        /// <summary>
        /// Stores the chosen values as the defaults of their dictionaries.
        /// </summary>
        public void DictionarySave()
        {
            // Compares by reference, so the chosen value must be an object from this very
            // collection. Exactly that row gets the flag; when nothing is chosen, no row keeps
            // one.
            foreach (var o in TransmissionMedia) o.ISDEFAULT = o == TransmissionMediaDefault;
            foreach (var o in Technology) o.ISDEFAULT = o == TechnologyDefault;
            foreach (var o in CoverageType) o.ISDEFAULT = o == CoverageTypeDefault;
            // A single loop covers both services, because ServiceWholesale and ServiceRetail hold
            // the same objects.
            foreach (var o in ServiceWholesale)
            {
                o.ISDEFAULT_W = o == ServiceWholesaleDefault;
                o.ISDEFAULT_R = o == ServiceRetailDefault;
            }
            // Runs over the capacities of every type, not only the listed ones, so a flag left on
            // a capacity of another technology type is cleared as well. It matches by ID, like
            // TechnologyChange.
            foreach (var o in capacity)
            {
                o.ISDEFAULT_D = o.ID == DownlinkDefault?.ID;
                o.ISDEFAULT_U = o.ID == UplinkDefault?.ID;
            }
            using (var context = NewContext())
            {
                // The rows were loaded untracked, so UpdateRange attaches every row as modified
                // and each one is written back, changed or not. The Concat to object lets the
                // different entity types go through one call.
                context.UpdateRange(TransmissionMedia.Concat<object>(Technology).Concat(CoverageType).Concat(ServiceWholesale).Concat(capacity));
                context.SaveChanges();
            }
        }
    }
}
