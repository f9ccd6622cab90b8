namespace WELNOVEX.Utilities;

/// <summary>
/// An entry that can be drawn without its underline.
/// </summary>
public class CustomEntry : Entry
{
    public bool NoUnderline { get; set; }
}
