/*
 * A named category that a partner's nullable Type column points to.
 */
namespace solrerex.Models;

public class PartnerType
{
    public int Id { get; set; }
    public string? Name { get; set; }
}
