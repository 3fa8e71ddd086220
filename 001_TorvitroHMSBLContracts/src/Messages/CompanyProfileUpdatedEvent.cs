/*
 * Prism pub-sub event whose payload is the CompanyProfile entity itself.
 */
using Torvitro.HMS.Entities;
using Prism.Events;

namespace Torvitro.HMS.BL.Contracts.Messages
{
	public class CompanyProfileUpdatedEvent : PubSubEvent<CompanyProfile>
	{
	}
}
