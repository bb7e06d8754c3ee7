/*
 * Main menu: each of the three button handlers creates a new products, partners or history window,
 * shows it, and then closes this menu, so navigation only ever leaves this window.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace solrerex
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Button_Click_Products(object sender, RoutedEventArgs args)
        {
            var productsWindow = new ProductsWindow();
            productsWindow.Show();
            // Close is called after Show, so the new window is already on screen when this menu
            // closes.
            Close();
        }
        private void Button_Click_Partners(object sender, RoutedEventArgs args)
        {
            var partnersWindow = new PartnersWindow();
            partnersWindow.Show();
            Close();
        }

        private void Button_Click_History(object sender, RoutedEventArgs args)
        {
            var history = new History();
            history.Show();
            Close();
        }
    }
}
