using SidusisCoverage.Enums;
using System.ComponentModel.DataAnnotations.Schema;

namespace SidusisCoverage.Model.SQL
{
    /// <summary>
    /// Rodzaj zasięgu; one row is the default (ISDEFAULT), one the alternative (IS_DEFAULT_A) that
    /// "Zmień typ zasięgu" swaps with it.
    /// </summary>
    [Table("DICT_COVERAGE_TYPE")]
    public class COVERAGE_TYPE
    {
        public int ID { get; set; }
        public string NAME { get; set; }
        public bool ISDEFAULT { get; set; }
        public bool IS_DEFAULT_A { get; set; }
    }

    /// <summary>
    /// Medium transmisyjne; TYPE says which group of technologies uses it.
    /// </summary>
    [Table("DICT_MEDIUM_TRANSMISYJNE")]
    public class MEDIUM_TRANSMISYJNE
    {
        public int ID { get; set; }
        public string NAME { get; set; }
        public bool ISDEFAULT { get; set; }
        public TECHNOLOGY_TYPE TYPE { get; set; }
    }

    /// <summary>
    /// Speed in Mb/s offered by a group of technologies (TYPE); ISDEFAULT_D marks the default
    /// downlink, ISDEFAULT_U the default uplink.
    /// </summary>
    [Table("DICT_CAPACITY")]
    public class CAPACITY
    {
        public int ID { get; set; }
        public int NAME { get; set; }
        public bool ISDEFAULT_D { get; set; }
        public bool ISDEFAULT_U { get; set; }
        public TECHNOLOGY_TYPE TYPE { get; set; }
    }

    [Table("DICT_SERVICE")]
    public class SERVICE
    {
        public int ID { get; set; }
        public string NAME { get; set; }
    }

    /// <summary>
    /// A technology of one group; each group has its own table.
    /// </summary>
    public abstract class TECHNOLOGY
    {
        public int ID { get; set; }
        public string NAME { get; set; }
        public bool ISDEFAULT { get; set; }
        [NotMapped]
        public abstract TECHNOLOGY_TYPE TYPE { get; }
    }

    [Table("DICT_TECHNOLOGY_FIBER")]
    public class TECHNOLOGY_FIBER : TECHNOLOGY
    {
        public override TECHNOLOGY_TYPE TYPE => TECHNOLOGY_TYPE.FIBER;
    }

    [Table("DICT_TECHNOLOGY_CABLE")]
    public class TECHNOLOGY_CABLE : TECHNOLOGY
    {
        public override TECHNOLOGY_TYPE TYPE => TECHNOLOGY_TYPE.CABLE;
    }

    [Table("DICT_TECHNOLOGY_RADIO")]
    public class TECHNOLOGY_RADIO : TECHNOLOGY
    {
        public override TECHNOLOGY_TYPE TYPE => TECHNOLOGY_TYPE.RADIO;
    }
}
