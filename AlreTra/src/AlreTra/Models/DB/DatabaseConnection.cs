/*
 * Entity Framework context that connects through the connection string entry named
 * DatabaseConnection. It exposes six queryable sets: counterflow, crossflow and rotary heat
 * exchangers, each in a plain and an enthalpy variant.
 */
using System.Data.Entity;

namespace AlreTra.Models.DB
{
    public class DatabaseConnection : DbContext
    {
        public DatabaseConnection() : base("name=DatabaseConnection")
        {
        }

        public virtual DbSet<heat_exchangers_counterflow> heat_exchangers_counterflow { get; set; }
        public virtual DbSet<heat_exchangers_counterflow_enthalpy> heat_exchangers_counterflow_enthalpy { get; set; }
        public virtual DbSet<heat_exchangers_crossflow> heat_exchangers_crossflow { get; set; }
        public virtual DbSet<heat_exchangers_crossflow_enthalpy> heat_exchangers_crossflow_enthalpy { get; set; }
        public virtual DbSet<heat_exchangers_rotary> heat_exchangers_rotary { get; set; }
        public virtual DbSet<heat_exchangers_rotary_enthalpy> heat_exchangers_rotary_enthalpy { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here stops Entity Framework from building the model Code First, so the
            // mapping has to come from the model named by the connection string.
            throw new System.Data.Entity.Infrastructure.UnintentionalCodeFirstException();
        }
    }
}
