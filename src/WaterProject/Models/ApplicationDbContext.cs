/*
 * Entity Framework Core context with one table set per model. Program registers it against SQLite
 * and creates its schema at startup. The tests use the same sets through AppFactory.Db to seed
 * rows and check what the app stored.
 */
using Microsoft.EntityFrameworkCore;

namespace WaterProject.Models
{
    public class ApplicationDbContext : DbContext
    {
        public ApplicationDbContext(DbContextOptions<ApplicationDbContext> options) : base(options)
        {
        }

        public DbSet<WaterRequest> WaterRequests { get; set; }
        public DbSet<IdentityForm> IdentityForms { get; set; }
        public DbSet<Evaluation> Evaluations { get; set; }
        public DbSet<Question> Questions { get; set; }
        public DbSet<UserAnswer> UserAnswers { get; set; }
        public DbSet<Tanck> Tancks { get; set; }
        public DbSet<SentMessage> SentMessage { get; set; }
        public DbSet<Village> Villages { get; set; }
        public DbSet<Driver> Drivers { get; set; }
    }
}
