/*
 * Shows a page whose XAML bindings read from the view model passed to its constructor.
 */
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class ComputeWinningPage : ContentPage
{
    private readonly ComputeWinningViewModel _vm;

    public ComputeWinningPage(ComputeWinningViewModel vmodel)
    {
        _vm = vmodel;
        InitializeComponent();
        BindingContext = _vm;
    }
}
