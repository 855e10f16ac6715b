/*
 * Serializes an image into an uncompressed Windows BMP file in memory, at 16 or 24 bits per pixel.
 * The file header is sized from the info header, and a byte array of exactly that size backs the
 * writer. The two headers are stored before the pixel rows. Rows go out bottom-up, each padded to
 * a multiple of 4 bytes, matching the size the file header computed.
 */
using System.IO;
using System.Drawing;

namespace ImageEditor
{
    class BitmapFile
    {
        /// <summary>
        /// The image must actually be a Bitmap, or the cast below throws. Returns the backing
        /// array, which stays usable after the writer and stream are closed.
        /// </summary>
        public static byte[] GetBPData(Image image, short bpp)
        {
            BinaryWriter bw = null;
            MemoryStream ms = null;
            try
            {
                BITMAPINFOHEADER bmpInfoHeader = new BITMAPINFOHEADER(bpp, image.Width, image.Height);
                BITMAPFILEHEADER bmpFileHeader = new BITMAPFILEHEADER(bmpInfoHeader);
                // The buffer is fixed at bfSize, so the headers and rows written below must add up
                // to exactly that many bytes.
                byte[] bp = new byte[bmpFileHeader.bfSize];
                ms = new MemoryStream(bp);
                bw = new BinaryWriter(ms);
                bmpFileHeader.Store(bw);
                // Passing false keeps the info header at 40 bytes with BI_RGB, so pixel data
                // starts at the 54-byte offset the file header declares.
                bmpInfoHeader.Store(bw, false);
                Bitmap bmp = (Bitmap)image;
                // A positive biHeight means bottom-up storage, so the image's last row is written
                // first.
                for (int y = image.Height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < image.Width; x++)
                    {
                        int pixel = bmp.GetPixel(x, y).ToArgb();
                        uint r = (byte)((pixel & 0xff0000) >> 16);
                        uint g = (byte)((pixel & 0xff00) >> 8);
                        uint b = (byte)(pixel & 0xff);

                        if (bpp == 16)
                        {
                            // Drops the low 3 bits of each channel and packs them 5-5-5 with the
                            // top bit zero. Example: r=255, g=128, b=0 becomes 31, 16, 0, and (31
                            // << 10) | (16 << 5) = 0x7E00, written little-endian.
                            r = r >> 3; g = g >> 3; b = b >> 3;
                            ushort rgb = (ushort)((r << 10) | (g << 5) | (b));
                            bw.Write(rgb);
                        }
                        else
                        {
                            // A 24-bit BMP stores each pixel as blue, green, red.
                            bw.Write((byte)b);
                            bw.Write((byte)g);
                            bw.Write((byte)r);
                        }
                    }
                    // Each row ends with zero bytes up to a multiple of 4 bytes.
                    for (int pad = image.Width * (bpp / 8); pad % 4 != 0; pad++)
                        bw.Write((byte)0);
                }
                return bp;
            }
            finally
            {
                if (bw != null)
                    bw.Close();
                if (ms != null)
                    ms.Close();
            }
        }

        /// <summary>
        /// Mirrors the 40-byte BMP info header; Store writes the fields in declaration order using
        /// BinaryWriter's little-endian encoding.
        /// </summary>
        protected class BITMAPINFOHEADER
        {
            const uint kBitmapInfoHeaderSize = 40;
            public const int BI_BITFIELDS = 3;

            public uint biSize;
            public int biWidth;
            public int biHeight;
            public short biPlanes;
            public short biBitCount;
            public uint biCompression;
            public uint biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public uint biClrUsed;
            public uint biClrImportant;

            public BITMAPINFOHEADER(short bpp, int w, int h)
            {
                biSize = kBitmapInfoHeaderSize;
                biWidth = w;
                biHeight = h;
                biPlanes = 1;
                biBitCount = bpp;
                biCompression = 0;	// BI_RGB;
                biSizeImage = 0;	// don't need to set unless we are doing compression
                biXPelsPerMeter = 0;
                biYPelsPerMeter = 0;
                biClrUsed = 0;
                biClrImportant = 0;
            }

            /// <summary>
            /// With bFromDIB at 16 bpp, writes BI_BITFIELDS in the compression slot and appends
            /// three 5-5-5 channel masks, adding 12 bytes after the header.
            /// </summary>
            public void Store(BinaryWriter bw, bool bFromDIB)
            {
                bw.Write(biSize);
                bw.Write(biWidth);
                bw.Write(biHeight);
                bw.Write(biPlanes);
                bw.Write(biBitCount);
                if (bFromDIB && biBitCount == 16)
                {
                    bw.Write(BI_BITFIELDS);
                }
                else
                {
                    bw.Write(biCompression);
                }
                bw.Write(biSizeImage);
                bw.Write(biXPelsPerMeter);
                bw.Write(biYPelsPerMeter);
                bw.Write(biClrUsed);
                bw.Write(biClrImportant);

                if (bFromDIB && biBitCount == 16)
                {
                    bw.Write((uint)0x7C00);	// red mask
                    bw.Write((uint)0x3E0);		// green mask
                    bw.Write((uint)0x1F);		// blue mask
                }

            }
        };


        /// <summary>
        /// Mirrors the 14-byte BMP file header; 14 plus the 40-byte info header gives the 54 used
        /// as the data offset.
        /// </summary>
        protected class BITMAPFILEHEADER
        {
            protected const ushort fBitmapFileDesignator = 0x4D42; // must contain "BM" or 19778
            protected const uint fBitmapFileOffsetToData = 54;		// offset to start of bitmap bits - 
            // = sizeof(BITMAPFILEHEADER) + sizeof(BITMAPINFOHEADER)

            public uint sizeOfImageData;

            // The following belong in the bitmap file header
            public ushort bfType;			// The type of the file; currently only supports BM
            public uint bfSize;				// sizeOfImageData + fBitmapFileOffsetToData
            public short bfReserved1;		// always 0
            public short bfReserved2;		// always 0
            public uint bfOffBits;			// always fBitmapFileOffsetToData

            public BITMAPFILEHEADER(BITMAPINFOHEADER infoHdr)
            {
                bfType = fBitmapFileDesignator;
                bfOffBits = fBitmapFileOffsetToData;

                bfReserved1 = 0;				// always 0
                bfReserved2 = 0;				// always 0

                // 2 at 16 bpp, 3 at 24 bpp.
                uint bytespp = (uint)infoHdr.biBitCount / 8;

                // Rows are padded to a multiple of 4 bytes. Example: width 10 at 24 bpp gives 30
                // bytes, padding 2 and bytesSpanOneLine 32.
                uint padding = (4 - ((uint)infoHdr.biWidth * bytespp) % 4) % 4;
                uint bytesSpanOneLine = bytespp * (uint)infoHdr.biWidth + padding;
                // With the 32-byte rows from the example above and a height of 5, image data is
                // 160 bytes and bfSize is 214.
                sizeOfImageData = (uint)infoHdr.biHeight * bytesSpanOneLine;
                bfSize = bfOffBits + sizeOfImageData;
            }

            /// <summary>
            /// Writes 2+4+2+2+4 = 14 bytes; sizeOfImageData is not written.
            /// </summary>
            public void Store(BinaryWriter bw)
            {
                bw.Write(bfType);
                bw.Write(bfSize);		// Size of the bitmap file
                bw.Write(bfReserved1);
                bw.Write(bfReserved2);
                bw.Write(bfOffBits);		// Offset to start of bit values
            }
        };

    }
}
