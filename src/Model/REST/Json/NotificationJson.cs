/*
 * Notification with a numeric id, text and a required creation time.
 */
using System;

namespace SidusisCoverage.Model.REST.Json
{
    public class NotificationJson
    {
        public int id { get; set; }
        public string text { get; set; }
        public DateTime created_at { get; set; }
    }
}
