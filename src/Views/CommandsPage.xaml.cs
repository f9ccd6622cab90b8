/*
 * A MAUI page binds its XAML to a view model passed to its constructor and reloads ticket orders
 * whenever it becomes visible.
 */
using System.Runtime.CompilerServices;
using Microsoft.Maui.Handlers;
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class CommandsPage : ContentPage
{
    private readonly CommandViewModel vm;

    public CommandsPage(CommandViewModel vmodel)
    {
        vm = vmodel;
        InitializeComponent();
        BindingContext = vm;
    }

    protected override void OnAppearing()
    {
        // Runs on every appearance, not just the first, and passes this page as the command
        // parameter.
        vm.LoadTicketOrdersCommand.Execute(this);

        base.OnAppearing();
    }
}
