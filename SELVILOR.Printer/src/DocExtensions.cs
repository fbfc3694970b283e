using System.Collections.Generic;
using System.IO;


namespace SELVILOR.Printer
{
	public static class DocExtensions
	{
		/// <summary>
		/// Flattens documents into pages, ordered by document and then by file.
		/// </summary>
		public static List<DocPage> ToDocPageList(this List<Doc> obj)
		{
			var ret = new List<DocPage>();
			obj.ForEach(i => ret.AddRange(i.ToDocPageList()));
			return ret;
		}

		public static List<DocPage> ToDocPageList(this Doc obj)
		{
			var ret = new List<DocPage>();
			for (int i = 0; i < obj.Files.Count; i++)
			{
				// Page numbers are 1-based; DocPage subtracts 1 to index Files.
				ret.Add(new DocPage(obj, i + 1));
			}
			return ret;
		}

		public static List<string> ToFilePaths(this List<DocPage> obj)
		{
			var ret = new List<string>();
			foreach (var i in obj)
			{
				var a = i.ToFilePath();
				// Pages whose path is empty or missing on disk are dropped, so the result can be
				// shorter than the input.
				if (!string.IsNullOrEmpty(a) && File.Exists(a))
				{
					ret.Add(a);
				}
			}
			return ret;
		}

		public static string ToFilePath(this DocPage obj)
		{
			if (obj != null)
			{
				return obj.PagePath;
			}
			return null;
		}
	}
}
