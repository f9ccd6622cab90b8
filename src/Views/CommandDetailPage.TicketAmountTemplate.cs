/*
 * Builds a row view showing a bold FCFA amount beside its ticket count, read from the Key and
 * Value of whatever object becomes its binding context.
 */
namespace WELNOVEX.Views;

public partial class CommandDetailPage : ContentPage
{
    #region "Methode"

    private sealed class TicketAmountTemplate
    {
        /// <summary>
        /// Creates a new layout and labels on every call, so no views are shared between rows.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var layout = new HorizontalStackLayout() { Spacing = 20D };

            var amountLabel = new Label() { FontAttributes = FontAttributes.Bold };
            // For example, Key 500 and Value 3 display as "500 FCFA :" and "3 tickets".
            amountLabel.SetBinding(Label.TextProperty, new Binding("Key", stringFormat: "{0} FCFA :"));
            layout.Children.Add(amountLabel);

            var ticketsLabel = new Label();
            ticketsLabel.SetBinding(Label.TextProperty, new Binding("Value", stringFormat: "{0} tickets"));
            layout.Children.Add(ticketsLabel);

            return layout;
        }
    }
    #endregion
}
