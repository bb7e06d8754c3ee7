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
            var ProductsWindow = new ProductsWindow();
            // Each handler shows the next screen before closing the menu, so the app always has at
            // least one window open during the switch.
            ProductsWindow.Show();
            Close();
        }
        private void Button_Click_Partners(object sender, RoutedEventArgs args)
        {
            var PartnersWindow = new PartnersWindow();
            PartnersWindow.Show();
            Close();
        }

        private void Button_Click_History(object sender, RoutedEventArgs args)
        {
            var History = new History();
            History.Show();
            Close();
        }
    }
}
