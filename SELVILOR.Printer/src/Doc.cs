/*
 * Describes one print or fax job and the image files that belong to it. A job is filled either
 * from a settings file or from fax file contents written to the temp directory. Both paths record
 * source paths per format in _srcfiles and every path in _allFiles. ProcessDocFile then splits
 * each source TIFF into one fax TIFF per page and lists them in Files. CombineAndSaveAs joins the
 * pages in Files into one output TIFF, so it must run after ProcessDocFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using SELVILOR.SDK.Common;
using SELVILOR.SDK.Common.Imaging;
using SELVILOR.SDK.Models;

namespace SELVILOR.Printer
{
    public class Doc
    {
        /// <summary>
        /// Set by ProcessDocFile once splitting has finished, even when there were no TIFF pages to
        /// split.
        /// </summary>
        public bool Processed { get; set; } = false;  

        public string DocName { get; set; } = "";
        public string OriginalDocumentName { get; set; } = "";
        public DocumentSource DocumentSource { get; set; } = DocumentSource.None;
        public DocumentStatus DocumentStatus { get; set; } = DocumentStatus.None;
        public int PageCount { get; set; } = 0;

        /// <summary>
        /// Every path this job knows of: entries from all file sections, fax files written to disk,
        /// and the per-page TIFFs from ProcessDocFile.
        /// </summary>
        private List<string> _allFiles = new List<string>();
        /// <summary>
        /// Source paths grouped by format; a key exists only for formats whose section had a Count
        /// key or that a fax load used.
        /// </summary>
        private Dictionary<FileFormat, List<string>> _srcfiles = new Dictionary<FileFormat, List<string>>();
        /// <summary>
        /// Returns the live list, so changes by the caller show up here; the dictionary indexer
        /// throws KeyNotFoundException when no list was ever created for that format.
        /// </summary>
        public List<string> GetSourceFiles(FileFormat format)
        {
            return _srcfiles[format];
        }

        // The files that comprise this item. May not be the same as _srcfiles which is just the input files.
        public List<string> Files { get; set; } = new List<string>();

        public string SourceDocPath { get; set; } = "";
       
        // The resolution that this document was spooled at
        public int HorizontalResolution { get; set; } = 0;
        public int VerticalResolution { get; set; } = 0;
        public PageOrientation PageOrientation { get; set; } = PageOrientation.Portrait;

        public bool Selected { get; set; } = false;

        public string DeviceName { get; set; } = "";
        public string MachineName { get; set; } = "";
        public string UserName { get; set; } = "";
        public int SessionId { get; set; } = 0;
        public int PrintJobId { get; set; } = 0;
        public int PaperSize { get; set; } = 0;
        public string PaperSizeName { get; set; } = "";
        public int PaperWidth { get; set; } = 0;
        public int PaperLength { get; set; } = 0;
        public int CopyCount { get; set; } = 0;
        public int PaperBin { get; set; } = 0;
        public string PaperBinName { get; set; } = "";
        public bool Collate { get; set; } = false;

        public Doc() : base()
        {
        }

        /// <summary>
        /// Returns false only when SetFileName fails; a non-numeric value in any numeric key makes
        /// int.Parse throw instead. Missing keys fall back to the defaults given, such as 1 for
        /// orientation. The INI and EMF sections are recorded only in _allFiles, while PNG, PDF and
        /// TIFF also get a per-format list.
        /// </summary>
        public bool Load(string iniFileName, DocumentSource source)
        {
            AppState.Debug_WriteLine("Doc.Load(" + iniFileName + ") : Printed file(s)");

            this.DocumentSource = source;

            // Assuming here that we are loading the file that matches the ini file
            Components.IniFile ini = new Components.IniFile("");
            if (!ini.SetFileName(iniFileName))
            {
                // error here
                return false;
            }
            // Read the values
            DeviceName = ini.IniReadValue("Device", "DeviceName", "Unknown");
            OriginalDocumentName = ini.IniReadValue("Document", "Name", "");
            DocName = OriginalDocumentName;
            // Replace drops every occurrence of this fixed title prefix from DocName, while
            // OriginalDocumentName keeps the title untouched; Load(FaxFileInfo, ...) later builds
            // file names from DocName.
            DocName = DocName.Replace("Microsoft Word - ", "");
            PrintJobId = int.Parse(ini.IniReadValue("Document", "JobID", "0"));
            MachineName = ini.IniReadValue("Document", "MachineName", "");
            UserName = ini.IniReadValue("Document", "UserName", "");
            SessionId = int.Parse(ini.IniReadValue("Document", "SessionID", "0"));
            HorizontalResolution = int.Parse(ini.IniReadValue("Document", "HorizontalResolution", "0"));
            VerticalResolution = int.Parse(ini.IniReadValue("Document", "VerticalResolution", "0"));
            // The number is cast straight to PageOrientation, and an enum cast accepts any integer
            // without a range check.
            PageOrientation = (PageOrientation)int.Parse(ini.IniReadValue("Document", "Orientation", "1"));
            PaperSize = int.Parse(ini.IniReadValue("Document", "PaperSize", "0"));
            PaperSizeName = ini.IniReadValue("Document", "PaperSizeName", "Unknown");
            PaperWidth = int.Parse(ini.IniReadValue("Document", "PaperWidth", "0"));
            PaperLength = int.Parse(ini.IniReadValue("Document", "PaperLength", "0"));
            PageCount = int.Parse(ini.IniReadValue("Document", "Pages", "0"));
            CopyCount = int.Parse(ini.IniReadValue("Document", "Copies", "0"));
            // Any nonzero number means collate, e.g. "2" gives true.
            Collate = int.Parse(ini.IniReadValue("Document", "Collate", "0")) != 0;
            PaperBin = int.Parse(ini.IniReadValue("Document", "Bin", "0"));
            PaperBinName = ini.IniReadValue("Document", "BinName", "Unknown");

            LoadFileSection(ini, "INI", null);
            LoadFileSection(ini, "EMF", null);
            LoadFileSection(ini, "PNG", FileFormat.Png);
            LoadFileSection(ini, "PDF", FileFormat.Pdf);
            LoadFileSection(ini, "TIFF", FileFormat.Tiff);

            return true;
        }
        /// <summary>
        /// Reads a section laid out as Count plus File0 to FileN-1 keys, and skips a section with
        /// no Count key. With a format, its list is created here and filled only if it did not
        /// exist before, so a later section for the same format adds to _allFiles only. A Count
        /// that fails to parse counts as zero, after the empty format list has already been
        /// created.
        /// </summary>
        private void LoadFileSection(Components.IniFile ini, string section, FileFormat? format)
        {
            // The sentinel default tells an absent key apart from one that is present, even with
            // an empty value.
            if (ini.IniReadValue(section, "Count", "barf") == "barf")
            {
                // Each type of distribution can only update files not part of the original spool file, they shouldn't overwrite them
            }
            else
            {
                bool add = false;

                if (_allFiles == null)
                {
                    _allFiles = new List<string>();
                }
                if (_srcfiles == null)
                {
                    _srcfiles = new Dictionary<FileFormat, List<string>>();
                }
                if(format != null && !_srcfiles.ContainsKey((FileFormat)format))
                {
                    _srcfiles.Add((FileFormat)format, new List<string>());
                    add = true;
                }
                int cnt = 0;
                try
                {
                    cnt = int.Parse(ini.IniReadValue(section, "Count", "0"));
                    
                }
                catch { }

                if (cnt == 0)
                    return; // no files

                // E.g. Count=3 reads File0, File1 and File2.
                for (int i = 0; i < cnt; i++)
                {
                    string fileName = string.Format("File{0}", i);
                    // Missing FileN keys are skipped, so fewer than Count files may be recorded.
                    string srcfile = ini.IniReadValue(section, fileName, "barf");
                    if (srcfile != "barf")
                    {
                        if (add)
                        {
                            _srcfiles[(FileFormat)format].Add(srcfile);
                        }
                        _allFiles.Add(srcfile);
                    }
                }
            }
        }
        /// <summary>
        /// Writes each fax file's bytes into the temp directory and records the new paths as
        /// sources of the given format; unlike the settings load, it adds to an existing list for
        /// that format. The status becomes Ready only after every file is written, so a failed
        /// write leaves it unchanged with some files already on disk.
        /// </summary>
        public bool Load(FaxFileInfo faxInfo, FileFormat format, DocumentSource source)
        {
            AppState.Debug_WriteLine("Doc.Load("+faxInfo.FileFormat.ToString()+") : Loading file(s), saving to " + AppState.TempDirectory);

            if (_allFiles == null)
            {
                _allFiles = new List<string>();
            }
            if (_srcfiles == null)
            {
                _srcfiles = new Dictionary<FileFormat, List<string>>();
            }
            if (!_srcfiles.ContainsKey(format))
            {
                _srcfiles.Add(format, new List<string>());
            }

            // Note that we only indicate file to the clients for distribution as the file type of desination
            PageCount = faxInfo.PageCount;
            // Numbering starts at 1, so DocName "Report" with TIFF format gives names like
            // "Report_1_" plus five random characters plus ".tiff".
            int i = 1;
            foreach(FileDetail file in faxInfo.FaxFiles)
            {
                // Save the file to the temp directory and load it here
                string fileName = this.DocName + "_" + i.ToString() + "_" + StringHelper.GenerateRandomString(5, GenerationStyle.Alpha) + "." + format.ToString().ToLower();
                fileName = System.IO.Path.Combine(AppState.TempDirectory, fileName);
                File.WriteAllBytes(fileName, file.FileContents);
                _srcfiles[format].Add(fileName);
                _allFiles.Add(fileName);
                i++;
            }
      
            this.DocumentStatus = DocumentStatus.Ready;
            this.DocumentSource = source;

            return true;
        }

        /// <summary>
        /// Splits each TIFF source of doc into single-page fax TIFFs in destPath and records them
        /// in doc.Files and doc._allFiles; other formats are ignored. Needs a TIFF key in the
        /// source dictionary, since GetSourceFiles throws otherwise.
        /// </summary>
        public static void ProcessDocFile(Doc doc, string destPath)
        {
            // First, split each file into its single page items.
            List<string> tifFiles = doc.GetSourceFiles(FileFormat.Tiff);
            if (tifFiles.Count > 0)
            {
                for (int i = 0; i < tifFiles.Count; i++)
                {
                    string origFileName = tifFiles[i];
                    // Braces are doubled so the name survives string.Format, which later fills {0}
                    // with the page index. E.g. "scan{a}" becomes "scan{{a}}" plus eight random
                    // characters plus "-Pg{0}.tif", which page 0 turns into "scan{a}", the random
                    // part and "-Pg0.tif".
                    string name = System.IO.Path.GetFileNameWithoutExtension(origFileName).Replace("{", "{{").Replace("}", "}}") + StringHelper.GenerateRandomString(8, GenerationStyle.AlphaNumeric) + "-Pg{0}.tif";

                    List<PageImage> smallImages = ImageUtility.LoadImage(origFileName);
                    for (int j = 0; j < smallImages.Count; j++)
                    {
                        // Pages are numbered from 0 within each source file.
                        string outFileName = Path.Combine(destPath, string.Format(name, j.ToString()));
                        ImageUtility.SaveAsFaxTiff(smallImages[j], outFileName, FaxQuality.Fine, SELVILOR.SDK.Common.Imaging.PaperSize.Auto);

                        doc.Files.Add(outFileName);
                        doc._allFiles.Add(outFileName);
                    }
                }
            }
           
            doc.Processed = true; 
        }

        /// <summary>
        /// Page order in the output is the order of doc.Files. A failure is logged and thrown on to
        /// the caller.
        /// </summary>
        public static void CombineAndSaveAs(Doc doc, string destFilePath)
        {
            try
            {
                // Combine the processed files into a single new tif and save it to the final destination
                List<string> files = doc.Files;
                List<PageImage> putTogether = ImageUtility.LoadImage(files.ToArray());

                AppState.Debug_WriteLine("Combining " + putTogether.Count + " pages to: " + destFilePath);

                // Uses the same fine fax quality and automatic paper size as the per-page files
                // from ProcessDocFile.
                ImageUtility.SaveAsFaxTiff(putTogether, destFilePath, FaxQuality.Fine, SELVILOR.SDK.Common.Imaging.PaperSize.Auto);
            }
            catch(Exception ex)
            {
                AppState.Debug_WriteLine("Failed to save pages in Doc.CombineAndSaveAs(): " + ex.Message);
                throw;
            }
        }
    }
}
