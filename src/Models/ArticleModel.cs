/*
 * Extends ResultBaseModel with FolderId and Summary text, set without change notifications.
 */
namespace KTour.Models
{
	public class ArticleModel : ResultBaseModel
	{
		private string _folderId;
		private string _summary;

		public string FolderId { get { return _folderId; } set { _folderId = value; } }
		public string Summary { get { return _summary; } set { _summary = value; } }
	}
}
