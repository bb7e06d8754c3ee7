/*
 * Shows a list of partner–product sale records from the shared database context, loading each
 * record's partner and product along with it. The constructor with arguments can narrow the list
 * by product, by partner or by both, and stores a small code for the kind of window that opened
 * it. The back button reads that code, opens a new window of the matching kind, then closes this
 * one.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Styling;
using Microsoft.EntityFrameworkCore;
using solrerex.Context;
using solrerex.Models;

namespace solrerex;

public partial class History : Window
{
    /// <summary>
    /// Code for the window Back returns to: 0 is the main window, 1 the products window, 2 the
    /// partners window.
    /// </summary>
    private short _previousWindow;

    public History()
    {
        InitializeComponent();
        _previousWindow = 0;
        HistoryBox.ItemsSource = (Helper.context.PartnerProducts
                                         .Include(x => x.PartnerNavigation)
                                         .Include(x => x.ProductNavigation));
    }

    public History(Window previousWindow, int partnerId, int productId)
    {
        InitializeComponent();

        // Any other window type leaves the code at 0, so Back then opens the main window.
        if (previousWindow is ProductsWindow)
        {
            _previousWindow = 1;
        }
        else if (previousWindow is PartnersWindow)
        {
            _previousWindow = 2;
        }

        // An id of 0 means no filter on it. For example, product 5 with partner 0 lists every sale
        // of product 5, while product 5 with partner 3 lists only partner 3's sales of it.
        if (productId != 0)
        {
            var sales = Helper.context.PartnerProducts.Where(x => x.Product == productId);
            if (partnerId != 0)
            {
                sales = sales.Where(x => x.Partner == partnerId);
            }
            // The Include calls load each row's partner and product in the same query, so the list
            // can show their data.
            HistoryBox.ItemsSource = (sales.Include(x => x.PartnerNavigation)
                                             .Include(x => x.ProductNavigation));
        }
        else if (partnerId != 0)
        {
            HistoryBox.ItemsSource = (Helper.context.PartnerProducts
                                             .Where(x => x.Partner == partnerId)
                                             .Include(x => x.PartnerNavigation)
                                             .Include(x => x.ProductNavigation));
        }
        else
        {
            HistoryBox.ItemsSource = (Helper.context.PartnerProducts
                                             .Include(x => x.PartnerNavigation)
                                             .Include(x => x.ProductNavigation));
        }

    }
    
    private void Button_Click_Back(object sender, RoutedEventArgs args)
    {
        // Back always creates a new instance of the target window rather than returning to the one
        // that opened this window.
        if (_previousWindow == 0)
        {
            MainWindow window = new();
            window.Show();
        }
        else if (_previousWindow == 1)
        {
            ProductsWindow window = new();
            window.Show();
        }
        else if (_previousWindow == 2)
        {
            PartnersWindow window = new();
            window.Show();
        }

        Close();
    }
    
}
