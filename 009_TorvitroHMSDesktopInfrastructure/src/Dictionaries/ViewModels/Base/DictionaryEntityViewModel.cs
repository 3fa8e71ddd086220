/*
 * Base view model for reference entries that carry a code, sort order, color and tags on top of a
 * name. Display attributes group the editable fields. Color is parsed lazily from the model's
 * string and cached until it is set again, and TextColor picks black or white text to contrast
 * with it. CompareTo orders entries by SortOrder, so sorted lists follow that field.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows.Media;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Base;
using Newtonsoft.Json;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.WPF;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base
{
    public class DictionaryEntityViewModel<T> : DictionarySimpleEntityViewModel<T>, ISortOrderAware, IDictionaryViewModel, IHasCode, IComparable, IHasColor
    where T: DictionaryEntity
    {
        private Color _color;
        private bool _colorInitialized;

        public DictionaryEntityViewModel(T model, ViewModelContext context)
            : base(model, context)
        {
        }

        [Display(Name = "Теги", GroupName = "Общие", Order = 10)]
        public string SerializedTags
        {
            get
            {
                // The model is cast to TaggedEntity on both read and write, so a model that is not
                // a TaggedEntity throws here.
                var taggedEntity = ((TaggedEntity)(object)Model);
                return taggedEntity.SerializedTags;
            }
            set
            {
                var taggedEntity = ((TaggedEntity)(object)Model);
                taggedEntity.SerializedTags = value;
                OnPropertyChanged(nameof(SerializedTags));
            }
        }

        [Display(Name = "Системный код", GroupName = "Служебные", Order = 110)]
        [System.ComponentModel.Browsable(false)]
        public string SystemCode
        {
            get { return Model.SystemCode; }
            set
            {
                Model.SystemCode = value;
                OnPropertyChanged(nameof(SystemCode));
            }
        }


        [Display(Name = "Дата изменения", GroupName = "Служебные", Order = 120)]
        public System.DateTime ModifiedDate
        {
            get
            {
                // Throws at run time unless the model derives from TorvitroEntity.
                return ((TorvitroEntity) (object) Model).ModifiedDate;
            }
        }
        [Display(Name = "Системный?", GroupName = "Служебные", Order = 130)]
        public bool IsSystemRecord
        {
            get { return Model.IsSystemRecord; }
        }

        public override string DisplayName
        {
            // Joins code and name, e.g. code "A" and name "B" give "A - B"; ToString returns the
            // same text.
            get { return $"{Code} - {Name}"; }
        }

        [Display(Name = "Код", GroupName = "Общие", Order = 1)]
        [AffectsProperty(nameof(Title), nameof(DisplayName))]
        public string Code
        {
            get { return Model?.Code;}
            set
            {
                Model.Code = value;
                OnPropertyChanged(nameof(Code));
            }
        }

        [Display(Name = "Порядок сортировки", GroupName = "Служебные", Order = 140)]
        public float SortOrder
        {
            get { return Model.SortOrder;}
            set
            {
                Model.SortOrder = value;
                OnPropertyChanged(nameof(SortOrder));
            }
        }

        public Color Color
        {
            get
            {
                // The parsed color is cached after the first read that finds a model. The setter
                // clears the flag, so the next read parses the new string.
                if ( _colorInitialized)
                {
                    return _color;
                }

                // Without a model the result is Transparent and nothing is cached, so a model
                // assigned later is still read.
                if (Model == null)
                {
                    return Colors.Transparent;
                }
                // A null or empty stored color means Transparent; otherwise the string is parsed
                // by the WPF helper.
                if (string.IsNullOrEmpty(Model.Color))
                {
                    _color = Colors.Transparent;
                }
                else
                {
                    _color = WpfRenderUtil.GetColorFromScRgbString(Model.Color);
                }

                _colorInitialized = true;

                return _color;
            }
            set
            {
                // Stores the text from Color's own ToString; the getter then parses this text
                // back.
                Model.Color = value.ToString();
                _colorInitialized = false;
                OnPropertyChanged(nameof(Color));
            }
        }

        public Color TextColor
        {
            get
            {
                // A brightness below 150 counts as dark and gets white text; anything else gets
                // black text.
                if (WpfRenderUtil.Brightness(Color) < 150)
                    return Colors.White;
                else return Colors.Black;
            }
        }


        public override string ToString()
        {
            return DisplayName;
        }

        public int CompareTo(object obj)
        {
            var other = obj as ISortOrderAware;
            if (other != null)
            {
                // Objects that are not ISortOrderAware, null included, make this return -1, so
                // this entry sorts before them. Equal SortOrder values compare as 0.
                return SortOrder.CompareTo(other.SortOrder);
            }
            return -1;
        }
    }
}
