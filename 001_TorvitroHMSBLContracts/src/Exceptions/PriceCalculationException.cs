/*
 * Defines the base error for failed price calculations, carrying an UnavailabilityReason alongside
 * the message. The public constructors chain down to the three-argument one, which sets the
 * reason. Serialization stores the reason as its enum name so the protected constructor can parse
 * it back.
 */
using System;
using System.Runtime.Serialization;
using Torvitro.HMS.BL.Contracts.Rates;

namespace Torvitro.HMS.BL.Contracts.Exceptions
{
    [Serializable]
    public class PriceCalculationException : ApplicationException
    {
        private UnavailabilityReason _reason;

        public UnavailabilityReason Reason
        {
            get { return _reason; }
            private set { _reason = value; }
        }

        public PriceCalculationException(UnavailabilityReason reason)
            : this(reason, null)
        {
        }

        public PriceCalculationException(UnavailabilityReason reason, string message)
            : this(reason, message, null)
        {
        }

        public PriceCalculationException(UnavailabilityReason reason, string message, Exception innerException)
            : base(message, innerException)
        {
            this._reason = reason;
        }

        protected PriceCalculationException(
          SerializationInfo info,
          StreamingContext context)
          : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            
            // The reason is stored by name rather than number, so this parse must match
            // GetObjectData; an unknown name makes Enum.Parse throw.
            this.Reason = (UnavailabilityReason)Enum.Parse(typeof(UnavailabilityReason), info.GetString("Reason"));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Reason", this.Reason.ToString());
            base.GetObjectData(info, context);
        }
    }
}
