/*
 * Bundles the rotary exchanger record with its winter and summer calculations, each null unless
 * computed.
 */
using AlreTra.Models.DB;

namespace AlreTra.Models.HeatExchangers.HeatExchangersRotary
{
    public class Results
    {
        public heat_exchangers_rotary Technical { get; set; }

        public Calculations Winter { get; set; }

        public Calculations Summer { get; set; }
    }
}
