// Stand-in for Syncfusion.Maui.Toolkit (not served here): a plain view that keeps its values and draws nothing of its own.
namespace Syncfusion.Maui.Toolkit
{
    public class SfView : ContentView
    {
    }
}

namespace Syncfusion.Maui.Toolkit.TextInputLayout
{
    /// <summary>Wraps one input (its Content) under a hint text.</summary>
    public class SfTextInputLayout : Syncfusion.Maui.Toolkit.SfView
    {
        public static readonly BindableProperty HintProperty =
            BindableProperty.Create(nameof(Hint), typeof(string), typeof(SfTextInputLayout), string.Empty);

        public string Hint
        {
            get => (string)GetValue(HintProperty);
            set => SetValue(HintProperty, value);
        }
    }
}
