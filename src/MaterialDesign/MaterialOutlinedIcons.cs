namespace WELNOVEX.MaterialDesign;

/// <summary>
/// Glyphs of the MaterialOutlined font.
/// </summary>
public static class MaterialOutlinedIcons
{
    public const string Add = "\ue145";
}
