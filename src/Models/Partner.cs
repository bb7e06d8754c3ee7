/*
 * A partner with an optional type and its sales; its discount is computed in memory from the sales
 * loaded into PartnerProducts and is never stored.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace solrerex.Models;

public class Partner
{
    public int Id { get; set; }
    public int? Type { get; set; }
    [ForeignKey(nameof(Type))]
    public PartnerType? TypeNavigation { get; set; }
    public string? Name { get; set; }
    public short Rating { get; set; }
    public string? Phone { get; set; }
    public string? Director { get; set; }
    public string? Address { get; set; }
    public string? Email { get; set; }
    public ICollection<PartnerProduct> PartnerProducts { get; set; } = new List<PartnerProduct>();

    /// <summary>
    /// Percent by the total Amount of the partner's sales: below 10000 none, then 5, 10 and 15
    /// from 10000, 50000 and 300000.
    /// </summary>
    [NotMapped]
    public int Discount
    {
        get
        {
            // Sums only the sales present in the collection, so an empty or unloaded collection
            // gives 0; sales of 4000 and 6000 total 10000, which gives 5.
            var total = PartnerProducts.Sum(x => x.Amount);
            return total < 10000 ? 0 : total < 50000 ? 5 : total < 300000 ? 10 : 15;
        }
    }
}
