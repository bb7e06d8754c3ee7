/*
 * A window that both adds and edits partner records through the shared Helper.context database
 * context. The parameterless constructor opens an empty form. The other constructor stores the
 * given partner, fills the fields from it and relabels the action button. Edit_Click branches on
 * whether a partner was stored: it writes the trimmed form values into a new or a looked-up
 * entity, saves, and returns to the partners list. Any exception's text is shown in the validation
 * block instead.
 */
using System;
using System.Text.RegularExpressions;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Microsoft.EntityFrameworkCore;
using solrerex.Context;
using solrerex.Models;

namespace solrerex;

public partial class AddPartner : Window
{
    public AddPartner()
    {
        InitializeComponent();
        // Types are collected from existing partners, so a type that no partner uses yet never
        // appears in the list.
        Types.ItemsSource = Helper.context.Partners.Select(x => x.TypeNavigation).Distinct().ToList();
    }

    public AddPartner(Partner partner)
    {
        InitializeComponent();
        Types.ItemsSource = Helper.context.Partners.Select(x => x.TypeNavigation).Distinct().ToList();
        this.partner = partner;

        // The type is matched by name among the listed items; if none matches, SelectedItem stays
        // null.
        Types.SelectedItem = Types.ItemsSource.Cast<PartnerType>().FirstOrDefault(x => x.Name == partner.TypeNavigation.Name);
        Name.Text = partner.Name;
        RatingBox.Text = partner.Rating.ToString();
        Phone.Text = partner.Phone;
        Director.Text = partner.Director;
        Address.Text = partner.Address;
        edit.Content = "Изменить";
    }

    private void Button_Click_Back(object sender, RoutedEventArgs args)
    {
        var partners = new PartnersWindow();
        partners.Show();
        Close();
    }

    private void Edit_Click(object sender, RoutedEventArgs args)
    {
        try
        {
            if (partner == null)
            {
                // Every non-digit is stripped, so "+7 (912) 345-67-89" is stored as "79123456789".
                var phone = Regex.Replace(Phone.Text.Trim(), @"[^\d]*", "");
                Partner newPartner = new();
                if (newPartner != null)
                {
                    newPartner.TypeNavigation = (PartnerType)Types.SelectedItem;
                    newPartner.Name = Name.Text.Trim();
                    // Non-numeric text or a value outside -32768..32767 throws here, and the catch
                    // below shows the error.
                    newPartner.Rating = Convert.ToInt16(RatingBox.Text);
                    newPartner.Phone = phone;
                    newPartner.Director = Director.Text.Trim();
                    newPartner.Address = Address.Text.Trim();
                    Helper.context.Partners.Add(newPartner);
                    Helper.context.SaveChanges();
                    // Id is read only after SaveChanges, so it shows the value stored for the new
                    // row.
                    Id.Text = newPartner.Id.ToString();
                    var partners = new PartnersWindow();
                    partners.Show();
                    Close();
                }
            }
            else if (partner != null)
            {
                var phone = Regex.Replace(Phone.Text.Trim(), @"[^\d]*", "");
                // Edits go to the entity found by key in the shared context; if none is found,
                // nothing is saved and the window stays open.
                var stored = Helper.context.Partners.Find(partner.Id);
                if (stored != null)
                {
                    stored.TypeNavigation = (PartnerType)Types.SelectedItem;
                    stored.Name = Name.Text.Trim();
                    stored.Rating = Convert.ToInt16(RatingBox.Text);
                    stored.Phone = phone;
                    stored.Director = Director.Text.Trim();
                    stored.Address = Address.Text.Trim();

                    Helper.context.SaveChanges();

                    var partners = new PartnersWindow();
                    partners.Show();
                    Close();
                }
            }
        }
        catch (Exception ex)
        {
            // The full exception text, including the stack trace, is shown to the user.
            validation.Text = ex.ToString();
        }
    }
}
