using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Prices of a daily rate for one date and room type, one line per guest layout.
    /// </summary>
    [DataContract(IsReference = true)]
    public class RateRecord : TorvitroEntity
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public long RoomTypeId { get; set; }

        [DataMember]
        public virtual DailyRate DailyRate { get; set; }

        [DataMember]
        public List<RateRecordDetail> Prices { get; set; }

        public void SetPrices(RateRecordDetail[] prices)
        {
            Prices = prices.ToList();
        }
    }
}
