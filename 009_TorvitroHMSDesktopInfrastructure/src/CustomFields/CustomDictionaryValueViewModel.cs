/*
 * Wraps a custom dictionary entry model for binding, exposing its value, code, id and active flag.
 * The constructor attaches the model through UpdateModel.
 */
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.CustomFields
{
	public class CustomDictionaryValueViewModel : ViewModel<CustomDictionaryValue>, IHasCode, IHasDisplayName
	{
		public CustomDictionaryValueViewModel(CustomDictionaryValue cv)
		{
			UpdateModel(cv);
		}



		#region Implementation of IHasCode

		/// <summary>
		/// Each setter writes to the model and raises PropertyChanged only when the value actually
		/// differs.
		/// </summary>
		public string Value
		{
			get { return Model.Value; }
			set
			{
				if (Model.Value != value)
				{
					Model.Value = value;
					OnPropertyChanged("Value");
				}
			}
		}

		public string Code
		{
			get { return Model.Code; }
			set
			{
				if (Model.Code != value)
				{
					Model.Code = value;
					OnPropertyChanged("Code");
				}
			}
		}

		#endregion

		public long Id
		{
			get { return Model.Id; }
		}

		/// <summary>
		/// DisplayName and Name both mirror Value, so ToString yields "code - value", for example
		/// "X - Y".
		/// </summary>
		public string DisplayName
		{
			get { return Value; }
		}

		public string Name
		{
			get { return Value; }
		}

		public bool IsActive
		{
			get { return Model.IsActive; }
			set
			{
				if (Model.IsActive != value)
				{
					Model.IsActive = value;
					OnPropertyChanged("IsActive");
				}
			}
		}

		public override string ToString()
		{
			return Code + " - " + Name;
		}
	}
}
