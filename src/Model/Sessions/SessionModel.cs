/*
 * A session as the UI shows it: copied from a SessionSnapshot, then renamed, starred or copied to
 * the clipboard by the user. The raw name keeps profile tokens, and DisplayName translates it on
 * every read. StarColor is the property that MainWindow's live filtering watches.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Caliburn.PresentationFramework;
using HibernatingRhinos.Profiler.BackEnd;
using HibernatingRhinos.Profiler.BackEnd.Bridge;
using HibernatingRhinos.Profiler.BackEnd.Profiles;
using HibernatingRhinos.Profiler.Client.Model.Statements;

namespace HibernatingRhinos.Profiler.Client.Model.Sessions
{
	public class SessionModel : PropertyChangedBase, IFilterableSessionSnapshot
	{
		private string name;
		private string starColor;
		private bool hasSeparator;

		public SessionModel(SessionSnapshot snapshot)
		{
			Id = snapshot.Id;
			name = snapshot.Name;
			Url = snapshot.Url;
			Statistics = new SessionStatistics();
			Statements = new ObservableCollection<IStatementModel>();
		}

		public Guid Id { get; private set; }
		public string Url { get; private set; }
		public SessionStatistics Statistics { get; private set; }
		public ObservableCollection<IStatementModel> Statements { get; private set; }

		/// <summary>
		/// May hold [[tokens]]; DisplayName is what the user reads.
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		public string DisplayName
		{
			get { return Profile.Current.Translate(name); }
		}

		/// <summary>
		/// The name of a colour, or null for no star.
		/// </summary>
		public string StarColor
		{
			get { return starColor; }
			set
			{
				starColor = value;
				NotifyOfPropertyChange("StarColor");
			}
		}

		public bool HasSeparator
		{
			get { return hasSeparator; }
			set
			{
				hasSeparator = value;
				NotifyOfPropertyChange("HasSeparator");
			}
		}

		public void CopySessionName()
		{
			Clipboard.SetText(DisplayName);
		}

		public void CopySessionUrl()
		{
			Clipboard.SetText(Url);
		}

		public void RenameByUser(string newName)
		{
			name = newName;
			NotifyOfPropertyChange("Name");
			// DisplayName is derived from name, so both are announced.
			NotifyOfPropertyChange("DisplayName");
		}

		public void ToggleStarring()
		{
			// Any colour counts as starred, so toggling a red star removes it, and the next toggle
			// gives yellow.
			StarColor = StarColor == null ? "Yellow" : null;
		}

		/// <summary>
		/// A colour with no name in Colors is kept as its #AARRGGBB text.
		/// </summary>
		public void SetColorOfStar(SolidColorBrush brush)
		{
			// Reads every static Colors property; a brush of Colors.Red gives "Red", and colours
			// that share a value get whichever name reflection lists first.
			var named = typeof(Colors).GetProperties().FirstOrDefault(property => (Color)property.GetValue(null, null) == brush.Color);
			StarColor = named != null ? named.Name : brush.Color.ToString();
		}
	}
}
