namespace PIFile
{
	/// <summary>
	/// Sizes shared by the forms.
	/// </summary>
	internal class Module
	{
		/// <summary>
		/// The number of labelled fields of an item: Description and Info1 to Info7.
		/// </summary>
		public static int NumLabels = 8;
	}
}
