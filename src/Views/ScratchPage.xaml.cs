/*
 * Shows a page bound to an injected view model and passes a sold ticket on to that view model.
 */
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class ScratchPage : ContentPage
{
    private readonly ScratchViewModel _vm;
    public ScratchPage(ScratchViewModel vmodel)
	{
        _vm = vmodel;
        InitializeComponent();
		BindingContext = _vm;
	}
	/// <summary>
	/// Keeps no ticket state of its own; the view model holds it.
	/// </summary>
	public void SetProperties(SoldTicketDto ticket)
	{
		_vm.SetProperties(ticket);
	}
}
