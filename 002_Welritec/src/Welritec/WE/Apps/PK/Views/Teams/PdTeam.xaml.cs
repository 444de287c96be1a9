/*
 * Each time the page appears, it loads the positions and appointments of the team whose id was
 * passed to the constructor, then handles four posts in turn: camp, food, transport and political,
 * each found by its position template id. For each post, no matching entry shows the post's
 * no-position layout. An entry without a member shows the vacant layout and a model with only
 * position and team fields. An entry with a member shows the appointed layout and a model that
 * adds the member's details. The models are stored on M, and IsBusy is set for the whole load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welritec.WE.Apps.Common.Models.Teams;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.ViewModels.PollingStations;
using Welritec.WE.Common.DTOs.Teams;
using Welritec.WE.Common.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WebConstants = Welritec.WE.Web.Common.Constants;

namespace Welritec.WE.Apps.PK.Views.Teams
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PdTeam : PdTeamViewModel
    {
		/// <summary>
		/// The id passed to the constructor, used as the only argument of the positions query in
		/// OnAppearing.
		/// </summary>
		public int TeamId { get; set; }
		/// <summary>
		/// Holds the result of the most recent load; each appearance replaces it before any post is
		/// read from it.
		/// </summary>
		public List<TeamPositionsDto> PositionsDto { get; set; }

		public PdTeam(int teamId)
		{
			// Binding the page to itself lets the XAML reach inherited members such as M and
			// IsBusy as well as the properties declared here.
			BindingContext = this;
			TeamId = teamId;
			InitializeComponent();
		}

		protected override async void OnAppearing() {
			base.OnAppearing();
			// Every post's layouts are hidden until the loaded data decides which one applies, so
			// a layout shown on an earlier appearance does not stay next to the new one.
			NoPositionCampInchargeLayout.IsVisible = VacantCampInchargeLayout.IsVisible = AppointedCampInchargeLayout.IsVisible = false;
			NoPositionFoodInchargeLayout.IsVisible = VacantFoodInchargeLayout.IsVisible = AppointedFoodInchargeLayout.IsVisible = false;
			NoPositionTransportInchargeLayout.IsVisible = VacantTransportInchargeLayout.IsVisible = AppointedTransportInchargeLayout.IsVisible = false;
			NoPositionPoliticalInchargeLayout.IsVisible = VacantPoliticalInchargeLayout.IsVisible = AppointedPoliticalInchargeLayout.IsVisible = false;
			// Set before the awaited call and cleared in the finally block, so it is reset whether
			// the load succeeds or throws.
			IsBusy = true;

			try {
				// Swapped for an empty collection on each appearance; nothing in this method adds
				// items to it.
				M.PollingStations = new ObservableCollection<TeamViewModel>();


				// The rest of the method runs only after this call completes; if it throws,
				// control goes straight to the catch block with every layout still hidden.
				PositionsDto = await ApiService.GetTeamPossitionsWithAppointments(TeamId);

				// FirstOrDefault means that if several entries share the template id, only the
				// first in the returned order is shown; the others are ignored.
				var _campIncharge = PositionsDto.FirstOrDefault(x => x.PositionTemplateId == WebConstants.PdCampIncharge);

				if (_campIncharge == null)
				{
					NoPositionCampInchargeLayout.IsVisible = true;
				}
				else
				{
					if (_campIncharge == null || !_campIncharge.MemberId.HasValue)
					{
						VacantCampInchargeLayout.IsVisible = true;

						// A vacant post gets no member fields, so MemberId, MemberName, CNIC, Phno
						// and AppointmentDate keep the PositionModel defaults.
						M.CampIncharge = new PositionModel()
						{
							PostionId = _campIncharge.PositionId,
							PostionName = _campIncharge.PositionName,
							TeamId = _campIncharge.TeamId,
							PositionTemplateId = _campIncharge.PositionTemplateId,

						};
					}
					else
					{
						// Exactly one of the three layouts for a post is made visible on each
						// pass; the other two were hidden at the start of OnAppearing.
						AppointedCampInchargeLayout.IsVisible = true;

						// Reached only when MemberId has a value, so GetValueOrDefault returns the
						// real id here. A null AppointmentDate becomes DateTime's default value
						// before it is formatted as day-month-year with dashes, so the string is
						// never empty.
						M.CampIncharge = new PositionModel()
						{
							MemberId = _campIncharge.MemberId.GetValueOrDefault(),
							ProfilePicUri = _campIncharge.ImageDpUri,
							MemberName = _campIncharge.MemberName,
							PostionId = _campIncharge.PositionId,
							PostionName = _campIncharge.PositionName,
							TeamId = _campIncharge.TeamId,
							PositionTemplateId = _campIncharge.PositionTemplateId,
							CNIC = _campIncharge.CNIC,
							Phno= _campIncharge.Phno,
							AppointmentDate= _campIncharge.AppointmentDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
						};
					}
				}
				// The same three-way choice as for the camp post, driven by the food template id
				// and writing M.FoodIncharge.
				var _FoodIncharge = PositionsDto.FirstOrDefault(x => x.PositionTemplateId == WebConstants.PdFoodIncharge);

				if (_FoodIncharge == null)
				{
					NoPositionFoodInchargeLayout.IsVisible = true;
				}
				else
				{
					if (_FoodIncharge == null || !_FoodIncharge.MemberId.HasValue)
					{
						VacantFoodInchargeLayout.IsVisible = true;

						M.FoodIncharge = new PositionModel()
						{
							PostionId = _FoodIncharge.PositionId,
							PostionName = _FoodIncharge.PositionName,
							TeamId = _FoodIncharge.TeamId,
							PositionTemplateId = _FoodIncharge.PositionTemplateId,

						};
					}
					else
					{
						AppointedFoodInchargeLayout.IsVisible = true;

                        // Same fields as the appointed camp model, including the day-month-year
                        // date string.
                        M.FoodIncharge = new PositionModel()
                        {
                            MemberId = _FoodIncharge.MemberId.GetValueOrDefault(),
                            ProfilePicUri = _FoodIncharge.ImageDpUri,
                            MemberName = _FoodIncharge.MemberName,
                            PostionId = _FoodIncharge.PositionId,
                            PostionName = _FoodIncharge.PositionName,
                            TeamId = _FoodIncharge.TeamId,
                            PositionTemplateId = _FoodIncharge.PositionTemplateId,
                            CNIC = _FoodIncharge.CNIC,
                            Phno = _FoodIncharge.Phno,
                            AppointmentDate = _FoodIncharge.AppointmentDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                        };
                    }
				}


				// The same three-way choice again, driven by the transport template id and writing
				// M.TransportIncharge.
				var _TransportIncharge = PositionsDto.FirstOrDefault(x => x.PositionTemplateId == WebConstants.PdTransportIncharge);

				if (_TransportIncharge == null)
				{
					NoPositionTransportInchargeLayout.IsVisible = true;
				}
				else
				{
					if (_TransportIncharge == null || !_TransportIncharge.MemberId.HasValue)
					{
						VacantTransportInchargeLayout.IsVisible = true;

						M.TransportIncharge = new PositionModel()
						{
							PostionId = _TransportIncharge.PositionId,
							PostionName = _TransportIncharge.PositionName,
							TeamId = _TransportIncharge.TeamId,
							PositionTemplateId = _TransportIncharge.PositionTemplateId,

						};
					}
					else
					{
						AppointedTransportInchargeLayout.IsVisible = true;

						M.TransportIncharge = new PositionModel()
						{
							MemberId = _TransportIncharge.MemberId.GetValueOrDefault(),
							ProfilePicUri = _TransportIncharge.ImageDpUri,
							MemberName = _TransportIncharge.MemberName,
							PostionId = _TransportIncharge.PositionId,
							PostionName = _TransportIncharge.PositionName,
							TeamId = _TransportIncharge.TeamId,
							PositionTemplateId = _TransportIncharge.PositionTemplateId,
                            CNIC = _TransportIncharge.CNIC,
                            Phno = _TransportIncharge.Phno,
                            AppointmentDate = _TransportIncharge.AppointmentDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                        };
					}
				}


				// The last post follows the same pattern with the political template id and writes
				// M.PoliticalIncharge.
				var _PoliticalIncharge = PositionsDto.FirstOrDefault(x => x.PositionTemplateId == WebConstants.PdPoliticalIncharge);

				if (_PoliticalIncharge == null)
				{
					NoPositionPoliticalInchargeLayout.IsVisible = true;
				}
				else
				{
					if (_PoliticalIncharge == null || !_PoliticalIncharge.MemberId.HasValue)
					{
						VacantPoliticalInchargeLayout.IsVisible = true;

						M.PoliticalIncharge = new PositionModel()
						{
							PostionId = _PoliticalIncharge.PositionId,
							PostionName = _PoliticalIncharge.PositionName,
							TeamId = _PoliticalIncharge.TeamId,
							PositionTemplateId = _PoliticalIncharge.PositionTemplateId,

						};
					}
					else
					{
						AppointedPoliticalInchargeLayout.IsVisible = true;
                        // Same fields and date format as the other appointed models.
                        M.PoliticalIncharge = new PositionModel()
                        {
                            MemberId = _PoliticalIncharge.MemberId.GetValueOrDefault(),
                            ProfilePicUri = _PoliticalIncharge.ImageDpUri,
                            MemberName = _PoliticalIncharge.MemberName,
                            PostionId = _PoliticalIncharge.PositionId,
                            PostionName = _PoliticalIncharge.PositionName,
                            TeamId = _PoliticalIncharge.TeamId,
                            PositionTemplateId = _PoliticalIncharge.PositionTemplateId,
                            CNIC = _PoliticalIncharge.CNIC,
                            Phno = _PoliticalIncharge.Phno,
                            AppointmentDate = _PoliticalIncharge.AppointmentDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                        };
                    }
				}


			} catch (Exception ex) {
				// Any failure, including a null PositionsDto, stops the remaining posts from being
				// filled. Posts already processed keep their layouts and models; the rest stay
				// hidden.
				await DisplayAlert("Error", ex.Message, "Ok");
			}
            finally
			{
				// Runs after both success and the error alert, so the busy state is cleared once
				// the dialog has been dismissed.
				IsBusy = false;
			}
		}
	}
}
