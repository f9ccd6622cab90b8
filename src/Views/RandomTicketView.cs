/*
 * Lays out one ticket card in code, binding its labels to the ticket in BindingContext and its
 * button to the enclosing view model's buy command.
 */
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

/// <summary>
/// One ticket on sale: its amount, serial and code, and the Buy button of the page's view model.
/// </summary>
public class RandomTicketView : ContentView
{
    public RandomTicketView()
    {
        var amount = new Label { FontAttributes = FontAttributes.Bold };
        // An Amount of 500 shows as 500 CFA.
        amount.SetBinding(Label.TextProperty, new Binding("Amount", stringFormat: "{0} CFA"));
        var serial = new Label();
        serial.SetBinding(Label.TextProperty, new Binding("SerialNumber"));
        var code = new Label();
        code.SetBinding(Label.TextProperty, new Binding("Code"));

        var buy = new Button();
        buy.SetDynamicResource(Button.TextProperty, "Buy");
        buy.SetDynamicResource(VisualElement.BackgroundColorProperty, "ThemeGreenColor");
        // The card's own BindingContext is the ticket, so the command is found by walking up to
        // the nearest ancestor whose BindingContext is a RandomTicketViewModel.
        buy.SetBinding(Button.CommandProperty, new Binding(nameof(RandomTicketViewModel.BuyCommand), source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(RandomTicketViewModel))));
        // Passes the ticket itself as the parameter BuyAsync receives.
        buy.SetBinding(Button.CommandParameterProperty, new Binding("."));

        Content = new Border
        {
            Margin = new Thickness(5),
            Padding = new Thickness(10),
            Content = new VerticalStackLayout { Spacing = 5, Children = { amount, serial, code, buy } }
        };
    }
}
