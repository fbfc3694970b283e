/*
 * Flattens documents into per-page entries and turns those pages into existing file paths.
 */
using System.Collections.Generic;
using System.IO;


namespace SELVILOR.Printer
{
	public static class DocExtensions
	{
		public static List<DocPage> ToDocPageList(this List<Doc> docs)
		{
			var ret = new List<DocPage>();
			docs.ForEach(i => ret.AddRange(i.ToDocPageList()));
			return ret;
		}

		public static List<DocPage> ToDocPageList(this Doc doc)
		{
			var ret = new List<DocPage>();
			// One DocPage per file, numbered from 1; a Doc with three files yields pages 1, 2 and
			// 3.
			for (int i = 0; i < doc.Files.Count; i++)
			{
				ret.Add(new DocPage(doc, i + 1));
			}
			return ret;
		}

		public static List<string> ToFilePaths(this List<DocPage> pages)
		{
			var ret = new List<string>();
			foreach (var i in pages)
			{
				var path = i.ToFilePath();
				// Pages with an empty path, or whose file no longer exists, are left out, so the
				// result can be shorter than the input.
				if (!string.IsNullOrEmpty(path) && File.Exists(path))
				{
					ret.Add(path);
				}
			}
			return ret;
		}

		public static string ToFilePath(this DocPage page)
		{
			if (page != null)
			{
				return page.PagePath;
			}
			return null;
		}
	}
}
