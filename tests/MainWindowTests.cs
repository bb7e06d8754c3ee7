/*
 * Checks that the main menu opens the partners, history and products windows, that each Back
 * button returns to a main window, and that the full history shows every sale.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Xunit;
using static solrerex.Tests.Ui;

namespace solrerex.Tests;

public class MainWindowTests
{
    [AvaloniaFact]
    public void EachButtonOpensItsWindowAndBackReturns()
    {
        Window menu = Show(new MainWindow());
        Assert.Equal("Главная страница", menu.Title);
        // Click returns the window opened last, so each step asserts its type before clicking the
        // next button.
        menu = Click(Assert.IsType<PartnersWindow>(Click(menu, "Партнёры")), "Назад");
        menu = Click(Assert.IsType<History>(Click(Assert.IsType<MainWindow>(menu), "История")), "Назад");
        menu = Click(Assert.IsType<ProductsWindow>(Click(Assert.IsType<MainWindow>(menu), "Продукты")), "Назад");
        Assert.IsType<MainWindow>(menu);
    }

    [AvaloniaFact]
    public void AllHistoryListsEverySale()
    {
        var sale = Sold(120, 80).PartnerProducts.ToList();
        var history = Click(Show(new MainWindow()), "История");
        foreach (var x in sale)
        {
            // Each row shows partner name, product name, amount and sale date, in that order.
            Assert.Equal(new[] { x.PartnerNavigation!.Name, x.ProductNavigation!.Name, x.Amount.ToString(), x.SellDate.ToString() },
                Shown(history, x));
        }
        Assert.IsType<MainWindow>(Click(history, "Назад"));
    }
}
