/// <summary>
/// Some strings to be shown in product about box.
/// </summary>
internal static class ProductConstants
{
	public const string CompanyName = "Fennetor";
	public const string ProductName = "QQ Analyzer";
	public const string VersionNumber = "1.02";
}
