/*
 * One network-range import job. It has the deletion job's fields plus the incremental flag and
 * nullable counts of updated and created objects and created address points.
 */
using SidusisCoverage.Model.SQL;
using System;
using System.Collections.ObjectModel;

namespace SidusisCoverage.Model.REST.Json
{
    public class NetworkRangeImportJson
    {
        public int pk { get; set; }
        public string file { get; set; }
        public bool is_incremental { get; set; }
        public string user { get; set; }
        public int status { get; set; }
        public string filename { get; set; }
        public DateTime? created_at { get; set; }
        public DateTime? started_at { get; set; }
        public DateTime? finished_at { get; set; }
        public int? deleted_objects { get; set; }
        public int? updated_objects { get; set; }
        public int? created_objects { get; set; }
        public int? created_address_points { get; set; }

        /// <summary>
        /// Uses the same NETWORK_RANGE_ERROR records as deletion jobs, in an observable collection.
        /// </summary>
        public ObservableCollection<NETWORK_RANGE_ERROR> ERRORS { get; set; }

    }
}
