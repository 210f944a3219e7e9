// Stand-in for Caliburn v1's PropertyChangedBase: Caliburn.Micro's already raises
// NotifyOfPropertyChange by name and by lambda.
namespace Caliburn.PresentationFramework
{
	public class PropertyChangedBase : Caliburn.Micro.PropertyChangedBase
	{
	}
}
