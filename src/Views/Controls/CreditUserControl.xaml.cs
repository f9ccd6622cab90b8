/*
 * Shows a content view whose bindings use a CreditControlViewModel, which is passed in or fetched
 * from ServiceHelper.
 */
using WELNOVEX.MaterialDesign;
using WELNOVEX.Utilities;
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views.Controls;

public partial class CreditUserControl : ContentView
{

    private readonly CreditControlViewModel _vm;

    public CreditUserControl(CreditControlViewModel vmodel)
    {
        _vm = vmodel;
        InitializeComponent();
        BindingContext = _vm;

    }

    /// <summary>
    /// A parameterless constructor lets markup create this control, so the view model comes from
    /// ServiceHelper.
    /// </summary>
    public CreditUserControl()
           : this(ServiceHelper.GetService<CreditControlViewModel>())
    {
    }
}
