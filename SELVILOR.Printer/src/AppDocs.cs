/*
 * Holds the loaded documents; Pages flattens them into one entry per page and is rebuilt on every
 * read.
 */
using System.Collections.Generic;


namespace SELVILOR.Printer
{
	public class AppDocs
	{
		public List<Doc> Documents { get; set; } = new List<Doc>();

		public List<DocPage> Pages
		{
			get
			{
				return Documents.ToDocPageList();
			}
		}


		public void Clear()
		{
			Documents = new List<Doc>();
		}
	}
}
