namespace PIFile
{
	using System;
	using System.Resources;

	/// <summary>
	/// Gives the program's user-visible strings, kept in PIFileStrings.resx.
	/// </summary>
	internal class AppRes
	{
		static ResourceManager Strings = new ResourceManager("PIFile.PIFileStrings", typeof(AppRes).Assembly);

		/// <summary>
		/// Returns the string stored under Key.
		/// </summary>
		/// <param name="Key">The resource name.</param>
		public String GetString(String Key)
		{
			return Strings.GetString(Key);
		}
	}
}
