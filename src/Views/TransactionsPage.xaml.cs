/*
 * Binds the page to the transaction view model it receives and runs that model's transactions
 * command whenever the page appears.
 */
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class TransactionsPage : ContentPage
{
    private readonly TransactionViewModel _vm;
    public TransactionsPage(TransactionViewModel vmodel)
    {
        _vm = vmodel;
        InitializeComponent();
        BindingContext = _vm;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
         // Runs on every appearance, not only the first, and passes the page itself as the command
         // parameter.
         _vm.GetMyTransactionsCommand.Execute(this);
    }
}
