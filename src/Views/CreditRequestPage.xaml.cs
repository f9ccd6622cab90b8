/*
 * Page that stores the injected view model and makes it the binding context for its XAML.
 */
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class CreditRequestPage : ContentPage
{
    private readonly CreditRequestViewModel _vm;

    public CreditRequestPage(CreditRequestViewModel vmodel)
    {
        _vm = vmodel;
        InitializeComponent();
        BindingContext = _vm;
    }
}
