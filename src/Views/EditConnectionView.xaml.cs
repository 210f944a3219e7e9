namespace HibernatingRhinos.Profiler.Client.Views
{
	using HibernatingRhinos.Profiler.Client.Controls;
	
	
	/// <summary>
	/// EditConnectionView
	/// </summary>
	public partial class EditConnectionView : DialogWindow
	{
	}
}
