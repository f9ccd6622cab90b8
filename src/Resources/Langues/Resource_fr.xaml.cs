/*
 * Resource dictionary whose constructor fills itself from its paired XAML markup.
 */
using Microsoft.Maui.Controls;

namespace WELNOVEX.Resources.Langues;

public partial class Resource_fr : ResourceDictionary
{
	public Resource_fr()
	{
		InitializeComponent();
	}
}
