/*
 * Builds the results for one unit chosen by its SKU. It opens a database connection, fetches the
 * first matching record or throws, validates it, and then runs the season calculations while the
 * connection is still open. A season whose input is null gets a null result, and any exception
 * from lookup, validation or calculation leaves the constructor, with the using block disposing
 * the connection.
 */
using System;
using System.Linq;

namespace AlreTra.Models.HeatExchangers.HeatExchangersRotaryEnthalpy
{
    public class SelectionManualRotaryEnthalpy
    {
        public SelectionManualRotaryEnthalpy(Input input)
        {
            Input = input;

            using (DB.DatabaseConnection db = new DB.DatabaseConnection())
            {
                Tech = db.heat_exchangers_rotary_enthalpy.FirstOrDefault(h => h.tech_sku == input.TechSku) ?? throw new Exception("tech_sku_not_found_heat_exchanger_rotary_enthalpy");
                Validation.ValidateDatabase(Tech);
                Results = Selection(input);
            }

        }

        private Results Selection(Input input)
        {
            // Summer is computed before winter because of the initializer order, so an error in
            // the summer calculation prevents the winter one from running.
            return new Results()
            {
                Technical = Tech,
                Summer = (input.Seasons.Summer == null) ? null : new Calculations(input, Tech, "summer"),
                Winter = (input.Seasons.Winter == null) ? null : new Calculations(input, Tech, "winter")
            };
        }

        //INPUT======================================================================================================================

        public Input Input { get; set; }

        //RESULTS=====================================================================================================================

        public Results Results { get; set; } = new Results();

        //TECHNICAL CHARACTERISTICS===================================================================================================

        private DB.heat_exchangers_rotary_enthalpy Tech { get; set; }
    }
}
