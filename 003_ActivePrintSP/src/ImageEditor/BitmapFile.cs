/*
 * Encodes an in-memory image as a complete uncompressed BMP file in a byte array. Two nested
 * header types each work out and write one of the two standard BMP headers. The file header
 * derives the total file size from the info header, which fixes the length of the output buffer.
 * GetBPData writes both headers and then the pixel rows bottom-up, with each row padded to a
 * multiple of 4 bytes.
 */
namespace ImageEditor
{
	using System;
	using System.Drawing;
	using System.IO;

	internal class BitmapFile
	{

		protected class BITMAPFILEHEADER
		{
			protected const UInt16 fBitmapFileDesignator = 0x4d42; //"BM"
			/// <summary>
			/// 14-byte file header plus 40-byte info header, so pixel data starts right after both.
			/// </summary>
			protected const UInt32 fBitmapFileOffsetToData = 54;    //bmp header always 54 byte				

			/// <summary>
			/// Used only to compute bfSize; it is not among the fields Store writes.
			/// </summary>
			public UInt32 sizeOfImageData;
			//------------------------------------------------------
			public UInt16 bfType;
			public UInt32 bfSize;
			public Int16 bfReserved1;
			public Int16 bfReserved2;
			public UInt32 bfOffBits;


			public BITMAPFILEHEADER(BITMAPINFOHEADER infoHdr)
			{
				bfType = fBitmapFileDesignator;
				bfOffBits = fBitmapFileOffsetToData;

				bfReserved1 = 0;
				bfReserved2 = 0;

				// Bytes per pixel from the bit depth: 24 gives 3 and 16 gives 2.
				UInt32 pixelBytesPerRow = (UInt32)(infoHdr.biBitCount >> 3);
				// Pads each row to a 4-byte multiple, e.g. width 3 at 24 bpp is 9 bytes, so (4 -
				// 1) % 4 = 3 padding bytes and 12 bytes per row.
				UInt32 padding = (4 - (UInt32)(infoHdr.biWidth*pixelBytesPerRow)%4)%4;
				UInt32 byteCountPerRow = pixelBytesPerRow * (UInt32)infoHdr.biWidth + padding;
				sizeOfImageData = (UInt32) infoHdr.biHeight * byteCountPerRow;
				bfSize = bfOffBits + sizeOfImageData;
			}


			/// <summary>
			/// Field order and types give exactly the 14 bytes BMP expects: 2 + 4 + 2 + 2 + 4.
			/// </summary>
			public void Store(BinaryWriter bw)
			{
				bw.Write(bfType);
				bw.Write(bfSize);
				bw.Write(bfReserved1);
				bw.Write(bfReserved2);
				bw.Write(bfOffBits);			
			}
		}



		protected class BITMAPINFOHEADER
		{
			const UInt32 kBitmapInfoHeaderSize = 40;
			public const Int32 BI_BITFIELDS = 0x00000003;

			public UInt32 biSize;
			public Int32 biWidth;
			public Int32 biHeight;
			public Int16 biPlanes;
			public Int16 biBitCount;
			public UInt32 biCompression;
			public UInt32 biSizeImage;
			public Int32 biXPelsPerMeter;
			public Int32 biYPelsPerMeter;
			public UInt32 biClrUsed;
			public UInt32 biClrImportant;


			public BITMAPINFOHEADER(Int16 bpp, Int32 w, Int32 h)
			{
				biSize = kBitmapInfoHeaderSize;
				biWidth = w;
				biHeight = h;
				biPlanes = 1;
				biBitCount = bpp;
				biCompression = 0;
				biSizeImage = 0;
				biXPelsPerMeter = 0;
				biYPelsPerMeter = 0;
				biClrUsed = 0;
				biClrImportant = 0;
			}


			public void Store(BinaryWriter bw, bool bFromDIB)
			{
				bw.Write(biSize);
				bw.Write(biWidth);
				bw.Write(biHeight);
				bw.Write(biPlanes);
				bw.Write(biBitCount);

				// With bFromDIB true and 16 bits, the header declares bit-field compression and
				// later appends three masks. GetBPData passes false, so it writes compression 0.
				if ( (bFromDIB) && (biBitCount == 16 ) ) 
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

				// for bitmasks of 16 bits depth
				if ( (bFromDIB) && (biBitCount == 16 ) ) 
				{
					// Masks for 5-5-5 layout: red in bits 10 to 14, green in 5 to 9, blue in 0 to
					// 4.
					bw.Write((uint)0x7c00);
					bw.Write((uint)0x03E0);
					bw.Write((uint)0x001F);
				}
			}
		}



		public static byte[] GetBPData(Image image, Int16 bpp)
		{
			BinaryWriter bw = null;
			MemoryStream ms = null;

			try 
			{
			
				BITMAPINFOHEADER DIBinfoHeader = new BITMAPINFOHEADER(bpp, image.Width, image.Height);
				BITMAPFILEHEADER fileHeader = new BITMAPFILEHEADER(DIBinfoHeader);

				// The buffer is sized exactly from bfSize and the MemoryStream over it cannot
				// grow, so the bytes written per pixel (2 for 16 bpp, 3 otherwise) must agree with
				// bpp >> 3.
				byte[] bytes = new byte[(int)fileHeader.bfSize];

				ms = new MemoryStream(bytes);
				bw = new BinaryWriter(ms);

				fileHeader.Store(bw);
				DIBinfoHeader.Store(bw, false);

				// The cast throws InvalidCastException if the image is not a Bitmap.
				Bitmap bmp = (Bitmap)image;

				// each row is padded to a multiple of 4 bytes
				int rowPadding = (4 - (image.Width * (bpp >> 3)) % 4) % 4;

				// BMP image data are stored starting from bottom
				for (int nHeight = image.Height-1; nHeight>= 0; nHeight--)
				{
					for (int nWidth = 0; nWidth < image.Width; nWidth++)
					{
						int c = bmp.GetPixel(nWidth, nHeight).ToArgb();

						// GDI+ colors are stored as ARGB
						uint r = (byte)((c & 0x00ff0000) >> 16);
						uint g = (byte)((c & 0x0000ff00) >> 8);
						uint b = (byte)(c & 0x000000ff);

						if (bpp == 16)
						{
							r >>= 3;
							g >>= 3;
							b >>= 3;

							// Keeps the top 5 bits of each channel, e.g. pure red 255 becomes 31
							// << 10 = 0x7C00.
							ushort pixel16bit = (ushort)((r<<10)| (g<<5) | b);
							bw.Write(pixel16bit);
						}
						else
						{
							// 24-bit BMP stores each pixel as blue, green, red.
							bw.Write((byte)b);
							bw.Write((byte)g);
							bw.Write((byte)r);
						}
					}

					for (int nPad = 0; nPad < rowPadding; nPad++)
					{
						bw.Write((byte)0);
					}
				}
			
				// The returned array is the MemoryStream's backing array, so it stays valid after
				// the finally block closes the writer and the stream.
				return bytes;
			}
			finally
			{
				if (bw != null) 
				{
					bw.Close();
				}
				if (ms != null) 
				{
					ms.Close();
				}
			}

		}

	}
}
