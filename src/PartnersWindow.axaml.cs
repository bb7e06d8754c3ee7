/*
 * Shows the partner list and routes to the add, edit, history and main windows. Each navigation
 * opens the next window and then closes this one.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Threading;
using Microsoft.EntityFrameworkCore;
using Npgsql;
using solrerex.Context;
using solrerex.Models;

namespace solrerex;

public partial class PartnersWindow : Window
{
    public PartnersWindow()
    {
        InitializeComponent();
        // The query is bound without ToList, so it runs when the list enumerates it. The Include
        // of TypeNavigation lets AddPartner read partner.TypeNavigation.Name.
        Partners.ItemsSource = Helper.context.Partners.Include(x => x.TypeNavigation).Include(x => x.PartnerProducts);
    }
    private void Button_Click_Add(object sender, RoutedEventArgs args)
    {
        var addPartner = new AddPartner();
        addPartner.Show();
        Close();
    }
    private void Button_Click_Back(object sender, RoutedEventArgs args)
    {
        var mainWindow = new MainWindow();
        mainWindow.Show();
        Close();
    }
    private void ListBox_DoubleTapped(object? sender, RoutedEventArgs args)
    {
        // A double tap opens the editor only when a Partner is selected.
        if (Partners.SelectedItem is Partner partner)
        {
            var editPartner = new AddPartner(partner);
            editPartner.Show();
            Close();
        }
    }
    private void Button_Click_History(object? sender, RoutedEventArgs args)
    {
        if (Partners.SelectedItem != null)
        {
            var partner = Partners.SelectedItem as Partner;

            // This window, the selected partner's Id and 0 are passed to History.
            var history = new History(this, partner.Id, 0);
            history.Show();
            Close();
        }
    }
}
