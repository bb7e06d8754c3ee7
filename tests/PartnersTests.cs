/*
 * Drives the partner screens against the shared database: list rows, the discount thresholds,
 * adding, editing with cancel, and the per-partner history. Rows made by Sold carry unique names,
 * so lookups find them among earlier data.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Microsoft.EntityFrameworkCore;
using solrerex.Context;
using solrerex.Models;
using Xunit;
using static solrerex.Tests.Ui;

namespace solrerex.Tests;

public class PartnersTests
{
    [AvaloniaFact]
    public void ListShowsEveryPartnerWithDiscount()
    {
        // A total of 10000 meets the lowest threshold, so the row shows 5%; the other texts come
        // from the fields Sold sets.
        var partner = Sold(6000, 4000);
        var window = Click(Show(new MainWindow()), "Партнёры");
        Assert.Equal(new[] { $"{partner.TypeNavigation!.Name} | {partner.Name}", "5%", "Иванов И. И.", "79120000000", "3" },
            Shown(window, partner));
    }

    [Fact]
    public void DiscountFollowsTotalAmount()
    {
        // Each pair checks one side of a threshold, and the empty case gives 0; this is a plain
        // Fact because no window is shown.
        foreach (var (amounts, discount) in new[] { (new[] { 9999 }, 0), (new[] { 4000, 6000 }, 5), (new[] { 49999 }, 5),
                     (new[] { 50000 }, 10), (new[] { 299999 }, 10), (new[] { 300000 }, 15), (new int[0], 0) })
        {
            var partner = new Partner { PartnerProducts = amounts.Select(x => new PartnerProduct { Amount = x }).ToList() };
            Assert.Equal(discount, partner.Discount);
        }
    }

    [AvaloniaFact]
    public void AddStoresEveryFieldWithPhoneAsDigits()
    {
        var form = Click(Click(Show(new MainWindow()), "Партнёры"), "Добавить");
        // The form's one type box holds every partner type; selecting index 1 requires at least
        // two.
        var types = One<ComboBox>(form);
        Assert.Equal(Helper.context.PartnerTypes.Count(), types.ItemCount);
        types.SelectedIndex = 1;
        var name = "Новый " + Guid.NewGuid();
        Field(form, "Наименование").Text = name;
        Field(form, "Рейтинг").Text = "7";
        Field(form, "Адрес").Text = "г. Пермь";
        Field(form, "ФИО директора").Text = "Петров П. П.";
        // The formatted phone must be stored as its eleven digits.
        Field(form, "Телефон").Text = "+7 (912) 345-67-89";
        Field(form, "E-mail").Text = "a@b.ru";
        var list = Click(form, "Сохранить");
        // AsNoTracking reads the stored row instead of an instance the shared context already
        // tracks.
        var partner = Helper.context.Partners.AsNoTracking().Single(x => x.Name == name);
        Assert.Equal(("г. Пермь", "Петров П. П.", "79123456789", "a@b.ru", (short)7),
            (partner.Address, partner.Director, partner.Phone, partner.Email, partner.Rating));
        Assert.Equal(((PartnerType)types.SelectedItem!).Id, partner.Type);
        // Find returns the tracked partner, the same instance the list queried from the shared
        // context.
        Assert.Contains(name, Shown(list, Helper.context.Partners.Find(partner.Id)!)[0]);
    }

    [AvaloniaFact]
    public void NegativeRatingOrBackSavesNothing()
    {
        var count = Helper.context.Partners.Count();
        var form = Click(Click(Show(new MainWindow()), "Партнёры"), "Добавить");
        Field(form, "Наименование").Text = "Отказ";
        Field(form, "Рейтинг").Text = "-1";
        // A rating of -1 must keep the form open; Click then returns the form because no new
        // window opened.
        Assert.Same(form, Click(form, "Сохранить"));
        Assert.True(form.IsVisible);
        Assert.IsType<PartnersWindow>(Click(form, "Назад"));
        // Neither the refused save nor Back may add a row.
        Assert.Equal(count, Helper.context.Partners.Count());
    }

    [AvaloniaFact]
    public void EditUpdatesTheRowAndBackCancelsTheEdits()
    {
        var partner = Sold();
        var form = DoubleTap(Click(Show(new MainWindow()), "Партнёры"), partner);
        Assert.Equal(partner.Name, Field(form, "Наименование").Text);
        Assert.Same(partner.TypeNavigation, One<ComboBox>(form).SelectedItem);
        Field(form, "Наименование").Text = "Изменён " + partner.Id;
        Field(form, "Рейтинг").Text = "9";
        Assert.IsType<PartnersWindow>(Click(form, "Сохранить"));
        // A fresh context reads the database, not the shared context's cached entity.
        var stored = new SolrerexContext().Partners.Single(x => x.Id == partner.Id);
        Assert.Equal(("Изменён " + partner.Id, (short)9), (stored.Name, stored.Rating));

        form = DoubleTap(Click(Show(new MainWindow()), "Партнёры"), partner);
        Field(form, "Рейтинг").Text = "1";
        Field(form, "Наименование").Text = "Отменён";
        // Index 3 requires at least four partner types.
        One<ComboBox>(form).SelectedIndex = 3;
        var list = Click(form, "Назад");
        // After Back the tracked partner must still hold the saved values, not the cancelled ones.
        Assert.Equal(("Изменён " + partner.Id, 9, stored.Type), (partner.Name, partner.Rating, partner.TypeNavigation!.Id));
        Assert.Contains("Изменён " + partner.Id, Shown(list, partner)[0]);
        // Flushing the shared context proves no cancelled edit was left pending.
        Helper.context.SaveChanges();
        stored = new SolrerexContext().Partners.Single(x => x.Id == partner.Id);
        Assert.Equal(("Изменён " + partner.Id, (short)9, partner.Type), (stored.Name, stored.Rating, stored.Type));
    }

    [AvaloniaFact]
    public void HistoryListsOnlyTheSelectedPartnersSales()
    {
        var partner = Sold(10, 20);
        Sold(30);
        var window = Click(Show(new MainWindow()), "Партнёры");
        // With nothing selected, History stays on the same window.
        Assert.Same(window, Click(window, "История"));
        One<ListBox>(window).SelectedItem = partner;
        var history = Click(window, "История");
        // Ordered by Id, the history must hold exactly this partner's two sales and not the 30
        // sold to the other partner.
        Assert.Equal(partner.PartnerProducts.OrderBy(x => x.Id), One<ListBox>(history).Items.Cast<PartnerProduct>().OrderBy(x => x.Id));
        Assert.IsType<PartnersWindow>(Click(history, "Назад"));
    }
}
