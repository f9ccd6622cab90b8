/*
 * Builds the page's visual tree in code, with the bindings resolving against a new
 * ComputeWinningViewModel set as its binding context. The parameter grid binds numeric entries and
 * an algorithm picker to view model properties. Two bordered sections each add rows through a
 * bound command and list them in a CollectionView whose row template comes from a loader. A share
 * button runs ComputeCommand with the view model as its parameter.
 */
using WELNOVEX.ViewModels;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Syncfusion.Maui.Toolkit.TextInputLayout;

namespace WELNOVEX.Views
{
    public partial class ComputeWinningPage : ContentPage
    {
        private void InitializeComponent()
        {
            var rootScope = NameScope.GetNameScope(this) as NameScope ?? new NameScope();
            NameScope.SetNameScope(this, rootScope);

            SetDynamicResource(Page.TitleProperty, "Share");
            BindingContext = new ComputeWinningViewModel();

            var mainStack = new VerticalStackLayout();
            var scrollView = new ScrollView { Margin = new Thickness(15) };

            // Ticket parameters
            var parametersGrid = new Grid
            {
                ColumnSpacing = 5,
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star)
                },
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star)
                }
            };
            parametersGrid.Add(CreateNumericInput("TicketAmount", "TicketAmount"), 0, 1);
            parametersGrid.Add(CreateNumericInput("MinWinTicketCount", "MinWiningTicketCount"), 1, 1);
            parametersGrid.Add(CreateNumericInput("MaxWinTicketCount", "MaxWiningTicketCount"), 0, 3);
            parametersGrid.Add(CreateNumericInput("MaxWinAmount", "MaxWinAmount"), 1, 3);
            parametersGrid.Add(CreateNumericInput("MinWinAmount", "MinWinAmount"), 0, 5);
            parametersGrid.Add(CreateNumericInput("ReturnCount", "ReturnCount"), 1, 5);
            parametersGrid.Add(CreateNumericInput("OtherCharge", "OtherCharges"), 0, 7);

            var algorithmPicker = new Picker { VerticalOptions = LayoutOptions.Center };
            algorithmPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("Algorithm"));
            algorithmPicker.SetBinding(Picker.SelectedItemProperty, new Binding("SelectedAlgorithm"));
            var algorithmLayout = new SfTextInputLayout { Content = algorithmPicker };
            algorithmLayout.SetDynamicResource(SfTextInputLayout.HintProperty, "Algorithm");
            parametersGrid.Add(algorithmLayout, 1, 7);

            var sharePercentageLayout = CreateNumericInput("WinningSharePercentage", "WiningSharePercentage");
            parametersGrid.Add(sharePercentageLayout, 0, 9);
            Grid.SetColumnSpan(sharePercentageLayout, 2);
            mainStack.Children.Add(parametersGrid);

            // Custom winnings
            var customWinningsStack = new VerticalStackLayout();
            var customWinningsBorder = new Border { Padding = new Thickness(5) };

            var customWinningsTitle = CreateHeaderLabel("CustomWinnings");
            customWinningsTitle.Margin = new Thickness(0, 0, 0, 15);
            customWinningsTitle.HorizontalOptions = LayoutOptions.Center;
            customWinningsStack.Children.Add(customWinningsTitle);
            customWinningsStack.Children.Add(CreateDivider());

            var customWinningsInputGrid = new Grid
            {
                ColumnSpacing = 10,
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star)
                },
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star)
                }
            };
            customWinningsInputGrid.Add(CreateNumericInput("Count", "AddCustomWinningCount"), 0, 0);
            customWinningsInputGrid.Add(CreateNumericInput("Amount", "AddCustomWinningPrize"), 1, 0);

            var addCustomWinningButton = new Button { Text = "+", VerticalOptions = LayoutOptions.Start };
            addCustomWinningButton.SetBinding(Button.CommandProperty, new Binding("AddCustomWinningCommand"));
            addCustomWinningButton.SetValue(VisualElement.BackgroundColorProperty, Application.Current!.Resources["ThemeButtonColor"]);
            customWinningsInputGrid.Add(addCustomWinningButton, 0, 1);
            Grid.SetColumnSpan(addCustomWinningButton, 2);
            customWinningsStack.Children.Add(customWinningsInputGrid);

            var customWinningsView = new CollectionView
            {
                Margin = new Thickness(0, 15, 0, 15),
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 3 }
            };
            customWinningsView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("CustomWinnings"));

            var customWinningsLoader = new CustomWinningRowLoader
            {
                _scope0 = rootScope,
                _scope1 = rootScope,
                _scope2 = rootScope,
                _scope3 = rootScope,
                _scope4 = rootScope,
                _scope5 = rootScope,
                _scope6 = rootScope,
                _scope7 = rootScope,
                _scope8 = rootScope,
                _scope9 = rootScope,
                _scope10 = rootScope,
                _scope11 = rootScope,
                _scope12 = rootScope,
                _scope13 = rootScope,
                _scope14 = rootScope,
                _scope15 = rootScope,
                _scope16 = rootScope,
                _scope17 = rootScope,
                _scope18 = rootScope,
                _scope19 = rootScope,
                _scope20 = rootScope,
                _scope21 = rootScope,
                _scope22 = rootScope,
                _scope23 = rootScope,
                _scope24 = rootScope,
                _scope25 = rootScope,
                _scope26 = rootScope,
                _scope27 = rootScope,
                _scope28 = rootScope,
                _scope29 = rootScope,
                _scope30 = rootScope,
                _scope31 = rootScope,
                _scope32 = rootScope,
                _scope33 = rootScope,
                _scope34 = rootScope,
                _scope35 = rootScope,
                _scope36 = rootScope,
                _scope37 = rootScope,
                _scope38 = rootScope,
                _scope39 = rootScope,
                _scope40 = rootScope,
                _scope41 = rootScope,
                _scope42 = rootScope,
                _scope43 = rootScope,
                _scope44 = rootScope,
                _scope45 = rootScope,
                _scope46 = rootScope,
                _scope47 = rootScope,
                _scope48 = rootScope,
                _scope49 = rootScope,
                _scope50 = rootScope,
                _scope51 = rootScope,
                _scope52 = rootScope,
                _scope53 = rootScope,
                _scope54 = rootScope,
                _scope55 = rootScope,
                _scope56 = rootScope,
                _scope57 = rootScope,
                _scope58 = rootScope,
                _scope59 = rootScope,
                _scope60 = rootScope,
                _scope61 = rootScope,
                _scope62 = rootScope,
                _scope63 = rootScope,
                _scope64 = rootScope,
                _scope65 = rootScope,
                _scope66 = rootScope,
                _scope67 = rootScope,
                _scope68 = rootScope,
                _scope69 = rootScope,
                _scope70 = rootScope,
                _scope71 = rootScope,
                _scope72 = rootScope,
                _scope73 = rootScope,
                _scope74 = rootScope,
                _scope75 = rootScope,
                _scope76 = rootScope,
                _scope77 = rootScope,
                _scope78 = rootScope,
                _scope79 = rootScope,
                _scope80 = rootScope,
                _scope81 = rootScope,
                _scope82 = rootScope,
                _scope83 = rootScope,
                _scope84 = rootScope,
                _scope85 = rootScope,
                _scope86 = rootScope,
                _scope87 = rootScope,
                _scope88 = rootScope,
                _scope89 = rootScope,
                _scope90 = rootScope,
                _scope91 = rootScope,
                _scope92 = rootScope,
                _scope93 = rootScope,
                _scope94 = rootScope,
                _scope95 = rootScope,
                _scope96 = rootScope,
                _scope97 = rootScope,
                _scope98 = rootScope,
                _scope99 = rootScope,
                _scope100 = rootScope,
                _scope101 = rootScope,
                _scope102 = rootScope,
                _scope103 = rootScope,
                _scope104 = rootScope,
                _scope105 = rootScope,
                _scope106 = rootScope,
                _scope107 = rootScope,
                _scope108 = rootScope,
                _scope109 = rootScope,
                _scope110 = rootScope,
                _scope111 = rootScope,
                _scope112 = rootScope,
                _scope113 = rootScope,
                _scope114 = rootScope,
                _scope115 = rootScope,
                _scope116 = rootScope,
                _scope117 = rootScope,
                _scope118 = rootScope,
                _scope119 = rootScope,
                _scope120 = rootScope,
                _scope121 = rootScope,
                _scope122 = rootScope,
                _scope123 = rootScope,
                _scope124 = rootScope,
                _scope125 = rootScope,
                _scope126 = rootScope,
                _scope127 = rootScope,
                _scope128 = rootScope,
                _scope129 = rootScope,
                _scope130 = rootScope,
                _scope131 = rootScope,
                _scope132 = rootScope,
                _scope133 = rootScope,
                _scope134 = rootScope,
                _scope135 = rootScope,
                _scope136 = rootScope,
                _scope137 = rootScope,
                _scope138 = rootScope,
                _scope139 = rootScope,
                _scope140 = rootScope,
                _scope141 = rootScope,
                _scope142 = rootScope,
                _scope143 = rootScope,
                _scope144 = rootScope,
                _scope145 = rootScope,
                _scope146 = rootScope,
                _scope147 = rootScope,
                _scope148 = rootScope,
                _scope149 = rootScope,
                _scope150 = rootScope,
                _scope151 = rootScope,
                _scope152 = rootScope,
                _scope153 = rootScope,
                _scope154 = rootScope,
                _scope155 = rootScope,
                _scope156 = rootScope,
                _scope157 = rootScope,
                _scope158 = rootScope,
                _scope159 = rootScope,
                _scope160 = rootScope,
                _scope161 = rootScope,
                _scope162 = rootScope,
                _scope163 = rootScope,
                _scope164 = rootScope,
                _scope165 = rootScope,
                _scope166 = rootScope,
                _scope167 = rootScope,
                _scope168 = rootScope,
                _scope169 = rootScope,
                _scope170 = rootScope,
                _scope171 = rootScope,
                _scope172 = rootScope,
                _scope173 = rootScope,
                _scope174 = rootScope,
                _scope175 = rootScope,
                _scope176 = rootScope,
                _scope177 = rootScope,
                _scope178 = rootScope,
                _scope179 = rootScope,
                _scope180 = rootScope,
                _scope181 = rootScope,
                _scope182 = rootScope,
                _scope183 = rootScope,
                _scope184 = rootScope,
                _scope185 = rootScope,
                _scope186 = rootScope,
                _scope187 = rootScope,
                _scope188 = rootScope,
                _scope189 = rootScope,
                _scope190 = rootScope,
                _scope191 = rootScope,
                _scope192 = rootScope,
                _scope193 = rootScope,
                _scope194 = rootScope,
                _scope195 = rootScope,
                _scope196 = rootScope,
                _scope197 = rootScope,
                _scope198 = rootScope,
                _scope199 = rootScope,
                _scope200 = rootScope,
                _scope201 = rootScope,
                _scope202 = rootScope,
                _scope203 = rootScope,
                _scope204 = rootScope,
                _scope205 = rootScope,
                _scope206 = rootScope,
                _scope207 = rootScope,
                _scope208 = rootScope,
                _scope209 = rootScope,
                _scope210 = rootScope,
                _scope211 = rootScope,
                _scope212 = rootScope,
                _scope213 = rootScope,
                _scope214 = rootScope,
                _scope215 = rootScope,
                _scope216 = rootScope,
                _scope217 = rootScope,
                _scope218 = rootScope,
                _scope219 = rootScope,
                _scope220 = rootScope,
                _scope221 = rootScope,
                _scope222 = rootScope,
                _scope223 = rootScope,
                _scope224 = rootScope,
                _scope225 = rootScope,
                _scope226 = rootScope,
                _scope227 = rootScope,
                _scope228 = rootScope,
                _scope229 = rootScope,
                _scope230 = rootScope,
                _scope231 = rootScope,
                _scope232 = rootScope,
                _scope233 = rootScope,
                _scope234 = rootScope,
                _scope235 = rootScope,
                _scope236 = rootScope,
                _scope237 = rootScope,
                _scope238 = rootScope,
                _scope239 = rootScope,
                _scope240 = rootScope,
                _scope241 = rootScope,
                _scope242 = rootScope,
                _scope243 = rootScope,
                _scope244 = rootScope,
                _scope245 = rootScope,
                _scope246 = rootScope,
                _scope247 = rootScope,
                _scope248 = rootScope,
                _scope249 = rootScope,
                _scope250 = rootScope,
                _scope251 = rootScope,
                _scope252 = rootScope,
                _scope253 = rootScope,
                _scope254 = rootScope,
                _scope255 = rootScope,
                _scope256 = rootScope,
                _scope257 = rootScope,
                _scope258 = rootScope,
                _scope259 = rootScope,
                _scope260 = rootScope,
                _scope261 = rootScope,
                _scope262 = rootScope,
                _scope263 = rootScope,
                _scope264 = rootScope,
                _scope265 = rootScope,
                _scope266 = rootScope,
                _scope267 = rootScope,
                _scope268 = rootScope,
                _scope269 = rootScope,
                root = this
            };
            var customWinningsTemplate = new DataTemplate(customWinningsLoader.LoadDataTemplate);
            customWinningsLoader.parentValues = new object[] { customWinningsTemplate, customWinningsView, customWinningsStack, customWinningsBorder, mainStack, scrollView, this };
            customWinningsView.ItemTemplate = customWinningsTemplate;

            var customWinningsHeader = new Grid
            {
                Margin = new Thickness(0, 0, 0, 15),
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star)
                }
            };
            customWinningsHeader.Add(CreateHeaderLabel("Count"), 0, 0);
            customWinningsHeader.Add(CreateHeaderLabel("Amount"), 1, 0);
            customWinningsHeader.Add(CreateHeaderLabel("Action"), 2, 0);
            customWinningsView.Header = customWinningsHeader;
            customWinningsStack.Children.Add(customWinningsView);
            customWinningsBorder.Content = customWinningsStack;
            mainStack.Children.Add(customWinningsBorder);

            // Winnings by multiplicator
            var multiplicatorStack = new VerticalStackLayout();
            var multiplicatorBorder = new Border { Padding = new Thickness(5), Margin = new Thickness(0, 5) };

            var multiplicatorTitle = CreateHeaderLabel("WinningByMultiplicator");
            multiplicatorTitle.Margin = new Thickness(0, 0, 0, 15);
            multiplicatorTitle.HorizontalOptions = LayoutOptions.Center;
            multiplicatorStack.Children.Add(multiplicatorTitle);
            multiplicatorStack.Children.Add(CreateDivider());

            var multiplicatorInputGrid = new Grid
            {
                ColumnSpacing = 10,
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star)
                },
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Star)
                }
            };
            var multiplicatorCountLayout = CreateNumericInput("Count", "AddWinningByMultiplicatorCount");
            ((Syncfusion.Maui.Toolkit.SfView)multiplicatorCountLayout).Padding = new Thickness(0);
            multiplicatorInputGrid.Add(multiplicatorCountLayout, 0, 0);
            var multiplicatorCoefLayout = CreateNumericInput("Coef", "AddWinningByMultilplicatorPrize");
            ((Syncfusion.Maui.Toolkit.SfView)multiplicatorCoefLayout).Padding = new Thickness(0);
            multiplicatorInputGrid.Add(multiplicatorCoefLayout, 1, 0);

            var addMultiplicatorButton = new Button { Text = "+", VerticalOptions = LayoutOptions.Start };
            addMultiplicatorButton.SetBinding(Button.CommandProperty, new Binding("AddWinningByMultiplicatorCommand"));
            addMultiplicatorButton.SetValue(VisualElement.BackgroundColorProperty, Application.Current!.Resources["ThemeButtonColor"]);
            multiplicatorInputGrid.Add(addMultiplicatorButton, 0, 1);
            Grid.SetColumnSpan(addMultiplicatorButton, 2);
            multiplicatorStack.Children.Add(multiplicatorInputGrid);

            var multiplicatorView = new CollectionView
            {
                Margin = new Thickness(0, 15, 0, 15),
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 2 }
            };
            multiplicatorView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("WinningByMultiplicator"));

            var multiplicatorLoader = new WinningByMultiplicatorRowLoader
            {
                _scope0 = rootScope,
                _scope1 = rootScope,
                _scope2 = rootScope,
                _scope3 = rootScope,
                _scope4 = rootScope,
                _scope5 = rootScope,
                _scope6 = rootScope,
                _scope7 = rootScope,
                _scope8 = rootScope,
                _scope9 = rootScope,
                _scope10 = rootScope,
                _scope11 = rootScope,
                _scope12 = rootScope,
                _scope13 = rootScope,
                _scope14 = rootScope,
                _scope15 = rootScope,
                _scope16 = rootScope,
                _scope17 = rootScope,
                _scope18 = rootScope,
                _scope19 = rootScope,
                _scope20 = rootScope,
                _scope21 = rootScope,
                _scope22 = rootScope,
                _scope23 = rootScope,
                _scope24 = rootScope,
                _scope25 = rootScope,
                _scope26 = rootScope,
                _scope27 = rootScope,
                _scope28 = rootScope,
                _scope29 = rootScope,
                _scope30 = rootScope,
                _scope31 = rootScope,
                _scope32 = rootScope,
                _scope33 = rootScope,
                _scope34 = rootScope,
                _scope35 = rootScope,
                _scope36 = rootScope,
                _scope37 = rootScope,
                _scope38 = rootScope,
                _scope39 = rootScope,
                _scope40 = rootScope,
                _scope41 = rootScope,
                _scope42 = rootScope,
                _scope43 = rootScope,
                _scope44 = rootScope,
                _scope45 = rootScope,
                _scope46 = rootScope,
                _scope47 = rootScope,
                _scope48 = rootScope,
                _scope49 = rootScope,
                _scope50 = rootScope,
                _scope51 = rootScope,
                _scope52 = rootScope,
                _scope53 = rootScope,
                _scope54 = rootScope,
                _scope55 = rootScope,
                _scope56 = rootScope,
                _scope57 = rootScope,
                _scope58 = rootScope,
                _scope59 = rootScope,
                _scope60 = rootScope,
                _scope61 = rootScope,
                _scope62 = rootScope,
                _scope63 = rootScope,
                _scope64 = rootScope,
                _scope65 = rootScope,
                _scope66 = rootScope,
                _scope67 = rootScope,
                _scope68 = rootScope,
                _scope69 = rootScope,
                _scope70 = rootScope,
                _scope71 = rootScope,
                _scope72 = rootScope,
                _scope73 = rootScope,
                _scope74 = rootScope,
                _scope75 = rootScope,
                _scope76 = rootScope,
                _scope77 = rootScope,
                _scope78 = rootScope,
                _scope79 = rootScope,
                _scope80 = rootScope,
                _scope81 = rootScope,
                _scope82 = rootScope,
                _scope83 = rootScope,
                _scope84 = rootScope,
                _scope85 = rootScope,
                _scope86 = rootScope,
                _scope87 = rootScope,
                _scope88 = rootScope,
                _scope89 = rootScope,
                _scope90 = rootScope,
                _scope91 = rootScope,
                _scope92 = rootScope,
                _scope93 = rootScope,
                _scope94 = rootScope,
                _scope95 = rootScope,
                _scope96 = rootScope,
                _scope97 = rootScope,
                _scope98 = rootScope,
                _scope99 = rootScope,
                _scope100 = rootScope,
                _scope101 = rootScope,
                _scope102 = rootScope,
                _scope103 = rootScope,
                _scope104 = rootScope,
                _scope105 = rootScope,
                _scope106 = rootScope,
                _scope107 = rootScope,
                _scope108 = rootScope,
                _scope109 = rootScope,
                _scope110 = rootScope,
                _scope111 = rootScope,
                _scope112 = rootScope,
                _scope113 = rootScope,
                _scope114 = rootScope,
                _scope115 = rootScope,
                _scope116 = rootScope,
                _scope117 = rootScope,
                _scope118 = rootScope,
                _scope119 = rootScope,
                _scope120 = rootScope,
                _scope121 = rootScope,
                _scope122 = rootScope,
                _scope123 = rootScope,
                _scope124 = rootScope,
                _scope125 = rootScope,
                _scope126 = rootScope,
                _scope127 = rootScope,
                _scope128 = rootScope,
                _scope129 = rootScope,
                _scope130 = rootScope,
                _scope131 = rootScope,
                _scope132 = rootScope,
                _scope133 = rootScope,
                _scope134 = rootScope,
                _scope135 = rootScope,
                _scope136 = rootScope,
                _scope137 = rootScope,
                _scope138 = rootScope,
                _scope139 = rootScope,
                _scope140 = rootScope,
                _scope141 = rootScope,
                _scope142 = rootScope,
                _scope143 = rootScope,
                _scope144 = rootScope,
                _scope145 = rootScope,
                _scope146 = rootScope,
                _scope147 = rootScope,
                _scope148 = rootScope,
                _scope149 = rootScope,
                _scope150 = rootScope,
                _scope151 = rootScope,
                _scope152 = rootScope,
                _scope153 = rootScope,
                _scope154 = rootScope,
                _scope155 = rootScope,
                _scope156 = rootScope,
                _scope157 = rootScope,
                _scope158 = rootScope,
                _scope159 = rootScope,
                _scope160 = rootScope,
                _scope161 = rootScope,
                _scope162 = rootScope,
                _scope163 = rootScope,
                _scope164 = rootScope,
                _scope165 = rootScope,
                _scope166 = rootScope,
                _scope167 = rootScope,
                _scope168 = rootScope,
                _scope169 = rootScope,
                _scope170 = rootScope,
                _scope171 = rootScope,
                _scope172 = rootScope,
                _scope173 = rootScope,
                _scope174 = rootScope,
                _scope175 = rootScope,
                _scope176 = rootScope,
                _scope177 = rootScope,
                _scope178 = rootScope,
                _scope179 = rootScope,
                _scope180 = rootScope,
                _scope181 = rootScope,
                _scope182 = rootScope,
                _scope183 = rootScope,
                _scope184 = rootScope,
                _scope185 = rootScope,
                _scope186 = rootScope,
                _scope187 = rootScope,
                _scope188 = rootScope,
                _scope189 = rootScope,
                _scope190 = rootScope,
                _scope191 = rootScope,
                _scope192 = rootScope,
                _scope193 = rootScope,
                _scope194 = rootScope,
                _scope195 = rootScope,
                _scope196 = rootScope,
                _scope197 = rootScope,
                _scope198 = rootScope,
                _scope199 = rootScope,
                _scope200 = rootScope,
                _scope201 = rootScope,
                _scope202 = rootScope,
                _scope203 = rootScope,
                _scope204 = rootScope,
                _scope205 = rootScope,
                _scope206 = rootScope,
                _scope207 = rootScope,
                _scope208 = rootScope,
                _scope209 = rootScope,
                _scope210 = rootScope,
                _scope211 = rootScope,
                _scope212 = rootScope,
                _scope213 = rootScope,
                _scope214 = rootScope,
                _scope215 = rootScope,
                _scope216 = rootScope,
                _scope217 = rootScope,
                _scope218 = rootScope,
                _scope219 = rootScope,
                _scope220 = rootScope,
                _scope221 = rootScope,
                _scope222 = rootScope,
                _scope223 = rootScope,
                _scope224 = rootScope,
                _scope225 = rootScope,
                _scope226 = rootScope,
                _scope227 = rootScope,
                _scope228 = rootScope,
                _scope229 = rootScope,
                _scope230 = rootScope,
                _scope231 = rootScope,
                _scope232 = rootScope,
                _scope233 = rootScope,
                _scope234 = rootScope,
                _scope235 = rootScope,
                _scope236 = rootScope,
                _scope237 = rootScope,
                _scope238 = rootScope,
                _scope239 = rootScope,
                _scope240 = rootScope,
                _scope241 = rootScope,
                _scope242 = rootScope,
                _scope243 = rootScope,
                _scope244 = rootScope,
                _scope245 = rootScope,
                _scope246 = rootScope,
                _scope247 = rootScope,
                _scope248 = rootScope,
                _scope249 = rootScope,
                _scope250 = rootScope,
                _scope251 = rootScope,
                _scope252 = rootScope,
                _scope253 = rootScope,
                _scope254 = rootScope,
                _scope255 = rootScope,
                _scope256 = rootScope,
                _scope257 = rootScope,
                _scope258 = rootScope,
                _scope259 = rootScope,
                _scope260 = rootScope,
                _scope261 = rootScope,
                _scope262 = rootScope,
                _scope263 = rootScope,
                _scope264 = rootScope,
                _scope265 = rootScope,
                _scope266 = rootScope,
                _scope267 = rootScope,
                _scope268 = rootScope,
                _scope269 = rootScope,
                root = this
            };
            var multiplicatorTemplate = new DataTemplate(multiplicatorLoader.LoadDataTemplate);
            multiplicatorLoader.parentValues = new object[] { multiplicatorTemplate, multiplicatorView, multiplicatorStack, multiplicatorBorder, mainStack, scrollView, this };
            multiplicatorView.ItemTemplate = multiplicatorTemplate;

            var multiplicatorHeader = new Grid
            {
                Margin = new Thickness(0, 0, 0, 15),
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star)
                }
            };
            multiplicatorHeader.Add(CreateHeaderLabel("Count"), 0, 0);
            multiplicatorHeader.Add(CreateHeaderLabel("Coef"), 1, 0);
            multiplicatorHeader.Add(CreateHeaderLabel("Action"), 2, 0);
            multiplicatorView.Header = multiplicatorHeader;
            multiplicatorStack.Children.Add(multiplicatorView);
            multiplicatorBorder.Content = multiplicatorStack;
            mainStack.Children.Add(multiplicatorBorder);

            // Compute and share
            var shareButton = new Button
            {
                ImageSource = new FontImageSource { FontFamily = "MaterialOutlined", Glyph = "\uEB40" }
            };
            shareButton.SetDynamicResource(Button.TextProperty, "Share");
            shareButton.SetBinding(Button.CommandProperty, new Binding("ComputeCommand"));
            shareButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
            shareButton.SetDynamicResource(VisualElement.BackgroundColorProperty, "ThemeGreenColor");
            mainStack.Children.Add(shareButton);

            scrollView.Content = mainStack;
            Content = scrollView;
        }

        /// <summary>
        /// Wraps a numeric Entry, bound two-way by path, in a hinted input layout.
        /// </summary>
        private static SfTextInputLayout CreateNumericInput(string hintKey, string bindingPath)
        {
            var entry = new Entry { Keyboard = Keyboard.Numeric, VerticalOptions = LayoutOptions.Center };
            entry.SetBinding(Entry.TextProperty, new Binding(bindingPath));
            var inputLayout = new SfTextInputLayout { Content = entry };
            // The hint is a dynamic resource key, so it follows resource changes.
            inputLayout.SetDynamicResource(SfTextInputLayout.HintProperty, hintKey);
            return inputLayout;
        }

        private static Label CreateHeaderLabel(string textKey)
        {
            var label = new Label { FontAttributes = FontAttributes.Bold };
            label.SetDynamicResource(Label.TextProperty, textKey);
            return label;
        }

        private static BoxView CreateDivider()
        {
            var divider = new BoxView { HeightRequest = 2, HorizontalOptions = LayoutOptions.Fill };
            var themeColor = new AppThemeBindingExtension
            {
                Light = new DynamicResource("White"),
                Dark = new DynamicResource("Gray600")
            };
            var services = new XamlServiceProvider();
            // ProvideValue receives the divider and ColorProperty as its target through this
            // provider.
            services.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(new object[] { divider }, BoxView.ColorProperty, System.Array.Empty<INameScope>(), false));
            // The resulting binding swaps the color between two resources when the app theme
            // switches between light and dark.
            divider.SetBinding(BoxView.ColorProperty, ((IMarkupExtension<BindingBase>)themeColor).ProvideValue(services));
            return divider;
        }
    }
}
