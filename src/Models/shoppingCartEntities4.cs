/*
 * An Entity Framework context exposing Products, with its connection and model mapping taken from
 * the connection string named shoppingCartEntities4.
 */
namespace EADWebProject.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class shoppingCartEntities4 : DbContext
    {
        public shoppingCartEntities4()
            : base("name=shoppingCartEntities4")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Reached only if EF tries to build the model by Code First, which this context
            // refuses.
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<Product> Products { get; set; }
    }
}
