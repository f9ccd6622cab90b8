/*
 * Binds the page to its injected view model and runs that view model's preview command whenever
 * the page appears.
 */
using WELNOVEX.Utilities;
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class PreviewReportPage : ContentPage
{
	private readonly PreviewReportViewModel _vm;

    public PreviewReportPage(PreviewReportViewModel vmodel)
	{
		_vm = vmodel;
		InitializeComponent();
        BindingContext = _vm;
	}

    protected override void OnAppearing()
    {
        base.OnAppearing();
		// Runs on every appearance rather than once in the constructor, passing this page as the
		// command parameter.
		_vm.GetPreviewCommand.Execute(this);
    }
}
