/*
 * A product with an optional type, a name, an article code and a minimum cost for partners.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace solrerex.Models;

public class Product
{
    public int Id { get; set; }
    public int? Type { get; set; }
    [ForeignKey(nameof(Type))]
    public ProductType? TypeNavigation { get; set; }
    public string? Name { get; set; }
    public string? Articul { get; set; }
    public float MinCost { get; set; }
}
