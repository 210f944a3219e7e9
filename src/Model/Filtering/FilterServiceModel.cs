/*
 * Loads the filter list from its JSON file at construction, starting empty when the file is
 * missing, and writes it back only on PersistFilters. Views subscribe to PropertyChanged to
 * refresh their filtering. That event fires only when Filters is assigned, not when the list is
 * changed in place.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Caliburn.PresentationFramework;
using HibernatingRhinos.Profiler.BackEnd.Bridge;
using Newtonsoft.Json;

namespace HibernatingRhinos.Profiler.Client.Model.Filtering
{
	/// <summary>
	/// The filters in force, kept in a file with their types. A session or statement is shown only
	/// when every filter lets it through.
	/// </summary>
	public class FilterServiceModel : PropertyChangedBase
	{
		/// <summary>
		/// Auto writes a type name for each filter whose type differs from IFilter, so the concrete
		/// filter classes come back on load.
		/// </summary>
		private static readonly JsonSerializerSettings serializerSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
		private readonly string path;
		private IList<IFilter> filters;

		public FilterServiceModel(string path)
		{
			this.path = path;
			filters = File.Exists(path)
				? JsonConvert.DeserializeObject<List<IFilter>>(File.ReadAllText(path), serializerSettings)
				: new List<IFilter>();
		}

		public IList<IFilter> Filters
		{
			get { return filters; }
			set
			{
				filters = value;
				NotifyOfPropertyChange("Filters");
			}
		}

		public void PersistFilters()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, JsonConvert.SerializeObject(filters, Formatting.Indented, serializerSettings));
		}

		public bool IsValidSession(IFilterableSessionSnapshot session)
		{
			// All over an empty list is true, so with no filters every session shows.
			return filters.All(filter => filter.IsValidSession(session));
		}

		public bool IsValidStatement(IFilterableStatementSnapshot statement)
		{
			return filters.All(filter => filter.IsValidStatement(statement));
		}
	}
}
