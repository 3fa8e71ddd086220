// Stand-in for the Quirco reporting library: the server-side reporting contract that a product's
// own reporting contract is combined with.
using System.ServiceModel;

namespace Quirco.Common.Reporting
{
    [ServiceContract]
    public interface IReportingService
    {
    }
}
