/*
 * Lists products from the shared context and moves to other windows: add, edit on double tap,
 * sales history of the selected product, or back to the main window. Each move opens the new
 * window before closing this one.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Microsoft.EntityFrameworkCore;
using solrerex.Context;
using solrerex.Models;

namespace solrerex;

public partial class ProductsWindow : Window
{
    public ProductsWindow()
    {
        InitializeComponent();
        // The query runs when the list reads it and loads each product's type alongside it.
        Products.ItemsSource = Helper.context.Products.Include(x => x.TypeNavigation);
    }
    private void Button_Click_Add(object sender, RoutedEventArgs args)
    {
        var addProduct = new AddProduct();
        addProduct.Show();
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
        // Nothing happens when no product is selected.
        if (Products.SelectedItem is Product product)
        {
            var editProduct = new AddProduct(product);
            editProduct.Show();
            Close();
        }
    }
    private void Button_Click_History(object? sender, RoutedEventArgs args)
    {
        if (Products.SelectedItem is Product product)
        {
            var history = new History(this, 0, product.Id);
            history.Show();
            Close();
        }
    }
}
