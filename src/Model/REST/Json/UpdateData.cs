/*
 * Update submissions, each with its period, the submitter's first and last name, numeric status
 * and entity, and a nullable submission date. UpdateDataRoot adds these to the shared paging
 * fields.
 */
using System;
using System.Collections.Generic;

namespace SidusisCoverage.Model.REST.Json
{
    public class UpdateDataJson
    {
        public int id { get; set; }
        public Period period { get; set; }
        public User user { get; set; }
        public int status { get; set; }
        public DateTime? submissions_date { get; set; }
        public int entity { get; set; }
    }
    public class UpdateDataRoot : Root
    {
        public List<UpdateDataJson> results { get; set; }
    }
    public class User
    {
        public string first_name { get; set; }
        public string last_name { get; set; }
    }
}
