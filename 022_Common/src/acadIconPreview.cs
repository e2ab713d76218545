/*
 * Reads a preview image out of a binary file and shows it in a PictureBox, scaled to the box. A
 * 32-bit pointer at byte 13 leads to a block that must begin with a 16-byte identifier, followed
 * by a section count and a table of typed start and size entries. Only a type 2 section is drawn,
 * after a BMP file header is put in front of its bytes. If the identifier does not match, the box
 * is left unchanged.
 */
using System;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

namespace Common
{
    internal class acadIconPreview
    {
        /// <summary>
        /// FileShare.ReadWrite lets the file open while another process is writing to it; picBox
        /// gives the target size and receives the image.
        /// </summary>
        public static void ACADIconPreview(string strFile, PictureBox picBox)
        {
            using FileStream objFileStream = new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            BinaryReader objBinaryReader = new BinaryReader(objFileStream);

            // Read past unnecessary fields to the pointer 
            long imageAddressOffset = Byte.Parse("D", System.Globalization.NumberStyles.AllowHexSpecifier);
            objBinaryReader.BaseStream.Seek(imageAddressOffset, SeekOrigin.Begin);

            // Read the start address of the preview data image into it
            int intImageAddress = objBinaryReader.ReadInt32();

            // Move to the address where the pointer reads...
            objBinaryReader.BaseStream.Seek(intImageAddress, SeekOrigin.Begin);

            // Create a string unicode object for the following bytes...
            System.Text.Encoding utf16 = System.Text.Encoding.Unicode;

            // Headers for Identification
            byte[] bytARXIdentifier = new byte[16] {0x1F,  0x25, 0x6D, 0x7,  0xD4, 0x36, 0x28, 0x28, 0x9D, 0x57, 0xCA, 0x3F, 0x9D, 0x44, 0x10, 0x2B};
            byte[] bytBMPBOTHHeader = new byte[16] {0xE0,  0xDA, 0x92, 0xF8, 0x2B, 0xC9, 0xD7, 0xD7, 0x62, 0xA8, 0x35, 0xC0, 0x62, 0xBB, 0xEF, 0xD4};

            byte[] bytIdentifier = objBinaryReader.ReadBytes(16);

            if (bytARXIdentifier.SequenceEqual(bytIdentifier))
            {
                // Read in how many sections...
                int myInt = objBinaryReader.ReadInt32();
                byte sectionCount = objBinaryReader.ReadByte();

                int headerStart = 0;
                int headerSize = 0;
                int bmpStart = 0;
                int bmpSize = 0;
                bool bmpExists = false;
                bool wmfExists = false;
                bool boolWMF = false;

                // Each entry is one type byte followed by two Int32 values, a start offset from
                // the beginning of the file and a length.
                for (int i = 0; i < sectionCount; i++)
                {
                    byte sectionType = objBinaryReader.ReadByte();

                    switch (sectionType)
                    {
                        case 1:
                            headerStart = objBinaryReader.ReadInt32();
                            headerSize = objBinaryReader.ReadInt32();
                            break;

                        case 2:
                            bmpStart = objBinaryReader.ReadInt32();
                            bmpSize = objBinaryReader.ReadInt32();
                            bmpExists = true;
                            break;

                        case 3:
                            int startWMF = objBinaryReader.ReadInt32();
                            int sizeWMF = objBinaryReader.ReadInt32();
                            boolWMF = true;
                            break;
                    }
                }

                if (bmpExists)
                {
                    objBinaryReader.BaseStream.Seek(bmpStart, SeekOrigin.Begin);

                    // The section has no 14-byte BMP file header, so room is reserved in front;
                    // bmpSize 2000 gives a 2014-byte buffer with the data at index 14.
                    byte[] bitmapFileBytes = new byte[bmpSize + 14];

                    bitmapFileBytes[0] = 0x42;
                    bitmapFileBytes[1] = 0x4D;

                    // Bytes 10 and 11 hold the little-endian pixel offset 0x0436 = 1078 = 14 + 40
                    // + 1024: this header, a 40-byte info header and a 256-entry palette.
                    bitmapFileBytes[10] = 0x36;

                    bitmapFileBytes[11] = 0x4;

                    // ReadBytes returns fewer bytes if the file ends early, leaving the rest of
                    // the buffer zero.
                    byte[] bitmapData = objBinaryReader.ReadBytes(bmpSize);
                    bitmapData.CopyTo(bitmapFileBytes, 14);

                    // Create the BMP stream from the preview source...
                    using MemoryStream objBitmapStream = new MemoryStream(bitmapFileBytes);
                    using Bitmap objBitmap = new Bitmap(objBitmapStream);

                    Size picBoxSize = new Size();

                    picBoxSize.Width = picBox.Width;
                    picBoxSize.Height = picBox.Height;

                    // The new Bitmap is stretched to the box size, ignoring the preview's aspect
                    // ratio.
                    Bitmap resizedImage = new Bitmap(objBitmap, picBoxSize);

                    // Set the picbox image
                    Image oldImage = picBox.Image;
                    picBox.Image = resizedImage;
                    if (oldImage != null)
                    {
                        oldImage.Dispose();
                    }
                }

                if (boolWMF)
                {
                }

                // Check for the footer...
                // Read in another 16 bytes...
                bytIdentifier = objBinaryReader.ReadBytes(16);

                if (bytBMPBOTHHeader.ToString() == bytIdentifier.ToString())
                {
                }
            }
        }
    }
}
