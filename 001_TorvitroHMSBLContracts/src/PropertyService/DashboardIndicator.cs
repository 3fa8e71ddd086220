/*
 * Data contract for one dashboard figure. It holds a room count, a guest layout, an optional folio
 * count, per-slice counts and a URL, and can be copied through ICloneable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.PropertyService
{
    [DataContract]
    public class DashboardIndicator : ICloneable
    {
        [DataMember]
        public DashboardIndicatorType IndicatorType { get; set; }

        [DataMember]
        public DashboardSlice Slice { get; set; }

        [DataMember]
        public int RoomCount { get; set; }

        [DataMember]
        public GuestsLayout GuestLayout { get; set; }

        [DataMember]
        public int? FolioCount { get; set; }

        /// <summary>
        /// Keys are typed as object, so a slice key can be any serializable value.
        /// </summary>
        [DataMember]
        public Dictionary<object, int> SlicedData { get; set; }

        [DataMember]
        public string Url { get; set; }

        /// <summary>
        /// Every other constructor chains here, so each new indicator starts with an all-zero
        /// six-argument GuestsLayout and an empty SlicedData dictionary.
        /// </summary>
        public DashboardIndicator() {
            GuestLayout = new GuestsLayout(0, 0, 0, 0, 0, 0);
            SlicedData = new Dictionary<object, int>();
        }

        public DashboardIndicator(DashboardIndicatorType indicatorType) : this() {
            IndicatorType = indicatorType;
        }

        public DashboardIndicator(DashboardIndicatorType indicatorType, int roomCount) : this()
        {
            IndicatorType = indicatorType;
            RoomCount = roomCount;
        }

        public DashboardIndicator(DashboardIndicatorType indicatorType, string url) : this()
        {
            this.Url = url;
            IndicatorType = indicatorType;
        }

        /// <summary>
        /// MemberwiseClone copies scalar and reference fields by reference, and then the
        /// GuestLayout is replaced by its own clone. A non-empty SlicedData makes the method throw
        /// NotImplementedException. Otherwise the copy gets SlicedData set to null rather than an
        /// empty dictionary. For example, cloning a freshly constructed indicator works, but adding
        /// to the copy's SlicedData throws NullReferenceException.
        /// </summary>
        public object Clone() {
            var indicator = (DashboardIndicator) this.MemberwiseClone();
            if (GuestLayout != null) {
                indicator.GuestLayout = GuestLayout.Clone();
            }
            if (SlicedData != null && SlicedData.Count > 0) {
                throw new NotImplementedException("Don't know how to clone slices");
            }
            indicator.SlicedData = null;
            return indicator;
        }
    }
}
