/*
 * Registers implicit WPF data templates so that each model or presenter type in the executing
 * assembly is shown by its matching view. It scans for non-abstract types under the client Model
 * namespace and pairs each UIElement type with one of them by name. It then adds a DataTemplate,
 * keyed by the data type, that creates the view. A template already in the resource dictionary is
 * kept and not replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using HibernatingRhinos.Profiler.Client.Model;
using HibernatingRhinos.Profiler.Client.Model.Statements;
using HibernatingRhinos.Profiler.Client.Views;
using CommonServiceLocator;

namespace HibernatingRhinos.Profiler.Client.Infrastructure
{
	public static class MvpConfiguration
	{
		public static void InferViewsFromPresenters(ResourceDictionary resources)
		{
			Dictionary<Type, Type> presentersToViews = MatchPresentersToViews();

			foreach (var presenterAndView in presentersToViews)
			{
				var dataTemplate = CreateDataTemplate(presenterAndView.Value, presenterAndView.Key);
				if (!resources.Contains(dataTemplate.DataTemplateKey))
					resources.Add(dataTemplate.DataTemplateKey, dataTemplate);
			}
		}

		private static Dictionary<Type, Type> MatchPresentersToViews()
		{
			var presenterTypes = Assembly.GetExecutingAssembly()
				.GetTypes()
				.Where(type => type.FullName.StartsWith("HibernatingRhinos.Profiler.Client.Model") && type.IsAbstract == false);

			var somePresenterType = presenterTypes.FirstOrDefault();
			// Stops at once if the namespace filter matched nothing, since no template could be
			// built.
			if (somePresenterType == null) throw new Exception("I expected to find some presenters");

			var viewTypes = Assembly.GetExecutingAssembly()
				.GetTypes()
				.Where(view => typeof (UIElement).IsAssignableFrom(view));

			var presenterToView = new Dictionary<Type, Type>();
			foreach (var view in viewTypes)
			{
				var presenter = GetPresenterForView(view, presenterTypes);
				if(presenter == null)
					continue;
				// Dictionary.Add throws if two views resolve to the same presenter type.
				presenterToView.Add(presenter, view);
			}
			return presenterToView;
		}

		private static Type GetPresenterForView(Type type, IEnumerable<Type> presenters)
		{
			// Replace acts on every occurrence, so OrderView yields the candidates OrderPresenter,
			// OrderModel and Order; the first match in assembly type order wins.
			String presenterName = type.Name.Replace("View", "Presenter");
			String modelName = type.Name.Replace("View", "Model");
			String storeName = type.Name.Replace("View", "");

			var presenterForView = presenters
				.Where(p => p.Name == presenterName || p.Name == modelName || p.Name == storeName)
				.FirstOrDefault();

			return presenterForView;
		}

		private static DataTemplate CreateDataTemplate(Type viewType, Type dataType)
		{
			// Constructing the template with the data type gives it an implicit DataTemplateKey
			// for that type, which InferViewsFromPresenters checks before adding.
			var dataTemplate = new DataTemplate(dataType);
			var viewFactory = new FrameworkElementFactory(viewType);
			dataTemplate.VisualTree = viewFactory;

			return dataTemplate;
		}
	}
}
