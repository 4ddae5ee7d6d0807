/*
 * One page of notifications, with the shared count and page links.
 */
using SidusisCoverage.Model.REST.Json;
using System.Collections.Generic;

namespace SidusisCoverage.Model.REST.Roots
{
    public class NotificationRoot : Root
    {
        public List<NotificationJson> results { get; set; }
    }
}
