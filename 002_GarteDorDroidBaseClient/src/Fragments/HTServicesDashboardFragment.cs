using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using GarteDor.Core.Business;
using GarteDor.Core.Interfaces;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Fragments;

namespace GarteDor.Droid.BaseClient.Fragments
{
    /// <summary>
    /// The dashboard grid of every stored service; a tap goes to the hosting activity's
    /// IServiceChangeListener.
    /// </summary>
    public class HTServicesDashboardFragment : ServicesDashboardFragment
    {
        protected override DashboardAdapter GetAdapter(Context p_context, List<ServiceInfo> p_services)
        {
            return new HTDashboardAdapter(p_context, p_services, serviceChangeListener);
        }

        protected override List<ServiceInfo> getData()
        {
            return Operations.GetAllServicesAsServiceInfo();
        }
    }

    /// <summary>
    /// One row_service_dashboard cell per service: the icon and the name bound by DashboardAdapter.
    /// </summary>
    public class HTDashboardAdapter : DashboardAdapter
    {
        public HTDashboardAdapter(Context p_context, List<ServiceInfo> p_services, IServiceChangeListener p_listener)
            : base(p_context, p_services, p_listener)
        {
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Common.Resource.Layout.row_service_dashboard, parent, false);
            return new ViewHolder(itemView, OnItemClick);
        }

        /// <summary>
        /// The cell shows nothing beyond the icon and the name.
        /// </summary>
        protected override void CompleteBindView(ServiceInfo p_service, ViewHolder view)
        {
        }
    }
}
