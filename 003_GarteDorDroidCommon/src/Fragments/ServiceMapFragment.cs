/*
 * Hosts a map view taken from its layout and forwards each property and call to it, so activities
 * can drive the map through the fragment. The map view is found in OnCreateView, so the members
 * can be used only from then on. InitMap wires the listeners for vehicles, map actions and map
 * readiness, along with the parent activity. SetServiceInfo copies the chosen service's name,
 * zoom, destination rule and estimation flag into the map view, together with the driver note.
 */
using Android.Views;
using Android.OS;
using Android.Support.V4.App;
using Android.Gms.Maps.Model;
using GarteDor.Core.Business;
using GarteDor.Droid.Common.Views.Maps;
using GarteDor.Droid.Common.UI;
using GarteDor.Core.Interfaces;
using System.Collections.Generic;
using GarteDor.Core.Model;
using GarteDor.Droid.Common.Data;

namespace GarteDor.Droid.Common.Fragments
{
    public class ServiceMapFragment : Fragment
    {
        HTCallMapView htMap;

        public string SourceAddress
        {
            get { return htMap.SourceAddress; }
            set { htMap.SourceAddress = value; }
        }
        public string DestinationAddress
        {
            get { return htMap.DestinationAddress; }
            set { htMap.DestinationAddress = value; }
        }
        public LatLng SourceLocation
        {
            get { return htMap.SourceLocation; }
            set { htMap.SourceLocation = value; }
        }
        public LatLng DestinationLocation
        {
            get { return htMap.DestinationLocation; }
            set { htMap.DestinationLocation = value; }
        }

        public string NoteForDriver
        {
            get{ return htMap.NoteForDriver;}
            set { htMap.NoteForDriver = value; }
        }

        /// <summary>
        /// Read-only; it returns the map view's customMarker field as it currently stands.
        /// </summary>
        public CustomMarker CustomMarker
        {
            get
            {
                return htMap.customMarker;
            }
        }

        public LatLng PickupPosition
        {
            get
            {
                return htMap.PickupPosition;
            }
            set
            {
                htMap.PickupPosition = value;
            }
        }

        public LatLng DropPosition
        {
            get
            {
                return htMap.DropPosition;
            }
            set
            {
                htMap.DropPosition = value;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_service_map, container, false);
            // Every wrapper below reads htMap, which is assigned only here.
            htMap = view.FindViewById<HTCallMapView>(Resource.Id.map);
            return view;
        }

		/// <summary>
		/// The fragment stores nothing itself; the map view holds the three listeners and the
		/// parent activity.
		/// </summary>
		public void InitMap(IAvailableVehicles p_available_vehicles_listener, IMapActions p_map_actions_listener, IOnMapReady p_map_ready_listener, BaseCallActivity p_parent)
		{
			htMap.SetAvailableVehiclesListener(p_available_vehicles_listener);
			htMap.SetIMapActionListener(p_map_actions_listener);
			htMap.SetOnMapReadyListener(p_map_ready_listener);
			htMap.ParentActivity = p_parent;
		}

        /// <summary>
        /// Reads four settings from p_service. It also sets NoteForDriver, the same value the
        /// NoteForDriver property writes.
        /// </summary>
        public void SetServiceInfo(ServiceInfoForCall p_service, string p_note_for_driver)
        {
			htMap.ServiceName = p_service.Name;
			htMap.DefaultZoom = p_service.MapZoom;
			htMap.NeedDestination = p_service.DestinationIsRequired;
			htMap.ShowEstimationButton = p_service.ShowEstimation;
			htMap.NoteForDriver = p_note_for_driver;
        }

        public void RemoveArrivalMarker()
        {
            htMap.RemoveArrivalMarker();
        }

        public void CreateArrivalMarker(string p_address)
        {
            htMap.CreateArrivalMarker(p_address);
        }

        public void RemoveDropMarker()
        {
            htMap.RemoveDropMarker();
        }

		public void UpdateCameraToCenterPickup()
		{
			htMap.UpdateCameraToCenterPickup();
		}

        public void UpdateDropMarker(string p_address)
        {
            htMap.UpdateDropMarker(p_address);
        }

		/// <summary>
		/// Passes the vehicle list and the zoom through unchanged.
		/// </summary>
		public void ShowVehicles(List<VehicleInfoForMap> p_vehicles, float p_map_zoom)
		{
			htMap.ShowVehicles(p_vehicles, p_map_zoom);
		}

		public void ClearVehicles()
		{
            htMap.ClearVehicles();
		}

		public void SetPickupAsCameraTarget()
		{
			htMap.SetPickupAsCameraTarget();
		}

		/// <summary>
		/// Takes a string resource id, not the text itself.
		/// </summary>
		public void ShowArea1(int p_string_res_id)
		{
			htMap.ShowArea1(p_string_res_id);
		}

		public void HideArea1()
		{
			htMap.HideArea1();
		}

		public void UpdateCallOptionsButtonState(bool p_check)
		{
			htMap.UpdateCallOptionsButtonState(p_check);
		}
    }
}
