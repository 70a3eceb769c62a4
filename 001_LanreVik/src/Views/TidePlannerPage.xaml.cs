/*
 * Page code-behind whose tap handler writes today's date into the view model when the picker
 * already shows today, then moves focus back onto the date picker.
 */
using LanreVik.Models;
using LanreVik.ViewModels;
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace LanreVik.Views;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TidePlannerPage : ContentPage
{
    public TidePlannerPage()
    {
        InitializeComponent();
    }

    void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        if(datePicker.Date == DateTime.Today)
        {
            tidePlannerViewModel.DiveDate = DateTime.Today;
        }

        // Unfocusing first means the following Focus call always starts from an unfocused picker,
        // even when it already had focus.
        if(datePicker.IsFocused)
        {
            datePicker.Unfocus();
        }

        datePicker.Focus();
    }

}
