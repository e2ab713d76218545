using System;
using System.Collections;
using System.IO;

namespace Mitavan.Lib
{
    /// <summary>
    /// Fetches a part's symbol drawings (DXF) from the enterprise's Symbols\2D or Symbols\3D folder under the data path
    /// into the temp folder "LanleVel Temp\2D" or "\3D", and tells the caller through OpenBlockFinished (the files fetched)
    /// or OpenBlockError (a code and a message).
    /// </summary>
    public class BlockDownloader
    {
        public delegate void OpenBlockFinishedEventHandler(ArrayList dxfFiles);
        public delegate void OpenBlockErrorEventHandler(string errorCode, string message);

        public event OpenBlockFinishedEventHandler OpenBlockFinished;
        public event OpenBlockErrorEventHandler OpenBlockError;

        private readonly ArrayList tempFiles = new ArrayList();

        public static string GetTempFolder(bool is3D)
        {
            return Path.GetTempPath() + "LanleVel Temp\\" + (is3D ? "3D" : "2D");
        }

        /// <summary>
        /// Fetches one block. remoteData: the block data is read from the data path in either case, which may be a shared folder.
        /// </summary>
        public void GetBlock(string enterpriseId, string blockName, bool remoteData, bool is3D)
        {
            GetBlocks(enterpriseId, new ArrayList { blockName }, remoteData, is3D);
        }

        public void GetBlocks(string enterpriseId, ArrayList blockNames, bool remoteData, bool is3D)
        {
            if (string.IsNullOrEmpty(enterpriseId))
            {
                OpenBlockError?.Invoke("1", "No enterprise was given for the block.");
                return;
            }

            string source = is3D ? PMPointer.Get3DSymbolsPath(enterpriseId) : PMPointer.Get2DSymbolsPath(enterpriseId);
            string target = GetTempFolder(is3D);
            var files = new ArrayList();
            try
            {
                Directory.CreateDirectory(target);
                foreach (string name in blockNames)
                {
                    if (string.IsNullOrEmpty(name)) continue;
                    string fileName = Path.HasExtension(name) ? name : name + ".dxf";
                    string from = source + "\\" + fileName;
                    if (!File.Exists(from))
                    {
                        OpenBlockError?.Invoke("2", "Block not found: " + from);
                        return;
                    }
                    string to = target + "\\" + fileName;
                    File.Copy(from, to, true);
                    tempFiles.Add(to);
                    files.Add(to);
                }
            }
            catch (Exception ex)
            {
                OpenBlockError?.Invoke("3", ex.Message);
                return;
            }

            OpenBlockFinished?.Invoke(files);
        }

        public void DeleteTempFiles()
        {
            foreach (string file in tempFiles)
            {
                try
                {
                    if (File.Exists(file)) File.Delete(file);
                }
                catch (IOException)
                {
                    // still open in a viewer: left for the next clean-up
                }
            }
            tempFiles.Clear();
        }
    }
}
