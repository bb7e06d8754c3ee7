/*
 * Shows a form for creating a new partner or editing a given one, binding the panel to a Partner
 * and the type list to the shared context's partner types. Back restores the rating and reloads a
 * stored partner before returning to the partners window. Save runs only for a non-negative
 * rating, cleans the phone, then adds or updates and saves.
 */
using System.Text.RegularExpressions;
using Avalonia.Controls;
using Avalonia.Interactivity;
using solrerex.Context;
using solrerex.Models;

namespace solrerex;

public partial class AddPartner : Window
{
    //резервная копия рейтинга при редактировании 
    private short _ratingBackup;
    //для того, чтобы можно было выполнять редактирование
    private Partner _partner;
    //устанавливаем данные для окна
    public AddPartner()
    {
        InitializeComponent();
        // A new partner keeps Id 0, which Back and Save use to tell it from a stored one.
        _partner = new Partner();
        _ratingBackup = 0;
        PartnerTypeComboBox.ItemsSource = Helper.context.PartnerTypes;
        PartnerPanel.DataContext = _partner;
    }

    public AddPartner(Partner partner)
    {
        InitializeComponent();
        _partner = partner;
        // Bound controls change the partner directly, so the rating is kept to restore on Back.
        _ratingBackup = partner.Rating;
        PartnerTypeComboBox.ItemsSource = Helper.context.PartnerTypes;
        PartnerPanel.DataContext = _partner;
    }
    private void Button_Click_Back(object sender, RoutedEventArgs args)
    {
        _partner.Rating = _ratingBackup;
        // A stored partner is read again, so the edits cancelled here are not saved later.
        if (_partner.Id != 0) Helper.context.Entry(_partner).Reload();
        PartnersWindow partnersWindow = new PartnersWindow();
        partnersWindow.Show();
        Close();
    }
    
    private void Button_Click_Save(object sender, RoutedEventArgs args)
    {
        if (_partner.Rating >= 0)
        {
            // Every non-digit is removed, e.g. "+7 (900) 12" becomes "790012"; a null phone
            // becomes an empty string.
            _partner.Phone = Regex.Replace(_partner.Phone ?? "", @"[^\d]*", "");
            if (_partner.Id == 0) //новый партнер
            {
                Helper.context.Partners.Add(_partner);
                Helper.context.SaveChanges();
            }
            else //редактирование
            {
                Helper.context.Partners.Update(_partner);
                Helper.context.SaveChanges();
            }
            PartnersWindow partnersWindow = new PartnersWindow();
            partnersWindow.Show();
            Close();
        }   
    }
}
