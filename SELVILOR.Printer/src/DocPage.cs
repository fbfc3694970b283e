/*
 * Represents one page of a Doc as a 1-based index into its Files list, with a display name.
 */
namespace SELVILOR.Printer
{
	public class DocPage
	{
		public string PagePath
		{
			get
			{
				return ParentDoc.Files[ParentDocPage - 1];
			}
		}

		public Doc  ParentDoc { get; private set; } = null;

		public int ParentDocPage { get; private set; } = 1;

		public string PageDisplayName { get; set; } = "";

		public DocPage(Doc parent, int page)
		{
			this.ParentDoc = parent;
			this.ParentDocPage = page;
			this.PageDisplayName = ParentDoc.DocName;
			// The " (Page n)" suffix is added only when PageCount exceeds 1.
			if (this.ParentDoc.PageCount > 1)
			{
				this.PageDisplayName += " (Page " + this.ParentDocPage.ToString() + ")";
			}
		}
	}
}
