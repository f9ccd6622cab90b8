/*
 * Page whose XAML bindings resolve against a view model handed in through the constructor.
 */
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class AddCommandPage : ContentPage
{
    readonly AddCommandViewModel vm;

    public AddCommandPage(AddCommandViewModel vmodel)
    {
        vm = vmodel;
        InitializeComponent();
        // Assigned after InitializeComponent, so the XAML elements it created inherit this
        // context.
        BindingContext = vm;        
    }
}
