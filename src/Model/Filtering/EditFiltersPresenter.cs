/*
 * Dialog presenter for editing the active filters. ShowDialog copies FilterServiceModel.Filters
 * into a new observable collection and records a tracking event for each filter type before the
 * window opens. Add, remove and clear act on that collection, and Apply hands it back to the
 * service and persists it. Filters stays null until ShowDialog runs, so the other members expect
 * that call first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Caliburn.PresentationFramework.Filters;
using HibernatingRhinos.Profiler.BackEnd.Extensions;
using HibernatingRhinos.Profiler.Client.Tracking;
using HibernatingRhinos.Profiler.Client.Views;
using CommonServiceLocator;


namespace HibernatingRhinos.Profiler.Client.Model.Filtering
{
	[CLSCompliant(false)]
	public class EditFiltersPresenter : DialogPresenter
	{
		private readonly ITrackingService trackingService;
		private readonly FilterServiceModel filterService;
		private readonly IServiceLocator serviceLocator;
		private Type filterTypeToAdd;

		public EditFiltersPresenter(IDialogWindow view, ITrackingService trackingService, FilterServiceModel filterService, IServiceLocator serviceLocator)
			: base(view)
		{
			this.trackingService = trackingService;
			this.filterService = filterService;
			this.serviceLocator = serviceLocator;
		}

		public Type FilterTypeToAdd
		{
			get
			{
				return filterTypeToAdd;
			}
			set
			{
				filterTypeToAdd = value;
				NotifyOfPropertyChange("FilterTypeToAdd");
			}
		}

		public ObservableCollection<IFilter> Filters { get; private set; }

		public bool HasInvalidFilter
		{
			get
			{
				return Filters.Any(x => !x.IsValid);
			}
		}

		public bool HasNoFilters
		{
			get
			{
				return Filters.Count < 1;
			}
		}

		public override bool? ShowDialog()
		{
			Filters = new ObservableCollection<IFilter>();
			NotifyOfPropertyChange("Filters");
			// HasNoFilters is refreshed through CollectionChanged, while HasInvalidFilter is
			// raised by hand after each add, remove or clear.
			Filters.CollectionChanged += (s, e) => NotifyOfPropertyChange("HasNoFilters");
			foreach (var filterModel in filterService.Filters)
			{
				trackingService.Track("Filtering", "Usage", filterModel.GetType().Name.MakeStatementFromPascalCase());
				Filters.Add(filterModel);
			}

			return base.ShowDialog();
		}

		public bool CanAddFilter()
		{
			return FilterTypeToAdd != null;
		}

		[Preview("CanAddFilter")]
		[Dependencies("FilterTypeToAdd")]
		public void AddFilter()
		{
			// The filter is created by the service locator from the selected type; the Preview
			// attribute checks CanAddFilter, so this does not run while no type is chosen.
			var filter = (IFilter)serviceLocator.GetInstance(FilterTypeToAdd);
			Filters.Add(filter);
			NotifyOfPropertyChange("HasInvalidFilter");
		}

		public void Apply()
		{
			// The service keeps this collection itself; the next ShowDialog builds a new copy from
			// it.
			filterService.Filters = Filters;
			filterService.PersistFilters();
		}

		public void RemoveFilter(IFilter filter)
		{
			Filters.Remove(filter);
			NotifyOfPropertyChange("HasInvalidFilter");
		}

		public bool CanClearFilters()
		{
			return Filters.Count > 0;
		}

		[Dependencies("Filters.Count")]
        [Preview("CanClearFilters")]
		public void ClearFilters()
		{
			Filters.Clear();
			NotifyOfPropertyChange("HasInvalidFilter");
		}
	}
}
