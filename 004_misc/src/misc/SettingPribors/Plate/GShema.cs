/*
 * Holds one graphic schema with its GraphSchema, name, byte data, map number and an optional
 * Bitmap. Both constructors set _idDbShema to -1, and getArrByteBMP turns the Bitmap into BMP file
 * bytes.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Ixtario.Controls;

namespace SettingPribors
{
	public class GShema
	{
		private int idShema;

		private int idDbShema;

		private GraphSchema shema;

		private string nameShema;

		private byte[] byteGraph;

		private int nummMap;

		public int _idDbShema
		{
			get
			{
				return idDbShema;
			}
			set
			{
				idDbShema = value;
			}
		}

		public int _idShema
		{
			get
			{
				return idShema;
			}
			set
			{
				idShema = value;
			}
		}

		public GraphSchema _shema
		{
			get
			{
				return shema;
			}
			set
			{
				shema = value;
			}
		}

		public Bitmap _image { get; set; }

		public string _nameShema
		{
			get
			{
				return nameShema;
			}
			set
			{
				nameShema = value;
			}
		}

		public byte[] _byteGraph
		{
			get
			{
				return byteGraph;
			}
			set
			{
				byteGraph = value;
			}
		}

		public int _nummMap
		{
			get
			{
				return nummMap;
			}
			set
			{
				nummMap = value;
			}
		}

		public GShema(string nameShema, GraphSchema shema, byte[] byteGraph)
		{
			_nameShema = nameShema;
			_shema = shema;
			this.byteGraph = byteGraph;
			idDbShema = -1;
		}

		public GShema()
		{
			// Builds an empty GraphSchema so _shema is not null after default construction.
			_shema = new GraphSchema("", null, null);
			idDbShema = -1;
		}

		public byte[] getArrByteBMP()
		{
			byte[] array = new byte[0];
			// With no image the method returns an empty array, not null.
			if (_image != null)
			{
				MemoryStream memoryStream = new MemoryStream();
				_image.Save(memoryStream, ImageFormat.Bmp);
				array = new byte[memoryStream.Length];
				// Save leaves the stream positioned at its end, so the position is reset to 0
				// before the bytes are copied out.
				memoryStream.Position = 0;
				memoryStream.Read(array, 0, array.Length);
			}
			return array;
		}
	}
}
