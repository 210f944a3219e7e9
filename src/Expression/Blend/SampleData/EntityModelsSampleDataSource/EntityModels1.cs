namespace Expression.Blend.SampleData.EntityModelsSampleDataSource
{
	using System.Collections.ObjectModel;

	/// <summary>
	/// The designer's sample entities; the program gives it none.
	/// </summary>
	public class EntityModels1 : ObservableCollection<object>
	{
	}
}
