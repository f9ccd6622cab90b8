/*
 * A project counts as new when null or ID is zero; false guarantees non-null.
 */
using WELNOVEX.Models;

namespace WELNOVEX.Utilities;

public static class ProjectExtentions
{
    public static bool IsNullOrNew([System.Diagnostics.CodeAnalysis.NotNullWhen(false)]this Project? project) => project == null || project.ID == 0;
}
