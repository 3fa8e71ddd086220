namespace Torvitro.HMS.Desktop.Common.Booking
{
	/// <summary>
	/// There are no comments for Torvitro.HMS.Desktop.Common.Booking.AuthorityOrganModel in the schema.
	/// </summary>
	[global::System.Data.Services.Common.EntitySetAttribute("AuthorityOrgans")]
	[global::System.Data.Services.Common.DataServiceKeyAttribute("Id")]
	public class AuthorityOrganModel : global::System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Create a new AuthorityOrganModel object.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		public static AuthorityOrganModel CreateAuthorityOrganModel(long ID)
		{
			return new AuthorityOrganModel()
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
		/// There are no comments for Property AuthorityId in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		public string AuthorityId
		{
			get
			{
				return this._AuthorityId;
			}
			set
			{
				this._AuthorityId = value;
				this.OnPropertyChanged("AuthorityId");
			}
		}
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		private string _AuthorityId;
		
		/// <summary>
		/// There are no comments for Property AuthorityOrganCode in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		public string AuthorityOrganCode
		{
			get
			{
				return this._AuthorityOrganCode;
			}
			set
			{
				this._AuthorityOrganCode = value;
				this.OnPropertyChanged("AuthorityOrganCode");
			}
		}
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Services.Design", "1.0.0")]
		private string _AuthorityOrganCode;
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
