/*
 * Links a partner and a product by Id through its Partner and Product columns, each with a
 * navigation, and records the amount sold and the sale date.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace solrerex.Models;

/// <summary>One sale of a product to a partner.</summary>
public class PartnerProduct
{
    public int Id { get; set; }
    public int Partner { get; set; }
    [ForeignKey(nameof(Partner))]
    public Partner? PartnerNavigation { get; set; }
    public int Product { get; set; }
    [ForeignKey(nameof(Product))]
    public Product? ProductNavigation { get; set; }
    public int Amount { get; set; }
    public DateOnly SellDate { get; set; }
}
