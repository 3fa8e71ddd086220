/*
 * Holds one labelled value for a dashboard chart or list, with an optional brush or link target,
 * and derives two display strings from it. Properties are set only by the three constructors. Each
 * constructor fills the description and value plus at most one of colour or URL, so an item never
 * carries both.
 */
using System.Windows.Media;
using Microsoft.Practices.ObjectBuilder2;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.PropertyModule.PropertyDashboard
{
    public class DashboardDataItem<T> : ViewModel
    {
        public string Description { get; private set; }
        public string Url { get; private set; }
        public T Value { get; private set; }

        public Brush Color { get; private set; }

        public string Description4Chart
        {
            // Example: description Vacant with value 12 gives Vacant (12).
            get { return string.Format("{0} ({1})",Description, Value); }
        }

        public string DescriptionHypertext
        {
            get
            {
                if (string.IsNullOrEmpty(Url))
                    return Description;

                // The URL and description are inserted as they are, with no escaping.
                return string.Format("<a href='{0}'>{1}</a>", Url, Description);
            }
        }

        public DashboardDataItem(string description, T value)
        {
            Description = description;
            Value = value;
        }

        public DashboardDataItem(string description, T value, Brush color)
        {
            Description = description;
            Value = value;
            Color = color;
        }
        public DashboardDataItem(string description, T value,string url)
        {
            Description = description;
            Value = value;
            Url = url;
        }


    }
}
