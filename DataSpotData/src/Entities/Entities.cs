namespace DataSpot.Data.Entities
{
	/// <summary>
	/// Entity class to represent a database table.
	/// </summary>
	public class Table
	{
	    public string TableName { get; set; }
	    public string TableSchema { get; set; }
	}

	/// <summary>
	/// Entity class to represent a column in a database table.
	/// </summary>
	public class TableColumn
	{
		public string TableSchema { get; set; }
		public string TableName { get; set; }
		public string ColumnName { get; set; }
        public string DataType { get; set; }
        public int? Size { get; set; }
        public bool IsNullable { get; set; }
        public string DefaultValue { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsForeignKey { get; set; }
	}
	
	/// <summary>
	/// Entity class to represent a table's foreign key constraint.
	/// </summary>
	public class TableForeignKey
	{
		public string TableSchema { get; set; }
		public string TableName { get; set; }
		public string ColumnName { get; set; }
		public string FkTableSchema { get; set; }
		public string FkTableName { get; set; }
		public string FkColumnName { get; set; }

		/// <summary>
		/// Display names omit the schema, so equal table and column names in different schemas look
		/// the same.
		/// </summary>
		public string DisplayName
		{
		    get { return TableName + "." + ColumnName; }
		}

		public string FkDisplayName
		{
		    get { return FkTableName + "." + FkColumnName; }
		}
		
		/// <summary>
		/// A null part appears as an empty segment, e.g. a null schema gives ".Orders.Id".
		/// </summary>
		public string FullName
		{
			get { return TableSchema + "." + TableName + "." + ColumnName; }
		}
		
		public string FkFullName
		{
			get { return FkTableSchema + "." + FkTableName + "." + FkColumnName; }
		}
	}
}
