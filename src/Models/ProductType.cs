/*
 * A named category referenced by a product's nullable Type column.
 */
namespace solrerex.Models;

public class ProductType
{
    public int Id { get; set; }
    public string? Name { get; set; }
}
