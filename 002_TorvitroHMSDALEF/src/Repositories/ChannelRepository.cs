using System.Data.Entity;
using Quirco.Common.DAL;
using Torvitro.HMS.Entities.Channels;
using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using System.Linq;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class ChannelRepository : TorvitroRepository<Channel>, IChannelRepository
    {
        /// <summary>
        /// Quotas and the other collections are loaded as separate queries after the channel, per
        /// the note below, instead of being included in one query.
        /// </summary>
        public override Channel Get(long id)
        {
            var channel = Data.Include(r => r.OnlinePaymentCompany).Include(r=>r.CompanyProfile.CompanyComissions)
                .FirstOrDefault(c => c.Id == id);
            // A missing channel yields null with no further queries.
            if (channel != null)
            {
                //NOTE: eager loading of quotas, rates, roomtypes and serviceitems is not working since EF6
                //      correct query has bad decomposition that slows down the database
                
                //NOTE: include Quota and Rates old way
                //filters for quotas
                channel.Quotas = Context.Set<ChannelQuota>()
                                  .Include(nameof(ChannelQuota.Quota))
                                  .Include(nameof(ChannelQuota.Rates))
                                  .Include("BookingSources.CompanyComission.CompanyProfile")
                                    .Where(q => q.ChannelId == id).ToList();

                // Each Load issues its own query against the tracked channel, filling the
                // collection in place.
                Context.Entry(channel).Collection(r => r.Rates).Load();
                Context.Entry(channel).Collection(r => r.RoomTypes).Load();
                Context.Entry(channel).Collection(r => r.ServiceItemVariants).Load();
            }

            return channel;
        }


        public ChannelRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
