/*
 * Code-behind for a XAML page that receives its view model through the constructor and binds the
 * page to it.
 */
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class ResetPasswordPage
{
    private readonly ResetPasswordViewModel _vm;
    public ResetPasswordPage(ResetPasswordViewModel vmodel)
    {
        _vm = vmodel;
        InitializeComponent();
        // Bindings in the page's markup resolve against this injected view model.
        BindingContext = _vm;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
    }
}
