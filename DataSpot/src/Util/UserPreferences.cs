/*
 * Keeps display colours and query limits in one shared object, created with defaults the first
 * time Instance is read; later reads return that same object, so changes made through its setters
 * are seen by every caller.
 */
using System.Drawing;

namespace DataSpot.Util
{
	/// <summary>
	/// Allow user to set application preferences
	///</summary>
	public class UserPreferences
	{
		private static UserPreferences _instance=null;

		public static UserPreferences Instance
		{
			get
			{		
				// Defaults are applied only on first creation, so values set later are not reset
				// by later reads.
				if (_instance==null)
				{
					_instance=new UserPreferences();
					//...setup defaults...
					_instance.ForeignKeyColor=Color.Blue;
					_instance.PrimaryKeyColor=Color.Green;
					_instance.NullValueBackgroundColor=Color.FromArgb(238,238,238);
					_instance.NullValueColor=Color.Silver;
					_instance.BinaryValueColor=Color.Silver;
					_instance.MaxColumnWidth=400;  
					_instance.DefaultMaxRows=100;
					_instance.DatabaseTimeout=20000;      
				}
				return _instance;
			}
		}

		public Color ForeignKeyColor { get;set; }
		public Color PrimaryKeyColor { get;set; }
		/// <summary>
		/// These colours are nullable, unlike the key colours, though the defaults give each one a
		/// value.
		/// </summary>
		public Color? NullValueBackgroundColor { get;set; }
		public Color? NullValueColor { get;set; }
		public Color? BinaryValueColor { get;set; }
		public int MaxColumnWidth { get;set; }
		public int DefaultMaxRows { get;set; }
		public int DatabaseTimeout { get;set; }

		internal static void Save()
		{
		}

	}
}
