/*
 * Static entry points that turn one Input into a selection result for each heat exchanger kind:
 * counterflow and crossflow, each with and without enthalpy, plus rotary and rotary enthalpy. Each
 * method only constructs the matching SelectionManual class from the caller's input and adds no
 * logic of its own, so every call yields a new object built by that constructor, and no state is
 * kept between calls.
 */
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow;
using AlreTra.Models.HeatExchangers.HeatExchangersRotary;
using AlreTra.Models.HeatExchangers;
using AlreTra.Models.HeatExchangers.HeatExchangersRotaryEnthalpy;

namespace AlreTra.Controllers
{
    public class HeatExchangersControllers
    {

        public static SelectionManualCounterflowNonEnthalpy CalculateCounterflowNonEnthalpy(Input input)
        {
            return new SelectionManualCounterflowNonEnthalpy(input);
        }
        public static SelectionManualCounterflowEnthalpy CalculateCounterflowEnthalpy(Input input)
        {
            return new SelectionManualCounterflowEnthalpy(input);
        }
        public static SelectionManualCrossflowNonEnthalpy CalculateCrossflowNonEnthalpy(Input input)
        {
            return new SelectionManualCrossflowNonEnthalpy(input);
        }
        public static SelectionManualCrossflowEnthalpy CalculateCrossflowEnthalpy(Input input)
        {
            return new SelectionManualCrossflowEnthalpy(input);
        }

        public static SelectionManualRotary CalculateRotary(Input input)
        {
            return new SelectionManualRotary(input);
        }
        public static SelectionManualRotaryEnthalpy CalculateRotaryEnthalpy(Input input)
        {
            return new SelectionManualRotaryEnthalpy(input);
        }
    }
}
