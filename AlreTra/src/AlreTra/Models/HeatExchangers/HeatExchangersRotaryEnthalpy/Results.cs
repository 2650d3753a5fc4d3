/*
 * Holds the selected unit's record and its winter and summer results, either of which may be null.
 */
using AlreTra.Models.DB;

namespace AlreTra.Models.HeatExchangers.HeatExchangersRotaryEnthalpy
{
    public class Results
    {
        public heat_exchangers_rotary_enthalpy Technical { get; set; }

        public Calculations Winter { get; set; }

        public Calculations Summer { get; set; }
    }
}
