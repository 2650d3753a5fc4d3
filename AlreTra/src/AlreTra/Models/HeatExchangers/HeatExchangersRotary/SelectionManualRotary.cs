/*
 * Finds the rotary exchanger whose tech_sku matches the input, throwing a key-string exception
 * when none matches. It then builds a Calculations object for each season present in the input.
 * All work runs in the constructor, so any calculation exception escapes from it.
 */
using System;
using System.Linq;
using AlreTra.Models.DB;


namespace AlreTra.Models.HeatExchangers.HeatExchangersRotary
{
    public class SelectionManualRotary
    {
        public Input Input { get; set; }
        public Results Results { get; set; } = new Results();
        public SelectionManualRotary(Input input)
        {
            Input = input;

            // The connection is disposed once the lookup and both calculations finish, including
            // when they throw.
            using (DatabaseConnection db = new DatabaseConnection())
            {
                var technical = db.heat_exchangers_rotary.FirstOrDefault(h => h.tech_sku == input.TechSku);
                if (technical == null)
                {
                    throw new Exception("tech_sku_not_found_heat_exchanger_rotary");
                }
                Results.Technical = technical;

                if (input.Seasons.Winter != null)
                {
                    Results.Winter = new Calculations(input, technical, "winter");
                }

                if (input.Seasons.Summer != null)
                {
                    Results.Summer = new Calculations(input, technical, "summer");
                }
            }
        }
    }
}
