namespace solrerex.Context;

/// <summary>Holds the one context that every window reads and saves through.</summary>
public static class Helper
{
    public static SolrerexContext context = new();
}
