using Torvitro.HMS.DAL.EF;
using System.Data.Entity;

namespace Torvitro.HMS.DAL.EF.Migrations
{
}
