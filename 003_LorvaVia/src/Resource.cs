/*
 * Exposes the generated Android resource constants under the app namespace.
 */
using Android.Runtime;

namespace LorvaVia
{
	public class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant
	{
		public Resource() : base()
		{
		}
	}
}
