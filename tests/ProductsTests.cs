/*
 * Drives the product screens against the shared database: the list, adding with a drawn article,
 * refusing a negative cost, editing with cancel, and the per-product history.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Microsoft.EntityFrameworkCore;
using solrerex.Context;
using solrerex.Models;
using Xunit;
using static solrerex.Tests.Ui;

namespace solrerex.Tests;

public class ProductsTests
{
    /// <summary>
    /// Makes one sale of a new product and returns that product, whose article is 0012345 and
    /// minimum cost 1.5.
    /// </summary>
    static Product Product() => Sold(5).PartnerProducts.Single().ProductNavigation!;

    [AvaloniaFact]
    public void ListShowsEveryProduct()
    {
        var product = Product();
        var window = Click(Show(new MainWindow()), "Продукты");
        // The list must show every product in the database, not only those made here.
        Assert.Equal(Helper.context.Products.Count(), One<ListBox>(window).ItemCount);
        Assert.Equal(new[] { $"{product.TypeNavigation!.Name} | {product.Name}", "0012345", "1.5" }, Shown(window, product));
    }

    [AvaloniaFact]
    public void AddDrawsAnArticleAndStoresTheProduct()
    {
        var form = Click(Click(Show(new MainWindow()), "Продукты"), "Добавить");
        // The add form prefills a seven-digit article that no stored product has yet.
        var articul = Field(form, "Артикул").Text!;
        Assert.Matches("^[0-9]{7}$", articul);
        Assert.False(Helper.context.Products.Any(x => x.Articul == articul));
        // Index 2 requires at least three product types.
        One<ComboBox>(form).SelectedIndex = 2;
        Field(form, "Наименование").Text = "Новый продукт";
        Field(form, "Минимальная стоимость для партнёра").Text = "250.5";
        var list = Click(form, "Сохранить");
        var product = Helper.context.Products.AsNoTracking().Single(x => x.Articul == articul);
        // Name, cost 250.5 and the selected type's Id must all reach the stored row.
        Assert.Equal(("Новый продукт", 250.5f, ((ProductType)One<ComboBox>(form).SelectedItem!).Id),
            (product.Name, product.MinCost, product.Type));
        Assert.Contains(articul, Shown(list, Helper.context.Products.Find(product.Id)!));
    }

    [AvaloniaFact]
    public void NegativeCostSavesNothing()
    {
        var count = Helper.context.Products.Count();
        var form = Click(Click(Show(new MainWindow()), "Продукты"), "Добавить");
        Field(form, "Минимальная стоимость для партнёра").Text = "-3";
        // A cost of -3 keeps the form open, since Click returns the last window opened.
        Assert.Same(form, Click(form, "Сохранить"));
        Assert.True(form.IsVisible);
        Assert.Equal(count, Helper.context.Products.Count());
    }

    [AvaloniaFact]
    public void EditUpdatesTheRowAndBackCancelsTheEdits()
    {
        var product = Product();
        var form = DoubleTap(Click(Show(new MainWindow()), "Продукты"), product);
        Assert.Equal((product.Name, "0012345", "1.5"),
            (Field(form, "Наименование").Text, Field(form, "Артикул").Text, Field(form, "Минимальная стоимость для партнёра").Text));
        Field(form, "Наименование").Text = "Изменён " + product.Id;
        Assert.IsType<ProductsWindow>(Click(form, "Сохранить"));
        // A fresh context confirms the rename reached the database.
        Assert.Equal("Изменён " + product.Id, new SolrerexContext().Products.Single(x => x.Id == product.Id).Name);

        form = DoubleTap(Click(Show(new MainWindow()), "Продукты"), product);
        Field(form, "Минимальная стоимость для партнёра").Text = "99";
        Field(form, "Наименование").Text = "Отменён";
        // Back must drop the edits to cost and name.
        Assert.IsType<ProductsWindow>(Click(form, "Назад"));
        // Saving the shared context afterwards shows nothing cancelled was left pending: cost
        // stays 1.5 and the stored name stays the first edit.
        Helper.context.SaveChanges();
        Assert.Equal((1.5f, "Изменён " + product.Id), (product.MinCost, new SolrerexContext().Products.Single(x => x.Id == product.Id).Name));
    }

    [AvaloniaFact]
    public void HistoryListsOnlyTheSelectedProductsSales()
    {
        var product = Product();
        // A second product with its own sale, which the history must leave out.
        Sold(7);
        var window = Click(Show(new MainWindow()), "Продукты");
        One<ListBox>(window).SelectedItem = product;
        var history = Click(window, "История");
        Assert.Equal(product.Id, Assert.IsType<PartnerProduct>(Assert.Single(One<ListBox>(history).Items)).Product);
        Assert.IsType<ProductsWindow>(Click(history, "Назад"));
    }
}
