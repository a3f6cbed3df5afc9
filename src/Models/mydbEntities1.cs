/*
 * Entity Framework context with one DbSet for each of the seven tables.
 */
namespace EADWebProject.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class mydbEntities1 : DbContext
    {
        /// <summary>
        /// "name=" makes Entity Framework read the connection string of that name from the
        /// configuration file, and it throws if none exists.
        /// </summary>
        public mydbEntities1()
            : base("name=mydbEntities1")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here keeps Code First from building the model, so the mapping must come
            // from that connection string's metadata.
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<Admin> Admins { get; set; }
        public DbSet<Ad> Ads { get; set; }
        public DbSet<category> categories { get; set; }
        public DbSet<Contact> Contacts { get; set; }
        public DbSet<subtype> subtypes { get; set; }
        public DbSet<unregistered> unregistereds { get; set; }
        public DbSet<user> users { get; set; }
    }
}
