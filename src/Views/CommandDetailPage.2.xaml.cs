using System.Text.Json;
using System.Net.Http.Headers;
using System.Threading.Channels;
using WELNOVEX.Utilities;
using Microsoft.Maui.Graphics;
using Microsoft.Maui;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Controls;
using WELNOVEX.Services;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.IO.Compression;
using WELNOVEX.MaterialDesign;
using Microsoft.Maui.Graphics.Text;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.PlatformConfiguration;
using SView = Microsoft.Maui.Controls.View;
using SColor = Microsoft.Maui.Graphics.Color;
namespace WELNOVEX.Views;

public partial class CommandDetailPage : ContentPage
{
    #region "Methode"

    private sealed class TicketAmountTemplate
    {
        /// <summary>
        /// Builds a new layout on each call, so every row gets its own labels rather than sharing
        /// one instance. The row's item must expose Key and Value properties.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var layout = new HorizontalStackLayout() { Spacing = 20D };

            var amountLabel = new Label() { FontAttributes = FontAttributes.Bold };
            // No source is set, so the binding resolves against the row's BindingContext. A Key of
            // 5000 shows as "5000 FCFA :".
            amountLabel.SetBinding(Label.TextProperty, new Binding("Key", stringFormat: "{0} FCFA :"));
            layout.Children.Add(amountLabel);

            var ticketsLabel = new Label();
            // A Value of 3 shows as "3 tickets".
            ticketsLabel.SetBinding(Label.TextProperty, new Binding("Value", stringFormat: "{0} tickets"));
            layout.Children.Add(ticketsLabel);

            return layout;
        }
    }
    #endregion
}
