using System;
using System.Data.Services.Client;
using System.CodeDom.Compiler;


namespace Torvitro.HMS.Desktop.Common.Booking
{
    public class DataServiceDataModel : System.Data.Services.Client.DataServiceContext
    {
        #region Private fields

        [GeneratedCode("System.Data.Services.Design", "1.0.0")]
        private DataServiceQuery<AuthorityOrganModel> _AuthorityOrgans;

        [GeneratedCode("System.Data.Services.Design", "1.0.0")]
        private DataServiceQuery<EntranceCheckpointModel> _EntranceCheckpoints;

        #endregion
        /// <summary>
        /// Initialize a new DataServiceDataModel object.
        /// </summary>
        [GeneratedCode("System.Data.Services.Design", "1.0.0")]
        public DataServiceDataModel(System.Uri serviceRoot) : 
    base(serviceRoot)
        {
        }

        [GeneratedCode("System.Data.Services.Design", "1.0.0")]
        public DataServiceQuery<AuthorityOrganModel> AuthorityOrgans
        {
            get
            {
                if ((this._AuthorityOrgans == null))
                {
                    this._AuthorityOrgans = base.CreateQuery<AuthorityOrganModel>("AuthorityOrgans");
                }
                return this._AuthorityOrgans;
            }
        }


        [GeneratedCode("System.Data.Services.Design", "1.0.0")]
        public DataServiceQuery<EntranceCheckpointModel> EntranceCheckpoints
        {
            get
            {
                if ((this._EntranceCheckpoints == null))
                {
                    this._EntranceCheckpoints = base.CreateQuery<EntranceCheckpointModel>("EntranceCheckpoints");
                }
                return this._EntranceCheckpoints;
            }
        }

        [GeneratedCode("System.Data.Services.Design", "1.0.0")]
        public void AddToAuthorityOrgans(AuthorityOrganModel authorityOrganModel)
        {
            base.AddObject("AuthorityOrgans", authorityOrganModel);
        }

        [GeneratedCode("System.Data.Services.Design", "1.0.0")]
        public void AddToEntranceCheckpoints(EntranceCheckpointModel entranceCheckpointModel)
        {
            base.AddObject("EntranceCheckpoints", entranceCheckpointModel);
        }
    }
}
