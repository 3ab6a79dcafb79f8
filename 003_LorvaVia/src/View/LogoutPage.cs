/*
 * Constructing this page immediately calls App.Logout on the running application.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LorvaVia.View
{
	public class LogoutPage : ContentPage
	{
		public LogoutPage()
		{
            // Logout user
            App.Logout(Application.Current);
        }
    }
}
