/*
 * Maps the five model sets to tables in a local PostgreSQL database through EF Core with Npgsql.
 */
using Microsoft.EntityFrameworkCore;
using solrerex.Models;

namespace solrerex.Context;

public class SolrerexContext : DbContext
{
    public DbSet<Partner> Partners { get; set; }
    public DbSet<PartnerType> PartnerTypes { get; set; }
    public DbSet<Product> Products { get; set; }
    public DbSet<ProductType> ProductTypes { get; set; }
    public DbSet<PartnerProduct> PartnerProducts { get; set; }

    /// <summary>
    /// Every new context, the tests' own included, connects with these same fixed settings.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        => optionsBuilder.UseNpgsql("Host=localhost;Database=solrerex;Username=postgres;Password=postgres");
}
