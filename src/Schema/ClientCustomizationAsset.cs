/*
 * One client customization entry in the report: file path, folder category and name, customization
 * name and version.
 */
namespace Brironix.ERPAnalyser.Schema
{
	public class ClientCustomizationAsset
	{
		public string FilePath { get; set; }

		public CloudFolderCategoryType CategoryType { get; set; }

		public string FolderName { get; set; }

		public string CustomizationName { get; set; }

		public string Version { get; set; }

		/// <summary>
		/// Sets only path, category and folder; CustomizationName and Version stay null.
		/// </summary>
		public static ClientCustomizationAsset CreateFileAsset(string filePath, CloudFolderCategoryType categoryType, string folderName)
		{
			return new ClientCustomizationAsset { FilePath = filePath, CategoryType = categoryType, FolderName = folderName };
		}
	}
}
