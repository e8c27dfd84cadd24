// This class defines the combo box items for XML encodings.
public sealed class XmlEncoding
{
	public static string[] Types;

	static XmlEncoding()
	{
		// Index 0 stands for the default encoding; the other entries are encoding names.
		Types = new string[7];
		Types[0] = "(Default)";
		Types[1] = "UTF-8";
		Types[2] = "UTF-16";
		Types[3] = "iso-8859-1";
		Types[4] = "Big5";
		Types[5] = "Shift-JIS";
		Types[6] = "GB2312";
	}
}
