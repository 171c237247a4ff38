/*
 * Asset folder categories; ClientCustomization is the only value.
 */
namespace Brironix.ERPAnalyser.Schema
{
	public enum CloudFolderCategoryType
	{
		ClientCustomization
	}
}
