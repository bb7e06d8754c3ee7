/*
 * Boots App on the headless platform and gives tests user-level actions: show, click by caption,
 * double tap a list item, find fields and read a row's texts, plus a helper that stores sales.
 * Each action drains the dispatcher queue, then returns the window that opened last, as recorded
 * by a static class handler; tests run one at a time because that record and the context are
 * shared.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.Threading;
using Avalonia.VisualTree;
using solrerex.Context;
using solrerex.Models;

[assembly: Avalonia.Headless.AvaloniaTestApplication(typeof(solrerex.Tests.Ui))]
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace solrerex.Tests;

/// <summary>Starts the real App headless and drives its windows as a user would.</summary>
public static class Ui
{
    /// <summary>
    /// Holds the latest window to fire WindowOpened and keeps that value until another window
    /// opens.
    /// </summary>
    static Window? opened;

    public static AppBuilder BuildAvaloniaApp()
    {
        // Registered as the app is built, so windows shown afterwards are caught.
        Window.WindowOpenedEvent.AddClassHandler<Window>((window, _) => opened = window);
        return AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
    }

    public static T Show<T>(T window) where T : Window
    {
        window.Show();
        Dispatcher.UIThread.RunJobs();
        return window;
    }

    /// <summary>Clicks the button with this caption and returns the window that is open after it.</summary>
    public static Window Click(Window window, string caption)
    {
        window.GetLogicalDescendants().OfType<Button>().Single(x => Equals(x.Content, caption))
            .RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Dispatcher.UIThread.RunJobs();
        // If the click opened nothing, this is still the window opened before, which is how tests
        // see a refused save stay on its form.
        return opened!;
    }

    public static Window DoubleTap(Window window, object item)
    {
        var list = One<ListBox>(window);
        list.SelectedItem = item;
        // Raises the double tap the list handles, with no pointer event behind it.
        list.RaiseEvent(new TappedEventArgs(InputElement.DoubleTappedEvent, null!));
        Dispatcher.UIThread.RunJobs();
        return opened!;
    }

    public static TextBox Field(Window window, string watermark)
        => window.GetLogicalDescendants().OfType<TextBox>().Single(x => x.Watermark == watermark);

    public static T One<T>(Window window) => window.GetLogicalDescendants().OfType<T>().Single();

    /// <summary>The texts that the list shows for one item.</summary>
    public static string[] Shown(Window window, object item)
    {
        var list = One<ListBox>(window);
        // Scrolling first makes sure the item has a container to read from.
        list.ScrollIntoView(item);
        Dispatcher.UIThread.RunJobs();
        return list.ContainerFromItem(item)!.GetVisualDescendants().OfType<TextBlock>()
            .Select(x => x.Text ?? "").ToArray();
    }

    /// <summary>Stores a partner with one sale of a new product for each amount.</summary>
    public static Partner Sold(params int[] amounts)
    {
        // The Guid keeps the name unique; First requires at least one partner type and one product
        // type already stored.
        var partner = new Partner
        {
            Name = "Партнёр " + Guid.NewGuid(), Rating = 3, Director = "Иванов И. И.", Phone = "79120000000",
            TypeNavigation = Helper.context.PartnerTypes.First()
        };
        foreach (var amount in amounts)
        {
            partner.PartnerProducts.Add(new PartnerProduct
            {
                Amount = amount, SellDate = new DateOnly(2026, 5, 17),
                ProductNavigation = new Product
                {
                    Name = "Продукт " + Guid.NewGuid(), Articul = "0012345", MinCost = 1.5f,
                    TypeNavigation = Helper.context.ProductTypes.First()
                }
            });
        }
        // One SaveChanges inserts the partner, its sales and their new products, and sets their
        // Ids.
        Helper.context.Partners.Add(partner);
        Helper.context.SaveChanges();
        return partner;
    }
}
