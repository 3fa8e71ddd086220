namespace Torvitro.HMS.Desktop.Common.Booking
{
	/// <summary>
	/// There are no comments for Torvitro.HMS.Desktop.Common.Booking.EntranceCheckpointModel in the schema.
	/// </summary>
	[global::System.Data.Services.Common.EntitySetAttribute("EntranceCheckpoints")]
	[global::System.Data.Services.Common.DataServiceKeyAttribute("Id")]
	public class EntranceCheckpointModel : global::System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Create a new EntranceCheckpointModel object.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		public static EntranceCheckpointModel CreateEntranceCheckpointModel(long ID)
		{
			return new EntranceCheckpointModel()
			{
				Id = ID,
			};
		}
		#region Properties
		/// <summary>
		/// There are no comments for Property Id in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		public long Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				this._Id = value;
				this.OnPropertyChanged("Id");
			}
		}
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		private long _Id;
		
		/// <summary>
		/// There are no comments for Property Name in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				this._Name = value;
				this.OnPropertyChanged("Name");
			}
		}
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		private string _Name;
		
		/// <summary>
		/// There are no comments for Property EntranceCheckpointCode in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		public string EntranceCheckpointCode
		{
			get
			{
				return this._EntranceCheckpointCode;
			}
			set
			{
				this._EntranceCheckpointCode = value;
				this.OnPropertyChanged("EntranceCheckpointCode");
			}
		}
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		private string _EntranceCheckpointCode;
		
		/// <summary>
		/// There are no comments for Property EntranceCheckpointId in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		public string EntranceCheckpointId
		{
			get
			{
				return this._EntranceCheckpointId;
			}
			set
			{
				this._EntranceCheckpointId = value;
				this.OnPropertyChanged("EntranceCheckpointId");
			}
		}
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		private string _EntranceCheckpointId;
		#endregion
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		protected virtual void OnPropertyChanged(string property)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(property));
			}
		}
	}
}
