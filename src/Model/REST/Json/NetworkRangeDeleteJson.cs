/*
 * One network-range deletion job: its key, file, user, numeric status and file name. It also holds
 * nullable creation, start and finish times and a nullable deleted count.
 */
using SidusisCoverage.Model.SQL;
using System;
using System.Collections.ObjectModel;

namespace SidusisCoverage.Model.REST.Json
{
    public class NetworkRangeDeleteJson
    {
        public int pk { get; set; }
        public string file { get; set; }
        public string user { get; set; }
        public int status { get; set; }
        public string filename { get; set; }
        public DateTime? created_at { get; set; }
        public DateTime? started_at { get; set; }
        public DateTime? finished_at { get; set; }
        public int? deleted_objects { get; set; }

        /// <summary>
        /// Holds NETWORK_RANGE_ERROR rows in an observable collection, which raises change
        /// notifications.
        /// </summary>
        public ObservableCollection<NETWORK_RANGE_ERROR> ERRORS { get; set; }
    }
}
