/*
 * Builds in code the row shown for each winning item of the compute-winning page: a three-column
 * grid with two labels bound to the item's Count and Prize and a minus button. The base class
 * fixes the layout and bindings, and each subclass only names which command on the page's view
 * model the button calls, with the row's item as parameter. The root page must be assigned before
 * LoadDataTemplate runs, since the button's command binding uses it as source.
 */
using Microsoft.Maui.Controls.Internals;

namespace WELNOVEX.Views
{
    /// <summary>
    /// What the page's item-template loaders are handed: the name scopes, the page and its parents.
    /// </summary>
    public abstract class WinningRowLoader
    {
        public NameScope _scope0, _scope1, _scope2, _scope3, _scope4, _scope5, _scope6, _scope7, _scope8, _scope9;
        public NameScope _scope10, _scope11, _scope12, _scope13, _scope14, _scope15, _scope16, _scope17, _scope18, _scope19;
        public NameScope _scope20, _scope21, _scope22, _scope23, _scope24, _scope25, _scope26, _scope27, _scope28, _scope29;
        public NameScope _scope30, _scope31, _scope32, _scope33, _scope34, _scope35, _scope36, _scope37, _scope38, _scope39;
        public NameScope _scope40, _scope41, _scope42, _scope43, _scope44, _scope45, _scope46, _scope47, _scope48, _scope49;
        public NameScope _scope50, _scope51, _scope52, _scope53, _scope54, _scope55, _scope56, _scope57, _scope58, _scope59;
        public NameScope _scope60, _scope61, _scope62, _scope63, _scope64, _scope65, _scope66, _scope67, _scope68, _scope69;
        public NameScope _scope70, _scope71, _scope72, _scope73, _scope74, _scope75, _scope76, _scope77, _scope78, _scope79;
        public NameScope _scope80, _scope81, _scope82, _scope83, _scope84, _scope85, _scope86, _scope87, _scope88, _scope89;
        public NameScope _scope90, _scope91, _scope92, _scope93, _scope94, _scope95, _scope96, _scope97, _scope98, _scope99;
        public NameScope _scope100, _scope101, _scope102, _scope103, _scope104, _scope105, _scope106, _scope107, _scope108, _scope109;
        public NameScope _scope110, _scope111, _scope112, _scope113, _scope114, _scope115, _scope116, _scope117, _scope118, _scope119;
        public NameScope _scope120, _scope121, _scope122, _scope123, _scope124, _scope125, _scope126, _scope127, _scope128, _scope129;
        public NameScope _scope130, _scope131, _scope132, _scope133, _scope134, _scope135, _scope136, _scope137, _scope138, _scope139;
        public NameScope _scope140, _scope141, _scope142, _scope143, _scope144, _scope145, _scope146, _scope147, _scope148, _scope149;
        public NameScope _scope150, _scope151, _scope152, _scope153, _scope154, _scope155, _scope156, _scope157, _scope158, _scope159;
        public NameScope _scope160, _scope161, _scope162, _scope163, _scope164, _scope165, _scope166, _scope167, _scope168, _scope169;
        public NameScope _scope170, _scope171, _scope172, _scope173, _scope174, _scope175, _scope176, _scope177, _scope178, _scope179;
        public NameScope _scope180, _scope181, _scope182, _scope183, _scope184, _scope185, _scope186, _scope187, _scope188, _scope189;
        public NameScope _scope190, _scope191, _scope192, _scope193, _scope194, _scope195, _scope196, _scope197, _scope198, _scope199;
        public NameScope _scope200, _scope201, _scope202, _scope203, _scope204, _scope205, _scope206, _scope207, _scope208, _scope209;
        public NameScope _scope210, _scope211, _scope212, _scope213, _scope214, _scope215, _scope216, _scope217, _scope218, _scope219;
        public NameScope _scope220, _scope221, _scope222, _scope223, _scope224, _scope225, _scope226, _scope227, _scope228, _scope229;
        public NameScope _scope230, _scope231, _scope232, _scope233, _scope234, _scope235, _scope236, _scope237, _scope238, _scope239;
        public NameScope _scope240, _scope241, _scope242, _scope243, _scope244, _scope245, _scope246, _scope247, _scope248, _scope249;
        public NameScope _scope250, _scope251, _scope252, _scope253, _scope254, _scope255, _scope256, _scope257, _scope258, _scope259;
        public NameScope _scope260, _scope261, _scope262, _scope263, _scope264, _scope265, _scope266, _scope267, _scope268, _scope269;
        /// <summary>
        /// Source of the remove button's command binding; a public field set from outside, read
        /// each time a row is built.
        /// </summary>
        public ComputeWinningPage root;
        public object[] parentValues;

        /// <summary>
        /// Name of the page's view model command that removes the row.
        /// </summary>
        protected abstract string RemoveCommandName { get; }

        /// <summary>
        /// A row per CustomWinning: its count, its prize (or coefficient) and a button that removes it.
        /// </summary>
        public object LoadDataTemplate()
        {
            // Three star columns share the width equally, so count, prize and button each get a
            // third.
            var row = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star)
                }
            };
            var count = new Label();
            // The path is resolved against the row's BindingContext, which is the item the row
            // shows; a property name the item lacks leaves the label empty.
            count.SetBinding(Label.TextProperty, new Binding("Count"));
            // Grid.Add takes column then row, so this is column 0 of the only row.
            row.Add(count, 0, 0);
            var prize = new Label();
            prize.SetBinding(Label.TextProperty, new Binding("Prize"));
            row.Add(prize, 1, 0);
            var remove = new Button { Text = "-" };
            // Tied to the ThemeRedColor resource key, so the colour follows that key when the
            // app's resources change.
            remove.SetDynamicResource(VisualElement.BackgroundColorProperty, "ThemeRedColor");
            // The page's binding context is the view model, whichever instance it ends up being.
            remove.SetBinding(Button.CommandProperty, new Binding("BindingContext." + RemoveCommandName, source: root));
            // The dot path passes the row's own item, so the command receives the exact winning
            // entry to remove.
            remove.SetBinding(Button.CommandParameterProperty, new Binding("."));
            row.Add(remove, 2, 0);
            return row;
        }
    }

    /// <summary>
    /// Rows of the custom-winning list, whose minus button calls RemoveCustomWinningCommand.
    /// </summary>
    public class CustomWinningRowLoader : WinningRowLoader
    {
        protected override string RemoveCommandName => "RemoveCustomWinningCommand";
    }

    /// <summary>
    /// Rows of the by-multiplicator list, whose minus button calls
    /// RemoveWinningByMultiplicatorCommand; the name must match the view model's property exactly,
    /// or the button gets no command.
    /// </summary>
    public class WinningByMultiplicatorRowLoader : WinningRowLoader
    {
        protected override string RemoveCommandName => "RemoveWinningByMultiplicatorCommand";
    }
}
