/*
 * Creates a new product or edits an existing one in a window whose ProductPanel is bound to a
 * Product, with product types from the shared Helper.context offered in the combo box. The
 * parameterless constructor starts a fresh product with a random seven-digit articul, while the
 * other edits the given product and remembers its MinCost. Save adds or updates the product
 * depending on whether Id is zero; both buttons then return to ProductsWindow.
 */
using System;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using solrerex.Context;
using solrerex.Models;

namespace solrerex;

public partial class AddProduct : Window
{

    private float _minCostBackup;
    private Product _product;

    public AddProduct()
    {
        InitializeComponent();
        _product = new Product();
        _product.Articul = GenerateArticul();
        
        _minCostBackup = 0f;
        
        
        ProductTypeComboBox.ItemsSource = Helper.context.ProductTypes;
        ProductPanel.DataContext = _product;
    }
    
    public AddProduct(Product product)
    {
        InitializeComponent();
        _product = product;
        _minCostBackup = product.MinCost;
        
        ProductTypeComboBox.ItemsSource = Helper.context.ProductTypes;
        ProductPanel.DataContext = _product;
    }

    private string GenerateArticul()
    {
        Random random = new Random();
        var articul = "";
        for (int i = 0; i < 7; i++)
        {
            articul += random.Next(10).ToString();
        }

        // Compares against stored products and, on a clash, recurses for a new seven-digit string,
        // keeping leading zeros such as "0042817".
        var check = Helper.context.Products.Where(x => x.Articul == articul).Count();
        if (check > 0)
        {
            articul = GenerateArticul();
        }

        return articul;
    }

    private void Button_Click_Back(object? sender, RoutedEventArgs args)
    {
        // Put back the MinCost held when the window opened, since edits went into the bound
        // product itself.
        _product.MinCost = _minCostBackup;
        // A stored product is read again, so the edits cancelled here are not saved later.
        if (_product.Id != 0) Helper.context.Entry(_product).Reload();
        var window = new ProductsWindow();
        window.Show();
        this.Close();
    }

    private void Button_Click_Save(object? sender, RoutedEventArgs args)
    {
        // With a negative MinCost the window stays open and nothing is saved.
        if (_product.MinCost >= 0)
        {
            if (_product.Id == 0)
            {
                Helper.context.Products.Add(_product);
                Helper.context.SaveChanges();
            }
            else
            {
                Helper.context.Products.Update(_product);
                Helper.context.SaveChanges();
            }

            

            var window = new ProductsWindow();
            window.Show();
            this.Close();
        }
    }
}
