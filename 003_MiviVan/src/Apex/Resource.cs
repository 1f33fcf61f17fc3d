/*
 * Static helpers for UI text, images and textures. Command and command group texts come from
 * LanguageTranslator instances that are rebuilt whenever the UI culture differs from the one they
 * were built for. Images convert to and from PNG bytes. GetTexture finds texture bytes on disk,
 * among embedded bitmaps or by generating them, and copies them into unmanaged memory. GetUniqueID
 * hands out the lowest free positive ID of a DataTable.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Apex
{
	public static partial class Resource
	{
		public struct Item
		{
			public string text;
			public Image image;
		}

		public struct ListItem
		{
			public string text;
			public int intValue;
			public string stringValue;
			public Image image;
		}

		public struct Property
		{
			public int id;
			public int propertyID;
			public string text;
			public string description;
			public string category;
			public bool readOnly;
			public bool browsable;
		}

		private static CultureInfo cultureInfo;

		private static LanguageTranslator commandTranslator;
		private static LanguageTranslator commandGroupTranslator;
		private static CultureInfo translatedCulture;

		/// <summary>
		/// The texts are looked up again when the user's language has changed.
		/// </summary>
		private static void Translate()
		{
			// translatedCulture starts null, so the first call always builds both translators.
			if (!CultureInfo.CurrentUICulture.Equals(translatedCulture))
			{
				commandTranslator = new LanguageTranslator(typeof(Command));
				commandGroupTranslator = new LanguageTranslator(typeof(CommandGroup));
				translatedCulture = CultureInfo.CurrentUICulture;
			}
		}

		public static Item GetCommand(int id)
		{
			Translate();
			return new Item { text = commandTranslator.LookUp(id) };
		}

		public static Item GetCommandGroup(int id)
		{
			Translate();
			return new Item { text = commandGroupTranslator.LookUp(id) };
		}

		public static Image ImageFromBytes(byte[] imageBytes)
		{
			// An empty array yields null instead of reaching Image.FromStream.
			if (imageBytes.Length == 0)
			{
				return null;
			}
			Image image;
			// The stream is left open because GDI+ reads from it for as long as the image lives.
			MemoryStream stream = new MemoryStream(imageBytes, 0, imageBytes.Length, true, true);
			image = Image.FromStream(stream);
			return image;
		}

		public static byte[] ImageToBytes(Image image)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				image.Save(stream, ImageFormat.Png);
				return stream.ToArray();
			}
		}

		private static byte[] RandomStippleToBytes()
		{
			Bitmap bitmap = new Bitmap(4, 4);
			BitmapData data = bitmap.LockBits(new Rectangle(0, 0, 4, 4), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			int byteCount = data.Stride * 4;
			byte[] pixels = new byte[byteCount];
			// Sixteen grey levels, 0, 1/15, ... up to 1, one for each pixel of the 4x4 tile, are
			// shuffled below.
			int levelCount = 16;
			float[] levels = new float[levelCount];
			float step = 1f / (levelCount - 1);
			for (int idx = 0; idx < levelCount; idx++)
			{
				levels[idx] = idx * step;
			}
			// The fixed seed keeps the shuffle, and so the stipple, the same on every run.
			Random random = new Random(1);
			for (int idx = 0; idx < levelCount; idx++)
			{
				int swapWith = random.Next(levelCount);
				float held = levels[idx];
				levels[idx] = levels[swapWith];
				levels[swapWith] = held;
			}
			// Rows start at row * Stride, which skips any row padding. Each pixel writes one value
			// to blue, green, red and alpha, so level 0 is transparent black and level 1 is opaque
			// white.
			for (int row = 0; row < 4; row++)
			{
				int offset = row * data.Stride;
				for (int col = 0; col < 4; col++)
				{
					byte value = (byte)(levels[col + row * 4] * 255f);
					pixels[offset++] = value;
					pixels[offset++] = value;
					pixels[offset++] = value;
					pixels[offset++] = value;
				}
			}
			Marshal.Copy(pixels, 0, data.Scan0, byteCount);
			bitmap.UnlockBits(data);
			return ImageToBytes(bitmap);
		}

		private static byte[] RandomUnitNormalsToBytes()
		{
			// A 4x4 tile of random unit vectors, each component mapped from -1..1 to a byte in
			// red, green and blue; the same tile on every run.
			Random random = new Random(1);
			using (Bitmap bitmap = new Bitmap(4, 4))
			{
				for (int row = 0; row < 4; row++)
				{
					for (int col = 0; col < 4; col++)
					{
						var normal = new Vector3((float)(random.NextDouble() * 2 - 1), (float)(random.NextDouble() * 2 - 1), (float)(random.NextDouble() * 2 - 1)).Normalized;
						// Maps -1..1 to 0..255: a component of 0 gives 127.5, which truncates to
						// 127.
						bitmap.SetPixel(col, row, Color.FromArgb(255, (int)((normal.X + 1) * 127.5f), (int)((normal.Y + 1) * 127.5f), (int)((normal.Z + 1) * 127.5f)));
					}
				}
				return ImageToBytes(bitmap);
			}
		}

		private static byte[] StringToBitmapBytes(string name)
		{
			using (Bitmap bitmap = new Bitmap(256, 256))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(Color.White);
					StringFormat format = new StringFormat();
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
					graphics.DrawString(name, new Font(FontFamily.GenericSansSerif, 32f), Brushes.Gray, new RectangleF(0f, 0f, 256f, 256f), format);
				}
				return ImageToBytes(bitmap);
			}
		}

		public static IntPtr GetTexture(string uri)
		{
			if (uri == null)
			{
				return IntPtr.Zero;
			}
			byte[] bytes = null;
			// A second and third character of ":\" marks a drive path such as C:\tex.png, which is
			// read from disk and re-encoded as PNG.
			if (uri.Length > 2 && uri.Substring(1, 2) == ":\\")
			{
				using (Image image = Image.FromFile(uri))
				{
					bytes = ImageToBytes(image);
				}
			}
			if (bytes == null)
			{
				// Otherwise the uri is taken as a file name under the Apex.Resources.Bitmaps
				// embedded resources.
				using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Apex.Resources.Bitmaps." + uri))
				{
					if (stream != null)
					{
						bytes = new byte[stream.Length];
						stream.Read(bytes, 0, bytes.Length);
					}
				}
			}
			if (bytes == null)
			{
				// Last come the generated textures matched by case-insensitive name, and names
				// starting with the localized Missing text, which are drawn as "Missing" above the
				// rest of the name.
				if (uri.Equals("RandomUnitNormals", StringComparison.CurrentCultureIgnoreCase))
				{
					bytes = RandomUnitNormalsToBytes();
				}
				if (uri.Equals("RandomStipple", StringComparison.CurrentCultureIgnoreCase))
				{
					bytes = RandomStippleToBytes();
				}
				else
				{
					string missingPrefix = Language.Lookup("Missing");
					if (uri.StartsWith(missingPrefix, StringComparison.CurrentCultureIgnoreCase))
					{
						bytes = StringToBitmapBytes("Missing\n" + uri.Remove(0, missingPrefix.Length));
					}
				}
			}
			// The buffer comes from Marshal.AllocHGlobal and carries no length; the caller owns it
			// and frees it with Marshal.FreeHGlobal. IntPtr.Zero means a null uri or no bytes
			// found.
			if (bytes != null)
			{
				int length = bytes.Length;
				IntPtr buffer = Marshal.AllocHGlobal(length);
				Marshal.Copy(bytes, 0, buffer, length);
				return buffer;
			}
			return IntPtr.Zero;
		}

		public static CultureInfo GetCulture()
		{
			if (cultureInfo == null)
			{
				cultureInfo = CultureInfo.GetCultureInfo(2057);
			}
			return cultureInfo;
		}

		public static int GetUniqueID(DataTable table)
		{
			int id = 1;
			// Select sorts the rows by ID, and id climbs past each matching run. IDs 1, 2, 4 raise
			// id to 2 and then 3, and 4 > 3 stops the loop, so 3 is returned; an empty table
			// returns 1.
			foreach (DataRow row in table.Select("", "ID"))
			{
				if (row["ID"] != DBNull.Value)
				{
					int rowID = (int)row["ID"];
					if (rowID == id)
					{
						id++;
					}
					else if (rowID > id)
					{
						break;
					}
				}
			}
			return id;
		}
	}
}
